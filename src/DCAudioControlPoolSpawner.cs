/*
 * Returns the object to the "audio" pool through PoolManagerUtility instead of destroying it, both
 * when the clip length has elapsed and when audioEnd runs.
 */
using UnityEngine;
using System.Collections;

public class DCAudioControlPoolSpawner : DCAudioControl {

	public override IEnumerator waitForSoundEnd(){
		yield return new WaitForSeconds(aSrc.clip.length);
		PoolManagerUtility.Despawn("audio",transform,false);
	}

	protected override void releaseObject(){
		PoolManagerUtility.Despawn("audio",transform,false);
	}

}
