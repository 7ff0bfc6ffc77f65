using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flies icons to a destination: copies of the sprite of the Image on its object leave from where it stands, one every
/// delay seconds, each at a size between minSize and maxSize, and land on the destination after travelTime seconds,
/// where a copy of toSpawn is made.
/// </summary>
public class MoveMe : MonoBehaviour
{
	public float minSize = 1f;
	public float maxSize = 1f;
	public GameObject toSpawn;
	public Transform destination;
	public float delay;
	public float travelTime = 1f;

	/// <summary>
	/// Flies count icons; onMoveReach runs when the last one lands.
	/// </summary>
	public void Show(int count, Action onMoveReach, bool unscaledTime)
	{
		Sprite sprite = GetComponent<Image>().sprite;
		Vector3 from = transform.position;
		Transform to = destination;
		int landed = 0;
		for (int i = 0; i < count; i++)
		{
			var icon = new GameObject(name + " icon", typeof(Image));
			icon.GetComponent<Image>().sprite = sprite;
			icon.transform.SetParent(transform.parent);
			icon.transform.position = from;
			icon.transform.localScale = Vector3.one * UnityEngine.Random.Range(minSize, maxSize);
			GameObject spawn = toSpawn;
			LeanTween.delayedCall(icon, i * delay, () =>
			{
				LeanTween.value(icon, t => icon.transform.position = from + (to.position - from) * t, 0f, 1f, travelTime).setUseEstimatedTime(unscaledTime).setOnComplete(() =>
				{
					Destroy(icon);
					if (spawn != null)
						Instantiate(spawn, to.position, Quaternion.identity);
					if (++landed == count && onMoveReach != null)
						onMoveReach();
				});
			}).setUseEstimatedTime(unscaledTime);
		}
	}
}
