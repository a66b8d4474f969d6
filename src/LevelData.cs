using System;

using UnityEngine;

/// <summary>
/// AI level curves, evaluated at an index: the difficulty in Single, the round in a Champion season.
/// </summary>
[Serializable]
public class LevelData
{
    public AnimationCurve speedCurve;
    public AnimationCurve coolTimeCurve;

    public float GetSpeed(int index)
    {
        return speedCurve.Evaluate(index);
    }

    public float GetCoolTime(int index)
    {
        return coolTimeCurve.Evaluate(index);
    }
}
