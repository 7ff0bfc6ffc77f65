using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While enabled, shows the sprites of the Resources folder folderPath on its Image in turn, in real time.
/// </summary>
public class ResourceImageBlinker : MonoBehaviour
{
	const float BLINK_TIME = 0.5f;

	public string folderPath;

	protected void OnEnable()
	{
		StartCoroutine(Blink(Resources.LoadAll<Sprite>(folderPath)));
	}

	IEnumerator Blink(Sprite[] sprites)
	{
		Image image = GetComponent<Image>();
		for (int i = 0; i < sprites.Length; i = (i + 1) % sprites.Length)
		{
			image.sprite = sprites[i];
			yield return new WaitForSecondsRealtime(BLINK_TIME);
		}
	}
}
