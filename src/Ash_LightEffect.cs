/*
 * Every delay seconds the children blink in two phases: even-indexed children take one state, odd
 * ones the opposite, then the states swap.
 */
using UnityEngine;

public class Ash_LightEffect : MonoBehaviour
{

    private float timer;
    [SerializeField]
    private float delay = 1f;

    bool alter = true;
    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= delay)
            BlinkLights();

    }

    void BlinkLights()
    {
        timer = 0f;
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(i % 2 == 0? alter : !alter);      
        alter = !alter;


    }

}
