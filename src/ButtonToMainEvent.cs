/*
 * Sends the configured event name to the game control state machine.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonToMainEvent : DCButtonToAction {
	public string eventName;

	public override void ButtonAct ()
	{
		GameControl.Instance.fsm.SendEvent (eventName);
	}
}
