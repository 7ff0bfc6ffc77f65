/*
 * Shows a boost's icon at a scale set for that boost, then destroys itself after life seconds.
 */
using UnityEngine;
using Welrinor;

public class PreLevelHelperEffect : MonoBehaviour {

	[SerializeField] private float life; 
	[SerializeField] private PreLevelEffect[] preLevelEffects;
	[SerializeField] private SpriteRenderer spriteRenderer;

	[System.Serializable]
	struct PreLevelEffect
	{
		public BoostType boostType;
		public Vector3 customScale;
	}

	public void Show(BoostType boostType)
	{
		spriteRenderer.sprite = WelrinorSingletonSafe<SpriteLoader>.Instance.GetBoostIconSprite(boostType);
		// Boosts with no table entry keep scale one.
		spriteRenderer.transform.localScale = GetCustomScale(boostType);
		gameObject.SetActive(true);
		Destroy(gameObject, life);
	}

	public Vector3 GetCustomScale(BoostType boostType)
	{
		// The first matching entry wins.
		for(int i=0; i<preLevelEffects.Length; i++)
		{
			if(boostType == preLevelEffects[i].boostType)
			{
				return preLevelEffects[i].customScale;
			}
		}
		return Vector3.one;
	}

}
