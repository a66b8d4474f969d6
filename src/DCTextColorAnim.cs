/*
 * Blends a UI Text's colour from startColor to endColor along animCurve, timed from enable or from
 * the last OnRefresh.
 */
using UnityEngine;
using UnityEngine.UI;


public class DCTextColorAnim : MonoBehaviour {
	
	public Text text;
	
	public AnimationCurve animCurve;
	
	public Color startColor;
	public Color endColor;
	
	float startTime;
	/// <summary>
	/// When set, timing uses realtimeSinceStartup, so the blend keeps running while Time.timeScale
	/// is 0.
	/// </summary>
	public bool ignoreTimeScale;
	
	// Use this for initialization
	void OnEnable () {
		startTime = (ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time;
		// Falls back to a Text on the same object when none is assigned.
		if(text == null){
			text = gameObject.GetComponent<Text>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		text.color = Color.Lerp(startColor,endColor,animCurve.Evaluate(((ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time) - startTime));
	}
	
	/// <summary>
	/// Restarts the curve and applies its starting colour immediately.
	/// </summary>
	public void OnRefresh()
	{
		startTime = (ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time;
		text.color = Color.Lerp(startColor,endColor,animCurve.Evaluate(((ignoreTimeScale) ? Time.realtimeSinceStartup : Time.time) - startTime));
	}
}
