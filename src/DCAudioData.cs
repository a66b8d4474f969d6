/*
 * An inspector entry that AudioProvider finds by name or oType. Its clip, pitch and volume are
 * copied onto an AudioSource when played.
 */
using UnityEngine;

[System.Serializable]
public class DCAudioData {
	
	public string name;
	
	public DCObjectType oType;
	
	public AudioClip clip;
	[Range(0,2)]
	public float pitch = 1.0f;
	[Range(0,1)]
	public float volume = 1.0f;
	
	[Range(0,500)]
	public float range = 10;
	[Range(0,500)]
	public float spread = 10;
}
