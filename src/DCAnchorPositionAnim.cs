/*
 * Moves the target RectTransform (its own when none is assigned) between pos1 and pos2 by
 * evaluating the curve at seconds since enable; OnEnable sets the position too, so the first frame
 * is already placed.
 */
using UnityEngine;

public class DCAnchorPositionAnim : MonoBehaviour {

	public Vector3 pos1;
	public Vector3 pos2;

	public AnimationCurve animCurve;

	public RectTransform targetObject;

	private RectTransform myTransform;
	private float startTime;

	void Awake(){
		if (targetObject == null) {
			targetObject = transform as RectTransform;
		}
	}

	void OnEnable () {
		startTime = Time.time;
		targetObject.anchoredPosition3D = Vector3.Lerp (pos1, pos2, animCurve.Evaluate (Time.time - startTime));
		}
	
	void Update () {

		targetObject.anchoredPosition3D = Vector3.Lerp (pos1, pos2, animCurve.Evaluate (Time.time - startTime));
	}
}
