/*
 * Holds an int as the anti-cheat ObscuredInt and calls subscribers with it on every set, changed
 * or not. OnAction skips a handler already subscribed, and JustAction replaces all handlers with
 * the given one.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Linq;

public struct ObsInt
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
