/*
 * The int form of ObsFloatRange: each set is clamped to lowLimit..highLimit before subscribers get
 * the stored value; for example, with limits 1 and 5, setting 9 stores 5.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Linq;

public struct ObsIntRange
{
	private event Action<int> onAction;
	
	public event Action<int> OnAction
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
	
	public event Action<int> JustAction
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

	ObscuredInt val;
	public int VAL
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

    public int lowLimit;
    public int highLimit;

    public void doAction()
    {
        if (onAction != null)
            onAction(val);
    }

    /// <summary>
    /// An ordinary static method, not a conversion operator; it sets only the limits, so VAL stays
    /// 0 until the first set, even when 0 lies outside them.
    /// </summary>
    public static ObsIntRange op_Implicit(int low, int high)
    {
        return new ObsIntRange
        {
            lowLimit = low,
            highLimit = high,
        };
    }
}
