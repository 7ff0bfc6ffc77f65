using UnityEngine;

namespace Welrinor
{
	public class WelrinorSetting : WelrinorSingleton<WelrinorSetting>
	{
		const string SPIN_NOTIFICATION_KEY = "UserSetting.SpinNotificationOn";
		const string RECORDING_KEY = "UserSetting.RecordingOn";
		const string ANIMAL_KEY = "UserSetting.AnimalOn";

		/// <summary>
		/// The player's choices, saved as they are made.
		/// </summary>
		public class UserSetting
		{
			/// <summary>
			/// The spin wheel's notification; on until the player turns it off.
			/// </summary>
			public bool spinNotificationOn
			{
				get { return PlayerPrefs.GetInt(SPIN_NOTIFICATION_KEY, 1) == 1; }
				set { PlayerPrefs.SetInt(SPIN_NOTIFICATION_KEY, value ? 1 : 0); }
			}

			/// <summary>
			/// The screen recording; on until the player turns it off.
			/// </summary>
			public bool recordingOn
			{
				get { return PlayerPrefs.GetInt(RECORDING_KEY, 1) == 1; }
				set { PlayerPrefs.SetInt(RECORDING_KEY, value ? 1 : 0); }
			}

			/// <summary>
			/// The animals and birds that pass through the scenes are shown; on until the player turns them off.
			/// </summary>
			public bool animalOn
			{
				get { return PlayerPrefs.GetInt(ANIMAL_KEY, 1) == 1; }
				set { PlayerPrefs.SetInt(ANIMAL_KEY, value ? 1 : 0); }
			}
		}

		public readonly UserSetting userSetting = new UserSetting();

		/// <summary>
		/// The player has made a choice of their own.
		/// </summary>
		public static bool HasUserSetting
		{
			get { return PlayerPrefs.HasKey(SPIN_NOTIFICATION_KEY); }
		}

		public void Initialize()
		{
		}
	}
}
