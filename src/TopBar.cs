/*
 * Raises this canvas for gift display. Each ShowGift counts a request, overrides sorting to the
 * configured layer and order, and turns raycasting off. Reset undoes one request and restores
 * normal sorting and raycasting once none remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBar : MonoBehaviour
{
    private Canvas myCanvas;
    private GraphicRaycaster rayCaster;

    private int counter;

    [SerializeField]
    private string sortingLayerName = "UI";

    [SerializeField]
    private int sortingOrder = 103;

    void Awake()
    {
        myCanvas = GetComponent<Canvas>();
        rayCaster = GetComponent<GraphicRaycaster>();
        Reset();
    }

    public void ShowGift()
    {
        counter++;
        myCanvas.overrideSorting = true;
        myCanvas.sortingLayerName = sortingLayerName;
        myCanvas.sortingOrder = sortingOrder;
        rayCaster.enabled = false;
    }

    public void Reset()
    {
        // Decrements first, then clamps at 0. A counter of 0 goes to −1 and back to 0, so Awake's
        // call leaves it at 0.
        counter = Mathf.Max(0, counter -= 1);
        if (counter <= 0)
        {
            myCanvas.overrideSorting = false;
            rayCaster.enabled = true;
        }
    }
}
