/*
 * Sets a layout group's spacing from its own width. A coroutine started on each enable waits for
 * the end of the frame, reads the RectTransform width and multiplies it by minSpacingPercentage
 * below 700 units or by maxSpacingPercentage otherwise. A grid layout gets this as horizontal
 * spacing with zero vertical spacing; any other group gets it as its single spacing value.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicLayoutSpacing : MonoBehaviour
{
    const float THRESHOLD_WIDTH = 700f, THRESHOLD_HEIGHT = 0f;

    [SerializeField]
    bool isGridLayout = false;

    [SerializeField]
    LayoutGroup layoutGroup;

    bool isSpacingUpdated;

    [SerializeField, Range(-1f, 1f)]
    float minSpacingPercentage = -0.009f, maxSpacingPercentage = 0.04f;

    void OnEnable()
    {
        StartCoroutine(_Check());
    }

    System.Collections.IEnumerator _Check()
    {
        yield return new WaitForEndOfFrame();
        Check();
    }

    void Check()
    {
        if (isGridLayout)
        {
            float width = layoutGroup.GetComponent<RectTransform>().rect.width;
            // For example, a width of 1000 gives 0.04 × 1000 = 40, and a width of 600 gives −0.009
            // × 600 = −5.4.
            width = (width < THRESHOLD_WIDTH ? minSpacingPercentage : maxSpacingPercentage) * width;
            ((GridLayoutGroup)layoutGroup).spacing = new Vector2(width, 0);
        }
        else
        {
            float width = layoutGroup.GetComponent<RectTransform>().rect.width;
            width = (width < THRESHOLD_WIDTH ? minSpacingPercentage : maxSpacingPercentage) * width;
            ((HorizontalOrVerticalLayoutGroup)layoutGroup).spacing = width;
        }

        isSpacingUpdated = true;
    }
}
