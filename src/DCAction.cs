using System;
using System.Linq;

/// <summary>
/// An event without a value, on ObsInt's pattern. As a struct, a copy carries its own handler list.
/// </summary>
public struct DCAction
{
	private event Action onAction;

	public event Action OnAction
	{
		add
		{
			// Ignores a handler already subscribed, so repeated adds call it once.
			if (onAction == null || onAction.GetInvocationList().Contains(value) == false)
				onAction += value;
		}
		remove
		{
			onAction -= value;
		}
	}

	public void doAction()
	{
		if (onAction != null)
			onAction();
	}
}

/// <summary>
/// An event with one value, on ObsInt's pattern.
/// </summary>
public struct DCAction<T>
{
	private event Action<T> onAction;

	public event Action<T> OnAction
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

	public void doAction(T value)
	{
		if (onAction != null)
			onAction(value);
	}
}

/// <summary>
/// An event with two values, on ObsInt's pattern.
/// </summary>
public struct DCAction<T1, T2>
{
	private event Action<T1, T2> onAction;

	public event Action<T1, T2> OnAction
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

	public void doAction(T1 value1, T2 value2)
	{
		if (onAction != null)
			onAction(value1, value2);
	}
}
