/*
 * Destroys its object outside the Christmas season; during the season it turns on the snow
 * effects.
 */
using Welrinor;
using UnityEngine;

public class ChristmasTime : MonoBehaviour
{
	public GameObject snowEffects;

	void Start()
	{
		if (!WelrinorSingleton<SeasonalPackManager>.Instance.IsChristmas)
		{
			Destroy(gameObject);
			return;
		}

		snowEffects.SetActive(true);
	}
}
