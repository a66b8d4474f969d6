/*
 * Every interval seconds, recolors each image by lerping from downColor to upColor by the curve,
 * sampled at the image's index fraction plus elapsed seconds times animSpeed, so the color pattern
 * moves along the array as a wave.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCAlphaWaveAnim : MonoBehaviour {

	public Image[] spriteArray;

	public AnimationCurve alphaCurve;
	public Color upColor;
	public Color downColor;

	public float animSpeed;
	public float interval;

	private float startTime;
	private float intervalTimer;

	void OnEnable(){
		startTime = Time.time;
		intervalTimer = Time.time + interval;
	}

	void Update () {
	
		if (Time.time > intervalTimer) {

			intervalTimer = Time.time + interval;
			float interpolate = Time.time - startTime;
			interpolate *= animSpeed;

			for (int i = 0; i < spriteArray.Length; i++) {
				spriteArray[i].color = Color.Lerp(downColor, upColor , alphaCurve.Evaluate((float)i / spriteArray.Length + interpolate));
			}

		}

	}
}
