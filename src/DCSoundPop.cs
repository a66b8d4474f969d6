/*
 * Plays the sound named soundName through DCUtility.soundPopAtOrigin each time the object is
 * enabled.
 */
using UnityEngine;

public class DCSoundPop : DCAnimateClose {
	
	public string soundName;
	
	void OnEnable(){
		DCUtility.soundPopAtOrigin(soundName,false);
	}
}
