/*
 * Keeps the inspector-filled audioData table as a scene singleton and looks entries up by name or
 * by DCObjectType. Callers get back the entry, just its clip, or have their own AudioSource
 * configured from it and played. Every lookup is a linear scan that stops at the first match.
 */
using UnityEngine;

public class AudioProvider : MonoBehaviour {

	public static AudioProvider Instance;
	
	public DCAudioData[] audioData;
	
	/// <summary>
	/// Only the first instance created after StartFlag.isStart is set survives. Later instances, or
	/// any created before the flag is set, destroy their whole GameObject.
	/// </summary>
	void Awake(){
		if(Instance != null || !StartFlag.isStart){
			Destroy(gameObject);
		}
		else{
			Instance = this;
		}
	}

	/// <summary>
	/// When names repeat, later entries are never reached. Returns null when nothing matches, and
	/// the GetAudioClip and PlayAudioSource overloads pass that on.
	/// </summary>
	public DCAudioData GetAudioData(string name){
		for(int i=0 ; i < audioData.Length ; i++){
			if(audioData[i].name == name){
				return audioData[i];
			}
		}
		return null;
	}
	
	public DCAudioData GetAudioData(DCObjectType oType){
		for(int i=0 ; i < audioData.Length ; i++){
			if(audioData[i].oType == oType){
				return audioData[i];
			}
		}
		return null;
	}
	
	public AudioClip GetAudioClip(string name){
		DCAudioData data = GetAudioData(name);
		
		if(data != null){
			return data.clip;
		}
		return null;
	}
	
	public AudioClip GetAudioClip(DCObjectType oType){
		DCAudioData data = GetAudioData(oType);
		
		if(data != null){
			return data.clip;
		}
		return null;
	}
	
	
	/// <summary>
	/// Returns false and leaves the source untouched when no entry matches. The entry's range and
	/// spread are not applied here.
	/// </summary>
	public bool PlayAudioSource(AudioSource audio ,string name){
		
		DCAudioData data = GetAudioData(name);
		if(data == null){
			return false;
		}
		
		audio.clip = data.clip;
		audio.pitch = data.pitch;
		audio.volume = data.volume;
		
		audio.Play();
		
		return true;
	}
	
	public bool PlayAudioSource(AudioSource audio ,DCObjectType oType){
		DCAudioData data = GetAudioData(oType);
		if(data == null){
			return false;
		}
		audio.clip = data.clip;
		audio.pitch = data.pitch;
		audio.volume = data.volume;
		
		audio.Play();
		
		return true;
	}
}
