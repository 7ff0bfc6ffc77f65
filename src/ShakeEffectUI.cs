/*
 * While shake is true, moves the element each frame to a random point within factor units of its
 * Awake position, keeping z at zero.
 */
using UnityEngine;

public class ShakeEffectUI : MonoBehaviour {

    public bool shake = false;
    [SerializeField] float factor;
    Vector3 startPosition;

    RectTransform rectTransform;

	// Use this for initialization
	void Awake () {
        rectTransform = GetComponent<RectTransform>();
        // Centre of the shake; turning shake off leaves the element at its last offset.
        startPosition = rectTransform.anchoredPosition3D;
    }
	
	// Update is called once per frame
	void Update () {
        if (shake)
        {
            var val = startPosition + Random.insideUnitSphere * factor;
            val.z = 0f;
            rectTransform.anchoredPosition3D = val;
        }
    }
}
