using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Named pools ("effect", "audio") of prefab instances. An inactive instance of the prefab is
/// reused before a new one is made.
/// </summary>
public static class PoolManagerUtility {

	private static Dictionary<string, Dictionary<GameObject, List<GameObject>>> pools = new Dictionary<string, Dictionary<GameObject, List<GameObject>>>();

	public static Transform Spawn(string pool, GameObject prefab, Vector3 pos, Quaternion rot, Transform parent = null){
		if(prefab == null){
			Debug.LogError("PoolManagerUtility: no prefab to spawn in " + pool);
			return null;
		}
		List<GameObject> instances = GetInstances(pool, prefab);
		instances.RemoveAll(o => o == null);
		GameObject obj = instances.Find(o => !o.activeSelf);
		if(obj == null){
			obj = Object.Instantiate(prefab, pos, rot) as GameObject;
			instances.Add(obj);
		}
		Transform trans = obj.transform;
		if(parent != null){
			trans.SetParent(parent);
		}
		trans.position = pos;
		trans.rotation = rot;
		obj.SetActive(true);
		return trans;
	}

	/// <summary>
	/// Deactivates the instance; unless keepParent it also leaves its parent, so it outlives it.
	/// </summary>
	public static void Despawn(string pool, Transform instance, bool keepParent){
		if(instance == null){
			return;
		}
		instance.gameObject.SetActive(false);
		if(!keepParent){
			instance.SetParent(null);
		}
	}

	static List<GameObject> GetInstances(string pool, GameObject prefab){
		Dictionary<GameObject, List<GameObject>> byPrefab;
		if(!pools.TryGetValue(pool, out byPrefab)){
			byPrefab = new Dictionary<GameObject, List<GameObject>>();
			pools[pool] = byPrefab;
		}
		List<GameObject> instances;
		if(!byPrefab.TryGetValue(prefab, out instances)){
			instances = new List<GameObject>();
			byPrefab[prefab] = instances;
		}
		return instances;
	}
}
