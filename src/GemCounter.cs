/*
 * Gem count label that animates from the last shown value to the new total whenever ItemManager
 * raises GemsChanged, and stops listening when destroyed.
 */
using UnityEngine;

public class GemCounter : WelrinorText
{
	int origValue;

	void Awake()
	{
		base.Awake ();
		ItemManager.GemsChanged -= GemsChanged;
		ItemManager.GemsChanged += GemsChanged;
		
		origValue = ItemManager.Gems;
		
		Set(origValue.ToString());
	}

	// Use this for initialization
	void Start()
	{
		origValue = ItemManager.Gems;
		Set(origValue.ToString());
	}

	void OnDestroy()
	{
		ItemManager.GemsChanged -= GemsChanged;
	}

	void GemsChanged()
	{
		if (ItemManager.Gems != origValue)
			RefreshCounter ();
	}

	float GetTime (int oldVal, int newVal)
	{
		// One second per 100 gems, clamped to 0.5 to 3 s: +50 gives 0.5, +250 gives 2.5, and any
		// drop gives 0.5.
		return Mathf.Min (3.0f, Mathf.Max (0.5f, (newVal - oldVal) / 100.0f));
	}

	void RefreshCounter ()
	{
		if (this == null)
			return;

		// Cancelling first stops an older count-up from writing over the new one.
		LeanTween.cancel (gameObject);
		LeanTween.value (gameObject, (val) =>
		{
			Set(((int)val).ToString());
		}, (origValue), (ItemManager.Gems), GetTime (origValue, ItemManager.Gems)).setUseEstimatedTime (true);
		// Updated at once, so the next change counts from this target even if the tween is still
		// running.
		origValue = ItemManager.Gems;
	}
}
