using UnityEngine;

/// <summary>
/// Makes a copy of its prefab under itself.
/// </summary>
public class PrefabSpawner : MonoBehaviour
{
	public GameObject prefab;

	public GameObject Spawn()
	{
		return Instantiate(prefab, transform, false);
	}
}
