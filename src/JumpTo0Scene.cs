/*
 * In Awake, loads the scene at build index 0 whenever StartFlag.isStart is false.
 */
using UnityEngine;

public class JumpTo0Scene : MonoBehaviour {

	void Awake(){
		if (StartFlag.isStart == false) {
			Application.LoadLevel (0);
		}
	}
}
