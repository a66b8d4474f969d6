/*
 * One season button whose season index is set in the inspector. It redraws on enable and on
 * OnLocalize. When unlocked it shows tab 1 with the one-based localized season label and the
 * season total; otherwise it shows tab 0. A press sends the slot to the activator's SelectSlot.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SeasonSlot : MonoBehaviour {

	public GameObject activator;
	public int seasonNum;

	public DCTab stateTab;
	public Text seasonNumText;
	public Text scoreText;

	void OnEnable() {
		if(!StartFlag.isStart) return;
		UpdateUI();
	}

	void OnLocalize() {
		UpdateUI();
	}

	void UpdateUI() {

		SeasonData sd = DataClass.Instance.userData.seasonData[seasonNum];

		if(sd.isUnlock) {
			stateTab.TabSelect(1);
			seasonNumText.text = string.Format("{0} {1}", Localization.Get("season"), seasonNum+1);
			scoreText.text = sd.GetSeasonTotalScore().ToString("N0");
		} else {
			stateTab.TabSelect(0);
		}

	}

	public void ButtonAct_Self() {
		activator.SendMessage("SelectSlot", this, SendMessageOptions.DontRequireReceiver);
	}
}
