/*
 * Lets animation events pass a sound name to DCUtility's pool-spawn sound call.
 */
using UnityEngine;

public class DCAnimToSound : MonoBehaviour {

	public void SoundPop(string soundName)
	{
		DCUtility.soundPopAtOriginPoolSpawn (soundName, false);
	}
}
