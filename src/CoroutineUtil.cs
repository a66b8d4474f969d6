using UnityEngine;
using System.Collections;

public static class CoroutineUtil {

	/// <summary>
	/// Waits in unscaled time, so it also ends while Time.timeScale is 0. The clock starts when the
	/// coroutine first runs.
	/// </summary>
	public static IEnumerator WaitForRealSeconds(float time){
		float start = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < start + time){
			yield return null;
		}
	}
}
