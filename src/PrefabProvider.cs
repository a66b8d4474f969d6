using UnityEngine;

/// <summary>
/// The scene's prefabs, looked up by their name.
/// </summary>
public class PrefabProvider : MonoBehaviour {

	public static PrefabProvider Instance;

	public GameObject[] prefabs;

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// The prefab itself, or null when no prefab has that name.
	/// </summary>
	public GameObject GetPrefabObject(string name){
		if(prefabs != null){
			for(int i = 0; i < prefabs.Length; i++){
				if(prefabs[i] != null && prefabs[i].name == name){
					return prefabs[i];
				}
			}
		}
		Debug.LogError("PrefabProvider: no prefab " + name);
		return null;
	}

	/// <summary>
	/// An active copy of the prefab under parent, or when parent is null under the object tagged
	/// anchorTag, keeping the prefab's local position and scale.
	/// </summary>
	public GameObject InstancePrefab(string name, Transform parent, string anchorTag){
		GameObject prefab = GetPrefabObject(name);
		if(prefab == null){
			return null;
		}
		GameObject obj = Instantiate(prefab) as GameObject;
		if(parent == null && !string.IsNullOrEmpty(anchorTag)){
			GameObject anchor = GameObject.FindGameObjectWithTag(anchorTag);
			if(anchor != null){
				parent = anchor.transform;
			}
		}
		if(parent != null){
			obj.transform.SetParent(parent);
			obj.transform.localPosition = prefab.transform.localPosition;
			obj.transform.localScale = prefab.transform.localScale;
		}
		obj.SetActive(true);
		return obj;
	}
}
