using UnityEngine;

/// <summary>
/// VS 결과 화면 처리
/// </summary>
public class ResultVS : MonoBehaviour
{
	/// <summary>
	/// Used for going back from the VS result; it sends EXITGAME to the game's state machine.
	/// </summary>
	void BackEvent()
	{
		GameControl.Instance.fsm.SendEvent("EXITGAME");
	}
}
