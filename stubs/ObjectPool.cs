// Stand-in for the ObjectPool asset that AIPoolManager and AIController call: Spawn reuses a recycled
// instance of a prefab or instantiates one, CountSpawned counts a prefab's instances in play, and
// Recycle takes an object out of play, back into its prefab's pool where the pool spawned it.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	static Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
	static Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();

	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
	{
		GameObject obj;
		List<GameObject> list;
		if (pooled.TryGetValue(prefab.gameObject, out list) && list.Count > 0)
		{
			obj = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
			obj.transform.position = position;
			obj.SetActive(true);
		}
		else
			obj = (GameObject)Object.Instantiate(prefab.gameObject, position, prefab.transform.rotation);
		spawned[obj] = prefab.gameObject;
		return obj.GetComponent<T>();
	}

	public static int CountSpawned<T>(T prefab) where T : Component
	{
		int count = 0;
		foreach (GameObject source in spawned.Values)
			if (source == prefab.gameObject)
				count++;
		return count;
	}

	public static void Recycle(this GameObject obj)
	{
		GameObject prefab;
		if (spawned.TryGetValue(obj, out prefab))
		{
			spawned.Remove(obj);
			if (!pooled.ContainsKey(prefab))
				pooled[prefab] = new List<GameObject>();
			pooled[prefab].Add(obj);
		}
		obj.SetActive(false);
	}
}
