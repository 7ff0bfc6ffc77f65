using UnityEngine;

[ExecuteInEditMode]
public class TestEnvironmentEffects : MonoBehaviour {

    public EnvironmentEffects manager;
    public int testBg = 1;

	// Use this for initialization
	void Awake () {
        manager = GetComponent<EnvironmentEffects>();
	}

    void OnEnable () {
        manager = GetComponent<EnvironmentEffects>();
        // testBg is cast straight to an EffectName, so it must be a valid value of that enum.
        manager.ShowEffect((EnvironmentEffects.EffectName)testBg);
    }
	
	// Update is called once per frame
	void Update () {
        // In edit mode the effect is reapplied every frame so inspector changes show right away.
        if (!Application.isPlaying) {
            OnEnable();
        }
    }
}
