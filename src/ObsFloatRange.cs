/*
 * Works like ObsFloat, except that each set value is clamped into lowLimit..highLimit before
 * subscribers are called; for example, with limits 0 and 10, setting 12 stores 10 and setting -3
 * stores 0.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Linq;

public struct ObsFloatRange
{
	private event Action<float> onAction;
	
	public event Action<float> OnAction
	{
		add
		{
			if (onAction == null || onAction.GetInvocationList().Contains(value) == false)
				onAction += value;
		}
		remove
		{
			onAction -= value;
		}
	}
	
	public event Action<float> JustAction
	{
		add
		{
			onAction = null;
			onAction += value;
		}
		remove
		{
			onAction -= value;
		}
	}

	ObscuredFloat val;
	public float VAL
	{
		get
		{
			return val;
		}
		
		set
		{
			val = value;
			if(val < lowLimit) val = lowLimit;
			else if(val > highLimit) val = highLimit;
			
			doAction();
		}
	}

    public float lowLimit;
    public float highLimit;

    public void doAction()
    {
        if (onAction != null)
            onAction(val);
    }

    /// <summary>
    /// An ordinary two-argument static method, not a conversion operator; it sets only the limits,
    /// so the value stays 0 with no handlers until the first set.
    /// </summary>
    public static ObsFloatRange op_Implicit(float low, float high)
    {
        return new ObsFloatRange
        {
            lowLimit = low,
            highLimit = high,
        };
    }
}
