/*
 * Shows a frame from spriteSeq chosen by animCurve's value at the seconds since enable, treated as
 * progress from 0 to 1.
 */
using UnityEngine;

public class DCSpriteSeqAnim : MonoBehaviour {
	
	public Sprite[] spriteSeq;
	public AnimationCurve animCurve;

	public SpriteRenderer sprite;

	float startTime;

	void OnEnable(){
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		float progress = animCurve.Evaluate(Time.time - startTime);

		// For example, with 4 sprites, progress 0.6 gives index 2, and progress 1 gives 4, clamped
		// to the last index, 3.
		sprite.sprite = spriteSeq[Mathf.Clamp(Mathf.FloorToInt(progress * spriteSeq.Length),0,spriteSeq.Length-1)];
	}

}
