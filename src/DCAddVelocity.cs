/*
 * On enable, optionally zeroes the rigidbody velocity and adds the power force in local or world
 * space; with everyframe set, it keeps adding that force each frame, scaled by the smoothed frame
 * time.
 */
using UnityEngine;

	public class DCAddVelocity : MonoBehaviour
	{
		public bool initVelocity;
		public bool isLocal;
		public Vector3 power;
		public bool everyframe;
		
		void OnEnable()
		{
			if(initVelocity) {
				rigidbody.velocity = Vector3.zero;
			}
			
			if(isLocal) {
				rigidbody.AddRelativeForce (power);
			}
			else {
				rigidbody.AddForce (power);
			}
		}
		
		void Update() {
			if(!everyframe) {return;}
			if(isLocal) {rigidbody.AddRelativeForce (power * Time.smoothDeltaTime);}
			else {rigidbody.AddForce (power * Time.smoothDeltaTime);}
		}
	}
