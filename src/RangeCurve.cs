/*
 * Evaluates both curves at pos and returns a random float between the min and max curve values.
 */
using UnityEngine;

[System.Serializable]
public class RangeCurve
{
	public AnimationCurve minRange;
	public AnimationCurve maxRange;

	public RangeCurve(){
	}

	public float RangeEvaluate(float pos)
	{
		return Random.Range(minRange.Evaluate(pos), maxRange.Evaluate(pos));
	}
}
