using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Finds scene objects by DCObjectWithID.objectID or by object name, inactive ones included, and
/// switches them the game's way: through DCObject's Startup/Quit/Kill when the object has one,
/// otherwise by activating, deactivating or destroying it. Unknown names are ignored.
/// </summary>
public class GameObjectProvider : MonoBehaviour {

	public static GameObjectProvider Instance;

	private Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	void Awake(){
		Instance = this;
		Collect();
	}

	/// <summary>
	/// Remembers every DCObjectWithID of the scene, active or not.
	/// </summary>
	void Collect(){
		DCObjectWithID[] ids = Resources.FindObjectsOfTypeAll<DCObjectWithID>();
		for(int i = 0; i < ids.Length; i++){
			if(ids[i] == null || string.IsNullOrEmpty(ids[i].objectID)){
				continue;
			}
			GameObject known;
			if(!objects.TryGetValue(ids[i].objectID, out known) || known == null){
				objects[ids[i].objectID] = ids[i].gameObject;
			}
		}
	}

	GameObject Find(string name){
		if(string.IsNullOrEmpty(name)){
			return null;
		}
		GameObject obj;
		if(objects.TryGetValue(name, out obj) && obj != null){
			return obj;
		}
		objects.Remove(name);
		Collect();
		if(objects.TryGetValue(name, out obj) && obj != null){
			return obj;
		}
		// Not an id: any object of that name, active ones first.
		GameObject[] all = Resources.FindObjectsOfTypeAll<GameObject>();
		obj = null;
		for(int i = 0; i < all.Length; i++){
			if(all[i] != null && all[i].name == name){
				obj = all[i];
				if(obj.activeSelf){
					break;
				}
			}
		}
		if(obj != null){
			objects[name] = obj;
		}
		return obj;
	}

	public GameObject GetObject(string name){
		return Find(name);
	}

	public PlayMakerFSM GetFSM(string name){
		GameObject obj = Find(name);
		return obj == null ? null : obj.GetComponent<PlayMakerFSM>();
	}

	public void StartupObject(string name, object arg = null){
		StartupObject(Find(name), arg);
	}

	public void StartupObject(GameObject obj, object arg = null){
		if(obj == null){
			return;
		}
		DCObject dcObj = obj.GetComponent<DCObject>();
		if(dcObj != null){
			dcObj.Startup(arg);
		}else{
			obj.SetActive(true);
		}
	}

	public void QuitObject(string name){
		QuitObject(Find(name));
	}

	/// <summary>
	/// An inactive object is already quit and is left alone.
	/// </summary>
	public void QuitObject(GameObject obj){
		if(obj == null || !obj.activeSelf){
			return;
		}
		DCObject dcObj = obj.GetComponent<DCObject>();
		if(dcObj != null){
			dcObj.Quit();
		}else{
			obj.SetActive(false);
		}
	}

	/// <summary>
	/// An object its owner has already hidden is kept for reuse and left alone.
	/// </summary>
	public void KillObject(GameObject obj){
		if(obj == null || !obj.activeSelf){
			return;
		}
		DCObject dcObj = obj.GetComponent<DCObject>();
		if(dcObj != null){
			dcObj.Kill();
		}else{
			Destroy(obj);
		}
	}

	public void QuitAllActivedObject(string[] exceptObj){
		foreach(GameObject obj in ActiveObjects(exceptObj)){
			QuitObject(obj);
		}
	}

	public void DisableAllActivedObject(string[] exceptObj){
		foreach(GameObject obj in ActiveObjects(exceptObj)){
			obj.SetActive(false);
		}
	}

	/// <summary>
	/// The active DCObjectWithID objects whose id is not in exceptObj.
	/// </summary>
	List<GameObject> ActiveObjects(string[] exceptObj){
		List<string> except = new List<string>(exceptObj ?? new string[0]);
		List<GameObject> result = new List<GameObject>();
		DCObjectWithID[] ids = Resources.FindObjectsOfTypeAll<DCObjectWithID>();
		for(int i = 0; i < ids.Length; i++){
			if(ids[i] == null || !ids[i].gameObject.activeSelf || ids[i].gameObject == gameObject){
				continue;
			}
			if(except.Contains(ids[i].objectID) || except.Contains(ids[i].gameObject.name)){
				continue;
			}
			if(!result.Contains(ids[i].gameObject)){
				result.Add(ids[i].gameObject);
			}
		}
		return result;
	}
}
