/*
 * Applies the initial drag on enable and, once time seconds have passed, applies the final drag
 * values a single time; a negative value leaves that setting as it was. Enabling again restarts
 * the timer.
 */
using UnityEngine;

public class DCAddDragByTime : MonoBehaviour {

	public float initDrag;
	public float initAngularDrag;
	public float drag;
	public float angularDrag;
	public float time;
	
	private float endTime;
	
	private bool isSetted = false;

	void OnEnable(){
		
		if (initDrag >= 0) {
			rigidbody.drag = initDrag;
		}
		if (initAngularDrag >= 0) {
			rigidbody.angularDrag = initAngularDrag;
		}

		isSetted = false;
		endTime = Time.time + time;
	}

	void Update()
	{
		if (isSetted)
						return;

		if (Time.time > endTime) {
						if (drag >= 0) {
								rigidbody.drag = drag;
						}
			
						if (angularDrag >= 0) {
								rigidbody.angularDrag = angularDrag;
						}
						isSetted = true;
				}
	}
}
