/*
 * Adjusts a side panel's layout in both edit mode and play mode. One frame after Start, and on
 * every Update while checkInUpdate is set, it scans the direct children and turns on the divider
 * under each active one. It then picks activePadding when any child is active, or inactivePadding
 * when none is.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[ExecuteInEditMode]
public class MapSideLayoutController : MonoBehaviour
{
    [SerializeField]
    private bool checkInUpdate = false;

    [SerializeField]
    private LayoutGroup layoutGroup;

    [SerializeField]
    private RectOffset activePadding;

    [SerializeField]
    private RectOffset inactivePadding;

    [SerializeField]
    private bool hideDivider = false;

    private IEnumerator Start()
    {
        yield return null;
        UpdatePadding();
    }

    void Update()
    {
        if (checkInUpdate)
        {
            UpdatePadding();
        }
    }

    private void UpdatePadding()
    {
        int activeChilds = 0;
        Transform activeChild = null;
        for (int i = 0; i < transform.childCount; i++)
        {
            activeChilds += transform.GetChild(i).gameObject.activeSelf ? 1 : 0;
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                
                // This ends as the last active child in sibling order. With hideDivider set, only
                // that child's divider is turned off, so if A and B are active, A's divider stays
                // on and B's goes off.
                activeChild = transform.GetChild(i);
                Transform divider = transform.GetChild(i).FindDeepChild("divider");
                divider.gameObject.SetActive(true);
                activeChilds++;
            }
        }
        if (hideDivider && activeChild != null)
        {
            Transform divider = activeChild.FindDeepChild("divider");
            divider.gameObject.SetActive(false);
        }
        layoutGroup.padding = activeChilds == 0 ? inactivePadding : activePadding;
    }
}
