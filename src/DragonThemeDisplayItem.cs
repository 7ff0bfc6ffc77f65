/*
 * Displays an enemy theme as a Spine skeleton. Outside test mode, when unlockedOnly is set and the
 * theme is locked, it deactivates itself, and otherwise it makes sure a skeleton exists. The
 * optional lock marker shows whenever the theme is locked. The static GetName maps each enemy
 * theme to a localized name.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Spine.Unity;
using Welrinor;
using Google2u;

public class DragonThemeDisplayItem : MonoBehaviour
{
    public EnemyTheme me;
    public bool unlockedOnly = false;
    public GameObject lockOnlyObj;
    public SkeletonAnimation item;

    void OnEnable()
    {
        if(!AppConfig.TEST && unlockedOnly && !WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(me))
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.Validate();
        }
        if(lockOnlyObj!=null) lockOnlyObj.SetActive(!WelrinorSingleton<UnlockManager>.Instance.IsUnlocked(me));
    }

    void Validate()
    {
        if(item == null)
        {
            // Searches active children only. If none is found, the prefab at CharacterUI/Enemies
            // plus the enum name is loaded, and the skeleton is expected on its root object.
            item = GetComponentInChildren<SkeletonAnimation>();
        }
        if(item == null)
        {
            GameObject enemyObj = Instantiate(Resources.Load(this.GetPath())) as GameObject;
            // Passing false keeps the prefab's local position, rotation and scale relative to this
            // item.
            enemyObj.transform.SetParent(transform,false);
            item = enemyObj.GetComponent<SkeletonAnimation>();
        }
    }

    string GetPath()
    {
        return "CharacterUI/Enemies/" + me.ToString();
    }

    public static string GetName(EnemyTheme me)
    {
        switch(me)
        {
            case EnemyTheme.Minion_First:
                return TextStrings.Get(Localization.rowIds.ID_MINION1);
            case EnemyTheme.Minion_Second:
                return TextStrings.Get(Localization.rowIds.ID_MINION2);
            case EnemyTheme.Minion_Third:
                return TextStrings.Get(Localization.rowIds.ID_MINION3);
            case EnemyTheme.MiniBoss:
                return TextStrings.Get(Localization.rowIds.ID_MINI_BOSS);
            case EnemyTheme.Boss:
                return TextStrings.Get(Localization.rowIds.ID_DRAGON_BOSS);
            case EnemyTheme.Random:
                return TextStrings.Get(Localization.rowIds.ID_RANDOM);
           // Any other enemy theme gets an empty name.
           default:
                return string.Empty;
        }
    }
}
