/*
 * Displays a character theme as a Spine skeleton and hides itself outside test mode when
 * unlockedOnly is set and the theme is locked. The skeleton is found among the children or,
 * failing that, loaded from Resources and parented here. Validate runs before any use of the
 * skeleton. Show places it for the theme or unlock screen, then plays the TweenMeNonUI show.
 */
using UnityEngine;
using UnityEngine.UI;

using Welrinor;
using Spine.Unity;

public class CharacterThemeDisplayItem : MonoBehaviour
{
    public CharacterTheme me;
    public bool unlockedOnly;
    public SkeletonAnimation item;

    [Header("Position and Scale for UnlockUI")]
    [SerializeField] Vector3 positionUnlockUI;
    [SerializeField] Vector3 scaleUnlockUI;

    [Header("Position and Scale for ThemeUI")]
    [SerializeField] Vector3 positionThemeUI;
    [SerializeField] Vector3 scaleThemeUI;

    void OnEnable()
    {
        if(!AppConfig.TEST && unlockedOnly && !WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(me))
        {
            this.gameObject.SetActive(false);
            return;
        }
        Validate();
    }

	public string GetName()
	{
		return me.GetName();
	}

    /// <summary>
    /// Returns 0 when there is no UnlockManager, its map is null, or this theme has no entry.
    /// </summary>
    public int GetMyUnlockLevel()
    {
        if(WelrinorSingleton<UnlockManager>.HasInstance && WelrinorSingleton<UnlockManager>.Instance.characterThemeUnlockMap != null && WelrinorSingleton<UnlockManager>.Instance.characterThemeUnlockMap.ContainsKey(me))
        {
            return WelrinorSingleton<UnlockManager>.Instance.characterThemeUnlockMap[me];
        }

        return 0;
    }

    public void Validate()
    {
        if(item == null)
        {
            item = GetComponentInChildren<SkeletonAnimation>(true);
        }
        // Loads the prefab at CharacterUI/Players plus the enum name. The true flags also find
        // inactive skeletons.
        if(item == null)
        {
            GameObject characterObj = Instantiate(Resources.Load(GetPath())) as GameObject;
            characterObj.transform.SetParent(transform,false);
            item = characterObj.GetComponentInChildren<SkeletonAnimation>(true);
        }
    }

    public void SetCharacterPositionAndScale(bool isThemeUI)
    {
        Validate();
        // Moves and scales the skeleton's parent rather than the skeleton, using the inspector
        // values for the chosen screen.
        item.transform.parent.localPosition = isThemeUI ? positionThemeUI : positionUnlockUI;
        item.transform.parent.localScale = isThemeUI ? scaleThemeUI : scaleUnlockUI;
    }

    public void Show(bool isThemeUI)
    {
        SetCharacterPositionAndScale(isThemeUI);
        GetComponent<TweenMeNonUI>().Show();
    }

    string GetPath()
    {
        return "CharacterUI/Players/" + me.ToString();
    }
}
