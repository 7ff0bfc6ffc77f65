/*
 * Ties other objects to this one's enabled state. On enable, toEnable objects turn on and
 * toDisable objects turn off; on disable, toEnable objects turn off. A toDisable object with a
 * TweenMe is closed through it on both enable and disable and deactivated in the Close callback,
 * while the other toDisable objects are set to the opposite value.
 */
using UnityEngine;

public class ToggleObjects : MonoBehaviour
{
    public GameObject[] toEnable;
    public GameObject[] toDisable;

    void OnEnable()
    {
        Set(true);
    }

    void OnDisable()
    {
        Set(false);
    }

    void Set(bool value)
    {
        if (toEnable != null)
        {
            foreach (GameObject go in toEnable)
            {
                if (go != null)
                {
                    go.SetActive(value);
                }
            }
        }

        if (toDisable != null)
        {
            foreach (GameObject go in toDisable)
            {
                if (go != null)
                {
                    if (go.GetComponent<TweenMe>() != null)
                    {
                        go.GetComponent<TweenMe>().Close(() => { if (go != null) go.SetActive(false); });
                    }
                    else
                    {
                        go.SetActive(!value);
                    }
                }
            }
        }
    }
}
