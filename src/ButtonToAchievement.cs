/*
 * Shows the achievement view through the shared social manager when pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonToAchievement : DCButtonToAction {
	public override void ButtonAct ()
	{
		SocialManager.Instance.ShowAchievement ();
	}
}
