/*
 * Handles season slot presses. An unlocked season becomes current with no round selected, which
 * makes the round picker open on its last unlocked page; then SELECT is sent.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SeasonSelectUI : MonoBehaviour
{

	/*
	 * # 여기는 일반 시즌 선택!
	 * */

	public void SelectSlot(SeasonSlot slot) {
		SeasonData sd = DataClass.Instance.userData.seasonData[slot.seasonNum];
		if(sd.isUnlock) {
			DataClass.Instance.gameData.currentSeasonData = sd;
			DataClass.Instance.gameData.currentRoundData = null;
			GameControl.Instance.fsm.SendEvent("SELECT");
		}
	}
	
}
