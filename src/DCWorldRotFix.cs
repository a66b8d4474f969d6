using UnityEngine;

public class DCWorldRotFix : MonoBehaviour {

	public Vector3 rot;
	
	void OnEnable(){
		// Sets the world rotation directly, so the parent's rotation has no effect.
		transform.eulerAngles = rot;
	}
	
	// Update is called once per frame
	void Update () {
		transform.eulerAngles = rot;
	}
}
