/*
 * Ends the object destroyTime seconds after each enable, either by deactivating it or by passing
 * it to GameObjectProvider.Instance.KillObject.
 */
using UnityEngine;

[AddComponentMenu("ValtaLix/anim/simple Destroy")]
public class DCSimpleDestroy : MonoBehaviour {
	
	public float destroyTime;
	public bool disableObject;
	public bool ignoreTimeScale;

	float startTime;
	bool isCompleted;

	void OnEnable(){
		isCompleted = false;
		// With ignoreTimeScale, the countdown uses real time, so it keeps running while
		// Time.timeScale is 0.
		startTime = (ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// isCompleted limits Quit to one call per enable.
		if(isCompleted){
			return;
		}
		if(((ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time ) - startTime > destroyTime){
			isCompleted = true;
			Quit();
		}
	}

	public void Quit(){
		if(disableObject){
			gameObject.SetActive(false);
		}
		else{
			GameObjectProvider.Instance.KillObject(gameObject);
		}
	}
}
