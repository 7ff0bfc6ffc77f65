using UnityEngine;
using Welrinor;

/// <summary>
/// Puts the level's character and dragon in place through their spawners and has them report to the
/// GameplayAnimReporter; it also holds the points the dragon and the attacking birds fly to.
/// </summary>
public class LevelCharacterManager : WelrinorSingletonScene<LevelCharacterManager>
{
	public CharacterItemSpawner characterSpawner;
	/// <summary>
	/// Absent on a level without a dragon.
	/// </summary>
	public DragonItemSpawner dragonSpawner;
	/// <summary>
	/// The attacking birds' path to the dragon: where they wait, where they strike, where they leave.
	/// </summary>
	public Transform[] dragonPath;
	public Transform waitPointForBird;

	public CharacterItem selectedCharacter;
	public DragonItem selectedDragon;

	/// <summary>
	/// The character and dragon the player chose on the theme screen; Random leaves the spawner's own.
	/// </summary>
	void Awake()
	{
		BubbleThemeManager themes = WelrinorSingleton<BubbleThemeManager>.Instance;
		if (themes.CharTheme != CharacterTheme.Random)
			characterSpawner.me = themes.CharTheme;
		if (dragonSpawner != null && themes.dragTheme != EnemyTheme.Random)
			dragonSpawner.me = themes.dragTheme;
		selectedCharacter = characterSpawner.Spawn();
		GameplayAnimReporter.Instance.Add(selectedCharacter);
		if (dragonSpawner != null)
		{
			selectedDragon = dragonSpawner.Spawn();
			GameplayAnimReporter.Instance.Add(selectedDragon);
		}
	}
}
