/*
 * Shows the leaderboard through the shared social manager when pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonToLeaderboard : DCButtonToAction {
	public override void ButtonAct ()
	{
		SocialManager.Instance.ShowLeaderboard ();
	}
}
