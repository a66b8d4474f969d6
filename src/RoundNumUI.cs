/*
 * Shows the current round on a text label, refreshing on enable and on each round-change event
 * from the game data, and unsubscribing on disable.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 回合数UI
/// </summary>
public class RoundNumUI : MonoBehaviour
{		
		public Text roundNumText; //回合数显示
		//==============================
		private void OnEnable ()
		{
				DataClass.Instance.gameData.OnRoundChange.OnAction += UpdateUI;
				UpdateUI ();
		}	
		private void OnDisable ()
		{
				DataClass.Instance.gameData.OnRoundChange.OnAction -= UpdateUI;
		}
		//==============================
		private void UpdateUI ()
		{
				GameData gameData = DataClass.Instance.gameData;
				
				if (gameData.currentGameMode == DCGameMode.Single) {
						// Season and round are stored zero-based, so single mode with season 0 and
						// round 2 shows "1-3". Other modes show only the round.
						roundNumText.text = string.Format ("{0}-{1}", gameData.currentSeasonNum + 1, gameData.currentRoundNum + 1);
				} else {
						roundNumText.text = (gameData.currentRoundNum + 1).ToString ();
				}
		}
}
