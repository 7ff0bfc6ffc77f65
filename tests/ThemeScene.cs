using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>
/// What the theme screens' scenes hold, made as a scene makes them: each object's fields are set before it wakes.
/// </summary>
static class ThemeScene
{
	public static T Child<T>(Component parent, string name = null) where T : Component
	{
		var go = new GameObject(name ?? typeof(T).Name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A prefab with a skeleton on its root or one level down.
	/// </summary>
	public static GameObject Prefab(bool nested)
	{
		var go = new GameObject("Prefab");
		go.SetActive(false);
		if (nested)
			Child<SkeletonAnimation>(Empty(go.transform, "Pivot").transform);
		else
			go.AddComponent<SkeletonAnimation>();
		return go;
	}

	public static GameObject Empty(Component parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static WelrinorText Text(Component parent)
	{
		TextMeshProUGUI text = Child<TextMeshProUGUI>(parent);
		WelrinorText welrinorText = text.gameObject.AddComponent<WelrinorText>();
		welrinorText.textPro = text;
		return welrinorText;
	}

	/// <summary>
	/// The highest unlocked level is <paramref name="maxLevel"/>; the button sound and the themes' skeletons are there.
	/// </summary>
	public static void Game(int maxLevel)
	{
		LevelPlayerPrefs.SetUnlock(maxLevel);
		WelrinorSingleton<UnlockManager>.Instance.Initialize();
		new GameObject("BaseManager").AddComponent<BaseManager>().sfxUI.button = AudioClip.Create("click", 22050, 1, 44100, false);
		foreach (string theme in new[] { "Players/PlrCharacter_1", "Players/PlrCharacter_2", "Players/PlrCharacter_3", "Enemies/Boss", "Birds/FlyAway_Bird_Pink" })
			Player.RegisterAsset("Spine/" + theme, ScriptableObject.CreateInstance<SkeletonDataAsset>().AddAnimation("Idle", 1f));
	}

	/// <summary>
	/// The previews: characters 1 and 3 (each skeleton one level down), the pink and the second attacking bird, the
	/// random dragon and the first minion, one animal and the random character.
	/// </summary>
	public static CharactersUI Previews()
	{
		var root = new GameObject("CharactersUI");
		root.SetActive(false);
		foreach (CharacterTheme theme in new[] { CharacterTheme.PlrCharacter_1, CharacterTheme.PlrCharacter_3 })
		{
			CharacterThemeDisplayItem character = Child<CharacterThemeDisplayItem>(root.transform, theme.ToString());
			character.me = theme;
			character.gameObject.AddComponent<TweenMeNonUI>();
			Child<SkeletonAnimation>(Empty(character, "Pivot").transform);
		}
		foreach (RescueBirdTheme theme in new[] { RescueBirdTheme.FlyAway_Bird_Pink, RescueBirdTheme.Attacking_Bird_Second })
			Child<BabyBirdThemeDisplayItem>(root.transform, theme.ToString()).me = theme;
		foreach (EnemyTheme theme in new[] { EnemyTheme.Random, EnemyTheme.Minion_First })
		{
			DragonThemeDisplayItem dragon = Child<DragonThemeDisplayItem>(root.transform, theme.ToString());
			dragon.me = theme;
			Child<SkeletonAnimation>(dragon);
		}
		Child<AnimalItem>(root.transform, "Bg_Creature_7").me = Animals.Bg_Creature_7;
		CharactersUI previews = root.AddComponent<CharactersUI>();
		previews.randomChar = Child<RandomCharacterThemeDisplay>(root.transform, "Random character");
		root.SetActive(true);
		return previews;
	}

	/// <summary>
	/// The theme screen, its tabs and previews, with the unlocked level <paramref name="maxLevel"/>.
	/// </summary>
	public static ThemeUI Screen(int maxLevel)
	{
		Game(maxLevel);
		Previews();
		var go = new GameObject("ThemeUI", typeof(RectTransform));
		go.SetActive(false);
		ThemeUI ui = go.AddComponent<ThemeUI>();
		ui.themePlane = Child<PlaneTweener>(go.transform);
		Transform plane = ui.themePlane.transform;
		ui.titleTxt = Text(plane);
		ui.nameText = Text(plane);
		ui.lockDesc = Text(plane);
		ui.lockedImg = Child<Image>(plane);
		ui.unlockImg = Child<Image>(plane);
		ui.lockObj = Empty(plane, "Lock");
		ui.selectObj = Empty(plane, "Select");
		ui.selectedObj = Empty(plane, "Selected");
		Languages.SetField(ui, "unlockImgMat", new Material());
		Languages.SetField(ui, "shadow", Empty(plane, "Shadow"));
		Languages.SetField(ui, "unlockFillCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
		Languages.SetField(ui, "skeletonGraphicsAnim", Child<SkeletonGraphic>(Child<TweenMe>(plane)));
		Languages.SetField(ui, "randomChar", Child<RandomCharacterThemeDisplay>(plane));
		foreach (ThemeUI.TabType tab in new[] { ThemeUI.TabType.CHARACTER, ThemeUI.TabType.BABY_BIRD, ThemeUI.TabType.DRAGON, ThemeUI.TabType.ANIMALS })
			Child<TabButton>(plane, tab.ToString()).me = tab;
		go.SetActive(true);
		return ui;
	}
}
