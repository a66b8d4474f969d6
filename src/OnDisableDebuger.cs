/*
 * Writes a fixed message to the Unity console each time the object is disabled.
 */
using UnityEngine;

public class OnDisableDebuger : MonoBehaviour {

	void OnDisable(){
		Debug.Log("break!");
	}
}
