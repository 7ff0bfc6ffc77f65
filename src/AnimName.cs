/// <summary>
/// The names of the Spine animations the level's characters, birds and enemies play.
/// </summary>
public static class AnimName
{
	public static class PlayerAnimation
	{
		public const string Entry = "Entry";
		public const string Aim = "Aim";
		public const string Shoot = "Shoot";
		public const string ShootTensed = "Shoot_Tensed";
		public const string IdleTensed = "Idle_Tensed";
		public const string Continue = "Continue";
		public const string EnemyHit = "Happy_Enemy_Hit";
		public const string BubbleCombo = "Happy_Bubble_Combo";
		public const string BubbleHit = "Happy_Bubble_Hit";
		public const string BubbleMiss = "Sad_Bubble_Miss";
		public const string Powerup = "Powerup";
		public const string PickingPowerUp = "Picking_Powerup";
		/// <summary>
		/// The main idle, then the one played now and then.
		/// </summary>
		public static readonly string[] Idle = { "Idle", "Idle_2" };
		public static readonly string[] Win = { "Win", "Win_2" };
	}

	public static class BirdAnimation
	{
		public static class OrangeBird
		{
			public const string Transition = "Transition";
			public const string Happy_rescued = "Happy_Rescued";
		}

		public const string Walk = "Walk";
		public const string Continue = "Continue";
		public const string Win = "Win";
		public const string GameOver = "GameOver";
		public static readonly string[] Idle = { "Idle", "Idle_2" };
	}

	/// <summary>
	/// An enemy's animations; each kind of enemy has its own set.
	/// </summary>
	public class EnemyAnimation
	{
		public string Entry = "Entry";
		/// <summary>
		/// The main idle, then the one played now and then.
		/// </summary>
		public string[] Idle = { "Idle", "Idle_2" };
		public string Aim = "Aim";
		public string Hit = "Hit";
		public string Die = "Die";
		/// <summary>
		/// What loops after Die; empty when the enemy has nothing to play after dying.
		/// </summary>
		public string Die_Ctd = string.Empty;
		public string Happy = "Happy";
		public string Continue = "Continue";
		public string Bubble_Hit = "Bubble_Hit";
		public string Bubble_Miss = "Bubble_Miss";
		public string Angry = "Angry";
	}

	/// <summary>
	/// The boss lies on after dying, its body looping.
	/// </summary>
	public class BossAnimation : EnemyAnimation
	{
		public BossAnimation()
		{
			Die_Ctd = "Die_Ctd";
		}
	}

	public class MiniBossAnimation : EnemyAnimation
	{
	}

	public class MinionAnimation : EnemyAnimation
	{
	}
}
