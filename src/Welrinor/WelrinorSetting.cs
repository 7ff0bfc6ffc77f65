using System;

namespace Welrinor
{
	public class WelrinorSetting : WelrinorSingleton<WelrinorSetting>
	{
		/// <summary>
		/// The player's choices in the settings.
		/// </summary>
		[Serializable]
		public class UserSetting
		{
			/// <summary>
			/// The animals and birds that pass through the scenes are shown.
			/// </summary>
			public bool animalOn = true;
		}

		public UserSetting userSetting = new UserSetting();

		public void Initialize()
		{
		}
	}
}
