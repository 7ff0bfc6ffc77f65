using UnityEngine;
using Google2u;

#if UNITY_EDITOR
using UnityEditor;
#endif



[ExecuteInEditMode]
public class EditorSpawnSprites : MonoBehaviour 
{
    public Transform parent;
    public bool CLEAN;
    
    string GetName(string name)
    {
        string result = string.Empty;
        var chars = name.ToCharArray();
        foreach (var e in chars)
        {
            if (char.IsNumber(e))
            {
                result += e.ToString();
            }
        }

        if (result.Length == 1)
        {
            result = "0" + result;
        }
        return "WorldSprite" + result;
    }

    void Do()
    {
        Debug.Log("--- MAP SPRITING -----");
        var ele = parent.transform.GetComponentsInChildren<Transform>();
        foreach (var e in ele)
        {
            if (e != parent)
            {
                GameObject.DestroyImmediate(e.gameObject);
            }
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            Transform bg = transform.GetChild(i).GetChild(0).GetChild(0);
            GameObject g = new GameObject();
            g.name = GetName(bg.name);
            g.AddComponent<SpriteRenderer>().sprite = bg.GetComponent<UnityEngine.UI.Image>().sprite;
            g.transform.SetParent(parent);
            g.transform.position = bg.position;
            g.GetComponent<SpriteRenderer>().sortingOrder = -2;
            g.transform.localScale = 1.23f * Vector3.one;

            bg.GetComponent<UnityEngine.UI.Image>().enabled = false;
            if (CLEAN)
            {
                DestroyImmediate(bg.GetComponent<UnityEngine.UI.Image>());
            }
        }
        this.enabled = false;
        if (CLEAN)
        {
            DestroyImmediate(this);
        }
    }

    void OnEnable()
    {
        if (!UnityEngine.Application.isPlaying)
        {
            Do();
        }
    }
}
