/*
 * Switches environment effects. ShowEffect activates each configured object whose name equals the
 * requested one and deactivates the rest, skipping null entries or objects. NONE turns everything
 * off unless some entry is tagged NONE.
 */
using System;
using UnityEngine;

public class EnvironmentEffects : MonoBehaviour {
    // Editor Ref
    [SerializeField]
    public Effect[] effects;

    public void ShowEffect(EffectName name) {
        foreach (Effect e in effects) {
            if (e != null && e.obj != null) {
                e.obj.SetActive(e.name == name);
            }
        }
    }

    [Serializable]
    public class Effect {
        public EffectName name;
        public GameObject obj;
    }

    public enum EffectName {
        NONE = 0,
        RAIN = 1,
        RAIN_STORM = 2,
        SNOW = 3,
        SNOW_STORM = 4,
        AMBER = 5,
        AURA = 6,
        BUBBLES = 7,
    }
}
