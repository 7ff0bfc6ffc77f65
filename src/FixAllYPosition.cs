/*
 * Editor helper that, when one of two inspector booleans is ticked, positions or sets sprites on
 * children named WorldSprite followed by a number. Update clears each flag after a single run, so
 * each flag acts as a button.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FixAllYPosition : MonoBehaviour {
    public bool toSetYpos = false;
    public bool toSetSprites = false;
    const string NAME = "WorldSprite"; //include up to 'Sprite', exclude number
    const float YSTART = 0;
    /// <summary>
    /// Vertical spacing between consecutive children.
    /// </summary>
    const float YGAP = 7.68f;
    public Sprite[] toSet; //sprites to set to

    void Update()
    {
        if (toSetYpos)
        {
            toSetYpos = false;
            SetY();
        }
        if (toSetSprites)
        {
            toSetSprites = false;
            SetSprites();
        }
    }

    void SetY()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (child.name.StartsWith(NAME))
            {
                try
                {
                    // The suffix is the child's 1-based index, so WorldSprite3 gets y = 2 × 7.68 =
                    // 15.36. A non-numeric suffix throws and the child is skipped.
                    int index = int.Parse(child.name.Substring(NAME.Length));
                    float yPos = (index - 1) * YGAP;
                    Debug.Log("Setting ypos for child: " + child.name + " at " + yPos);
                    child.transform.localPosition = new Vector3(0, yPos, 0);
                }
                catch
                {
                    //nothing
                }
            }
        }
        Debug.Log("---- FixAllYPosition All position set-----");
    }

    void SetSprites()
    {

        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (child.name.StartsWith(NAME))
            {
                try
                {
                    int index = int.Parse(child.name.Substring(NAME.Length));
                    // Sprites repeat in order: with 3 sprites, WorldSprite5 gets (5-1) % 3 = 1. An
                    // index of 0 or an empty toSet throws, and the child is skipped.
                    int spriteIndex = (index - 1) % toSet.Length;
                    Debug.Log("Setting sprite for child: " + child.name + " at " + spriteIndex);
                    child.GetComponent<SpriteRenderer>().sprite = toSet[spriteIndex];
                }
                catch
                {
                    //nothing
                }
            }
        }
        Debug.Log("---- FixAllYPosition All sprites set-----");
    }
}
