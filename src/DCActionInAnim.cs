/*
 * Gives animation events public methods to call: play or stop legacy animations and particle
 * systems chosen by index from inspector arrays, pass a sound name to DCUtility, or forward a
 * message and the start, impact and end actions to a DCObject on the same GameObject. Each
 * forwarding method looks up the DCObject on every call and does nothing if there is none. An
 * index past the end of an array is ignored.
 */
using UnityEngine;

	[AddComponentMenu("ValtaLix/anim/Action in animation")]
	public class DCActionInAnim : MonoBehaviour {
	
		/// <summary>
		/// Pairs a GameObject with an optional clip name; a null or empty name plays the object's
		/// default clip.
		/// </summary>
		[System.Serializable]
		public class ObjectToAnimation{
			public GameObject obj;
			public string animName;

			public void play(){
				if (string.IsNullOrEmpty (animName)) {
					obj.animation.Play ();
				} else {
					obj.animation.Play (animName);
				}
			}

			public void stop(){
				obj.animation.Stop();
			}
		}

		public ObjectToAnimation[] objAnim;

		public void SoundPop(string sound)
		{
			DCUtility.soundPopAtOrigin (sound, false);
		}

		public void playAnimOfObject(int num)
		{
			if(objAnim == null) { return; }
			if(num >= objAnim.Length) {return;}
			
			objAnim [num].play ();
		}

		public ParticleSystem[] particleObj;
		public void particlePlay(int num){

			if(particleObj == null) return;
			if(num >= particleObj.Length) return;

			particleObj[num].Play();
		}
		public void particleStop(int num){
			
			if(particleObj == null) return;
			if(num >= particleObj.Length) return;
			
			particleObj[num].Stop ();
			particleObj[num].Clear ();
		}

		public void mesageToObject(string msg)
		{
			DCObject dco = gameObject.GetComponent<DCObject> ();
			if (dco == null) { return; }
			dco.Message (msg);
		}
		public void sendActionStart()
		{
			DCObject dco = gameObject.GetComponent<DCObject> ();
			if (dco == null) { return; }
			dco.OnActionStart.doAction ();
		}
		public void sendActionImpact()
		{	
			DCObject dco = gameObject.GetComponent<DCObject> ();
			if (dco == null) { return; }
			dco.OnActionImpact.doAction ();
		}
		public void sendActionEnd()
		{
			DCObject dco = gameObject.GetComponent<DCObject> ();
			if (dco == null) { return; }
			dco.OnActionEnd.doAction ();
		}

	}
