/*
 * Lazily loads one dragon from Resources at Enemies/ plus the theme name, parents it under this
 * spawner keeping its local transform, and caches it; Free destroys that instance.
 */
using UnityEngine;

public class DragonItemSpawner : MonoBehaviour 
{
	public EnemyTheme me;
	public DragonItem item;
	public Transform[] dragonPath;

	public DragonItem Spawn()
	{
		if(item == null)
		{
			var obj = Instantiate(Resources.Load(GetPath())) as GameObject;
			obj.transform.SetParent(transform, false);
			item = obj.GetComponent<DragonItem>();	
		}
		return item;
	}

	public void Free()
	{
		if(item != null)
			Destroy(item.gameObject);
	}

	private string GetPath()
	{
		return "Enemies/" + me.ToString();
	}
}
