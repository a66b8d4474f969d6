/*
 * Sends a named message to target, with no receiver required.
 */
using UnityEngine;

public class DCSendMessage : MonoBehaviour {

	public GameObject target;

	public void SendMessageToTarget(string msg){
		target.SendMessage(msg,SendMessageOptions.DontRequireReceiver);
	}
}
