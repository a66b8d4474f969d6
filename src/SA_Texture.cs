/*
 * Gives the renderer its own copy of the material on Awake, so setting texture changes only this
 * object's main texture.
 */
using UnityEngine;

public class SA_Texture : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GetComponent<Renderer>().material = new Material(GetComponent<Renderer>().material);
	}


	public Texture texture {
		get {
			return GetComponent<Renderer>().material.mainTexture;
		}
		set {
			GetComponent<Renderer>().material.mainTexture = value;
		}
	}

}
