/*
 * Shows a single popup describing one animal, boost, character, enemy or bird theme. Each public
 * entry point asks UnlockManager whether the item is unlocked. An unlocked item gets the localized
 * "unlocked" title, its name as the description and the unlock sound. A locked item gets its name
 * as the title and a "meet at level N" line. Everything funnels through SetupPopup, which loads a
 * sprite or Spine skeleton and then calls Show. Show picks the icon or skeleton layout, tweens the
 * popup in and can schedule Close after 10 seconds.
 */
using rowIds = Google2u.Localization.rowIds;
using Welrinor;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UnlockUI : WelrinorSingletonSafe<UnlockUI>
{
	public const float CHARACTER_UI_OPEN_TWEEN_DELAY_MULTI = 0.6f;
	
	private const float AUTO_HIDE_DELAY = 10;

	public PlaneTweener myTweener;
	public WelrinorText titleText;
	public WelrinorText descriptionText;
	public BoostItem boostItem;

	[SerializeField] GameObject spineParentObject = null;
	
	[SerializeField] private SkeletonGraphic graphicsSpineAnim = null;
	[SerializeField] private GameObject shadowObj = null;
	[SerializeField] WelrinorAudioSource welrinorAudioSource = null;

	private RectTransform myRect;
	private Image unlockImage;
	
	/// <summary>
	/// Applied as the skeleton's localScale. Playable characters get 2.5; the other skeleton themes
	/// use 2.0.
	/// </summary>
	float playableCharacterScale = 2.5f;
	float bossScale = 2.0f;
	float minibossScale = 2.0f;
	float minionScale = 2.0f;
	float bgAnimalScale = 2.0f;
	float rescuedAnimalScale = 2.0f;
	/// <summary>
	/// The tweener is deactivated at startup so the popup starts closed; myRect is kept so Show can
	/// re-pivot it.
	/// </summary>
	private void Awake()
	{
		base.Awake();

		unlockImage = boostItem.GetComponent<Image>();
		boostItem = GetComponentInChildren<BoostItem>(true);
		
		myTweener.gameObject.SetActive(false);
		
		myRect = GetComponent<RectTransform>();
	}

	/// <summary>
	/// A non-null sprite selects the icon layout and hides the skeleton parent. The skeleton is
	/// replaced only when spine is non-null, and autoSetText overrides the title with the localized
	/// unlocked text.
	/// </summary>
	private void SetupPopup(string title, Sprite sprite, SkeletonDataAsset spine, string description, Vector3 spineScale, WelrinorPivot pivot = WelrinorPivot.None, 
		bool playUnlockClip = false, bool autoSetText = false, bool autoHide = false)
	{
		if (autoSetText) titleText.Set(TextStrings.Get(rowIds.ID_UNLOCKED));
		else titleText.Set(title);
		descriptionText.Set(description);
		
		unlockImage.sprite = sprite;
		unlockImage.gameObject.SetActive(sprite != null);

		if( spine != null )
		{
			SetSpineObject(spineScale, spine, false);
		}
		
		Show(null, pivot, sprite != null, autoHide, playUnlockClip);
	}

	public void UnlockAnimal(Animals toUnlock, WelrinorPivot pivot, bool autoHide = false) {
		// Since IsUnlocked(Animals) is true for every animal, this always takes the unlocked
		// branch.
		bool isUnlocked = WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(toUnlock);
		
		string title = isUnlocked ? string.Empty : toUnlock.GetName();
		
		string description = isUnlocked ? toUnlock.GetName() : 
			TextStrings.GetFmt(rowIds.ID_MEET_AT_LEVEL, WelrinorSingleton<UnlockManager>.Instance.animalUnlockMap[toUnlock]);
		
		var icon = SpriteLoader.Instance.GetAnimalIcon(toUnlock);
		SetupPopup(title, icon, null, description, Vector3.one, pivot, isUnlocked, isUnlocked, autoHide);
	}

	public void UnlockBoost(BoostType toUnlock, WelrinorPivot pivot, bool autoHide = false) {
		// The title is always the boost name. In the locked branch, a boost missing from
		// boostUnlockMap reaches the indexer and throws KeyNotFoundException.
		bool isUnlocked = WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(toUnlock) && WelrinorSingleton<UnlockManager>.Instance.boostUnlockMap.ContainsKey(toUnlock);
		var title = toUnlock.GetName();
		var desc = isUnlocked ? toUnlock.GetDescription() : TextStrings.GetFmt(rowIds.ID_MEET_AT_LEVEL, WelrinorSingleton<UnlockManager>.Instance.boostUnlockMap[toUnlock]);
		SetupPopup(title, SpriteLoader.Instance.GetBoostIconSprite(toUnlock), null, desc, Vector3.one, pivot, isUnlocked, false, autoHide);
	}
	
	public void UnlockCharacterTheme(CharacterTheme toUnlock, WelrinorPivot pivot, bool autoHide = false) {
		bool isUnlocked = WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(toUnlock) && WelrinorSingleton<UnlockManager>.Instance.characterThemeUnlockMap.ContainsKey(toUnlock);
		
		string title = isUnlocked ?  string.Empty : toUnlock.GetName();

		string desc = isUnlocked ? toUnlock.GetName() : 
												   TextStrings.GetFmt(rowIds.ID_MEET_AT_LEVEL, WelrinorSingleton<UnlockManager>.Instance.characterThemeUnlockMap[toUnlock]);

		var spine =  SpineLoader.Instance.GetSkeletonData(toUnlock);
		SetupPopup(title, null, spine, desc, playableCharacterScale * Vector3.one, pivot, isUnlocked, isUnlocked, autoHide);
	}

	/// <summary>
	/// Uses caller-supplied text, never plays the unlock clip and never swaps in the unlocked
	/// title.
	/// </summary>
	public void ShowDragonMeet(EnemyTheme toShow, string title, string desc, WelrinorPivot pivot, bool autoHide = false)
	{
		var spine =  SpineLoader.Instance.GetSkeletonData(toShow);
		// Boss and MiniBoss use their own scales; every other enemy uses minionScale.
		var scale = Vector3.one * (toShow == EnemyTheme.Boss ? bossScale : toShow == EnemyTheme.MiniBoss ? minibossScale : minionScale);
		SetupPopup(title, null, spine, desc, scale, pivot, false, false, autoHide);
	}
	
	public void UnlockDragonTheme(EnemyTheme toUnlock, WelrinorPivot pivot, bool autoHide = false) {
		bool isUnlocked =  WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(toUnlock) && WelrinorSingleton<UnlockManager>.Instance.dragonThemeUnlockMap.ContainsKey(toUnlock);
		
		string title = isUnlocked ? string.Empty : toUnlock.GetName();

		string desc = isUnlocked ? toUnlock.GetName() : 
			TextStrings.GetFmt(rowIds.ID_MEET_AT_LEVEL, WelrinorSingleton<UnlockManager>.Instance.dragonThemeUnlockMap[toUnlock]);
		
		var scale = Vector3.one * (toUnlock == EnemyTheme.Boss ? bossScale : toUnlock == EnemyTheme.MiniBoss ? minibossScale : minionScale);
		var spine =  SpineLoader.Instance.GetSkeletonData(toUnlock);
		
		SetupPopup(title, null, spine, desc, scale, pivot, isUnlocked, isUnlocked, autoHide);
	}
	
	public void UnlockBabyBirdTheme(RescueBirdTheme toUnlock, WelrinorPivot pivot, bool autoHide = false) {
		bool isUnlocked =  WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(toUnlock) && WelrinorSingleton<UnlockManager>.Instance.babyBirdThemeUnlockMap.ContainsKey(toUnlock);
		
		string title = isUnlocked ? string.Empty : toUnlock.GetName();

		string desc = isUnlocked ? toUnlock.GetName() : 
			TextStrings.GetFmt(rowIds.ID_MEET_AT_LEVEL, WelrinorSingleton<UnlockManager>.Instance.babyBirdThemeUnlockMap[toUnlock]);
		
		var spine =  SpineLoader.Instance.GetSkeletonData(toUnlock);
		
		SetupPopup(title, null, spine, desc, Vector3.one * rescuedAnimalScale, pivot, isUnlocked, isUnlocked, autoHide);
	}

	private void Show(System.Action onShow, WelrinorPivot pivot = WelrinorPivot.None, bool isBoost = false, bool autoHide = false, bool playUnlockClip = false)
	{
		boostItem.gameObject.SetActive(isBoost);
		spineParentObject.SetActive(!isBoost);
		
		gameObject.SetActive(true);
		
		if (!pivot.IsNone()) myRect.pivot = pivot.ToVector2();
		// The Unity destroyed-object check skips onShow if the popup was destroyed while the tween
		// ran.
		myTweener.Show( () => {
			if (this == null) return;
			if (onShow != null) onShow();
		});

		if (autoHide)
		{
			// Bound to this gameObject and using estimated time, so the close still fires while
			// timeScale is 0. LeanTween.cancel(gameObject) in OnDisable removes it.
			LeanTween.delayedCall(gameObject, AUTO_HIDE_DELAY, () => {
				Close();
			})
				.setUseEstimatedTime(true);
		}

		if (playUnlockClip)
		{
			welrinorAudioSource.Play();
		}
	}
	
	private void SetSpineObject(Vector3 scale,SkeletonDataAsset skeletonDataAsset, bool showShadow = true)
	{
		shadowObj.SetActive(showShadow);
		
		graphicsSpineAnim.transform.localScale = scale;
		
		graphicsSpineAnim.skeletonDataAsset = skeletonDataAsset;
		// Reinitializing with overwrite rebuilds the skeleton for the new asset before track 0
		// loops "Idle", so every asset used here needs an animation with that name.
		graphicsSpineAnim.Initialize(true);
		graphicsSpineAnim.AnimationState.SetAnimation(0, "Idle", true);
	}
	
	public void Close()
	{
		if (this == null) return;
		
		// Cancels a pending auto-hide first, so a manual Close is not followed by a second timed
		// one.
		OnDisable();
		
		if (CharactersUI.HasInstance) CharactersUI.Instance.CloseAll();

		if (myTweener != null)
		{
			// The skeleton parent is hidden only after the close tween finishes.
			myTweener.Close(() => {
				spineParentObject.SetActive(false);
			});
		}
	}

	private void OnDisable()
	{
		LeanTween.cancel(gameObject);
	}
}
