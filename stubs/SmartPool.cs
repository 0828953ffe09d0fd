// Replacement for the SmartPool library: one component per pool, spawning inactive copies again
// before it makes new copies of the prefab, and taking despawned objects back.
using System.Collections.Generic;
using UnityEngine;

public class SmartPool : MonoBehaviour
{
	public string PoolName;
	public GameObject Prefab;
	readonly List<GameObject> items = new List<GameObject>();
	static readonly Dictionary<string, SmartPool> pools = new Dictionary<string, SmartPool>();

	void Awake() { pools[PoolName] = this; }

	public static GameObject Spawn(string poolName)
	{
		SmartPool pool;
		if (!pools.TryGetValue(poolName, out pool) || !pool) return null;
		pool.items.RemoveAll(item => !item);
		GameObject spawned = pool.items.Find(item => !item.activeSelf);
		if (spawned == null)
		{
			spawned = (GameObject)Instantiate(pool.Prefab);
			pool.items.Add(spawned);
		}
		else spawned.SetActive(true);
		return spawned;
	}

	// An object that no pool made is destroyed.
	public static void Despawn(GameObject obj)
	{
		foreach (SmartPool pool in pools.Values)
			if (pool && pool.items.Contains(obj)) { obj.SetActive(false); return; }
		Destroy(obj);
	}
}
