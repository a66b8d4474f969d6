/*
 * On enable after the game has started, it selects a result tab from the two scores, seen from
 * this player's side.
 */
using UnityEngine;

/// <summary>
///输赢提示面板 
/// </summary>
public class WinLoseTab : MonoBehaviour
{
		public int playerNum;
		public DCTab winLoseTab;
		//==============================
		private void OnEnable ()
		{
				if (!StartFlag.isStart) {
						return;
				}
				UpdateUI ();
		}		
		private void UpdateUI ()
		{
				GameData gameData = DataClass.Instance.gameData;
				if (gameData.P1Score == gameData.P2Score) {
						// Equal scores select tab 2. Otherwise tab 0 goes to the leading side, so
						// P1 10 against P2 7 gives 0 for player 0 and 1 for any other playerNum.
						winLoseTab.TabSelect (2);
				} else if (gameData.P1Score > gameData.P2Score) {
						winLoseTab.TabSelect (playerNum == 0 ? 0 : 1);
				} else if (gameData.P1Score < gameData.P2Score) {
						winLoseTab.TabSelect (playerNum == 0 ? 1 : 0);				
				}
		}
}
