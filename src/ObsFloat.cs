/*
 * Holds a float as the anti-cheat ObscuredFloat and calls subscribers with it on every set, even
 * when the value is unchanged. OnAction skips a handler that is already subscribed, while
 * JustAction drops all handlers and keeps only the given one. As a struct, each copy has its own
 * value and handlers.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Linq;

public struct ObsFloat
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
			this.val = value;
			doAction();
		}
	}
    
    public void doAction()
    {
    	if (onAction != null)
    		onAction(val);
    }
    
}
