/*
 * Applies the initial drag values on enable, then checks every frame whether the position is
 * within tolerance of the target on each selected axis, and switches to the final drag values once
 * when it is. A negative value leaves that drag setting unchanged.
 */
using UnityEngine;

public class DCAddDrag : MonoBehaviour
{
	public float initDrag;
	public float initAngularDrag;
	public float drag;
	public float angularDrag;
	public bool isLocal;
	
	public bool useX;
	public bool useY;
	public bool useZ;
	public float posX;
	public float posY;
	public float posZ;
	public float tolerance;

	private bool isSetted = false;

	void OnEnable(){

		if (initDrag >= 0) {
			rigidbody.drag = initDrag;
		}
		if (initAngularDrag >= 0) {
			rigidbody.angularDrag = initAngularDrag;
		}

		// When no axis is selected there is nothing to wait for, so Update never applies the final
		// drag.
		isSetted = (!useX && !useY && !useZ);
	}
	
	void Update() {

		if (isSetted)
						return;

		Vector3 t = isLocal ? transform.localPosition : transform.position;

		if (!useX || (Mathf.Abs (t.x - posX) < tolerance)) {
						if (!useY || (Mathf.Abs (t.y - posY) < tolerance)) {
								if (!useZ || (Mathf.Abs (t.z - posZ) < tolerance)) {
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
	}
}
