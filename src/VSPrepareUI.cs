/*
 * Stores the chosen game time, then advances the state machine with SELECT.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class VSPrepareUI : MonoBehaviour {
	public void ButtonAct_Time (int time)
	{
		DataClass.Instance.gameData.currentGameTime = time;
		GameControl.Instance.fsm.SendEvent ("SELECT");
	}
}
