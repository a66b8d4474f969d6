/*
 * Holds the object's world scale at its Awake value by rescaling localScale whenever lossyScale
 * drifts from it by more than tolerence.
 */
using UnityEngine;

[AddComponentMenu("ValtaLix/anim/World scaleFix")]
public class DCWorldScaleFix : MonoBehaviour {
	
	Vector3 worldScale;
	
	[Range(0,0.002f)]
	public float tolerence = 0.001f;
	
	Transform myTransform;
	
	void Awake(){
		myTransform = transform;
		worldScale = myTransform.lossyScale;
	}
	
	// Update is called once per frame
	void Update () {
		if(Vector3.Distance(worldScale,myTransform.lossyScale) > tolerence)
		{
			// Each axis is multiplied by the saved world scale divided by the current one. If a
			// parent doubles, lossy x goes from 1 to 2 and local x halves.
			myTransform.localScale = new Vector3(myTransform.localScale.x * (worldScale.x / myTransform.lossyScale.x),
			                                     myTransform.localScale.y * (worldScale.y / myTransform.lossyScale.y),
			                                     myTransform.localScale.z * (worldScale.z / myTransform.lossyScale.z));
		}
	}
}
