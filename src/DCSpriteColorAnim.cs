/*
 * Tints a SpriteRenderer from startColor to endColor. The blend factor is animCurve evaluated at
 * the seconds since enable.
 */
using UnityEngine;

public class DCSpriteColorAnim : MonoBehaviour {
	
	public SpriteRenderer img;
	
	public AnimationCurve animCurve;
	
	public Color startColor;
	public Color endColor;
	
	float startTime;
	
	// Use this for initialization
	void OnEnable () {
		startTime = Time.time;
		if(img == null){
			img = gameObject.GetComponent<SpriteRenderer>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Color.Lerp clamps the curve value to the 0 to 1 range.
		img.color = Color.Lerp(startColor,endColor,animCurve.Evaluate(Time.time - startTime));
	}
	
	/// <summary>
	/// Restarts the curve from zero and applies its first colour at once.
	/// </summary>
	public void OnRefresh()
	{
		startTime = Time.time;
		img.color = Color.Lerp(startColor,endColor,animCurve.Evaluate(Time.time - startTime));
	}
}
