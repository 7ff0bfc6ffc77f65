/*
 * Spawn lazily creates the character prefab for the theme from "Players/<theme>", parents it here
 * and caches its CharacterItem, adding one if none is found. Later Spawn calls return the cached
 * item. Free destroys the item's object.
 */
using UnityEngine;
using Welrinor;

public class CharacterItemSpawner : MonoBehaviour
{
	public CharacterTheme me;
	public CharacterItem item;

	public CharacterItem Spawn()
	{
		if (item != null)
		{
			return item;
		}
		GameObject obj = Instantiate(WelrinorSingleton<ResourceLoader>.Instance.GetObj(GetPath()));
		obj.transform.SetParent(transform, false);
		item = obj.GetComponentInChildren<CharacterItem>(true);
		if (item == null)
		{
			item = obj.AddComponent<CharacterItem>();
		}
		item.me = me;

		return item;
	}

	public void Free()
	{
		if(item != null){
			Destroy(item.gameObject);
		}
	}

	string GetPath()
	{
		return "Players/" + me.ToString();
	}
}
