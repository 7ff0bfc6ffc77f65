using UnityEngine;
using UnityEngine.UI;

public class SplashBottle : MonoBehaviour
{
	[SerializeField] Image splash = null;
	[SerializeField] Sprite[] sprites = null;
	
	public void UpdateSplashFill(int i, int totalCount)
	{
		// Sprites are picked in steps of totalCount over (sprite count minus one); 100 over 5
		// sprites gives a step of 25, so i of 60 picks sprite 2 and i of totalCount the last one.
		splash.sprite = sprites[i * (sprites.Length -1) / totalCount];
	}

	public void SetEmpty()
	{
		// The last sprite in the array is the empty bottle.
		splash.sprite = sprites[sprites.Length -1];
	}
}
