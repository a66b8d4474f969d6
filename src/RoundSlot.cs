/*
 * One round button. Init stores the round data and its zero-based index, then redraws. Locked
 * rounds show tab 0. Unlocked rounds show tab 1, the score only when above 3, and one star per
 * point of goal difference, up to the number of star objects. A press sends the slot to the
 * activator's SelectSlot.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class RoundSlot : MonoBehaviour {

	public GameObject activator;
	public DCTab stateTab;
	public Text[] roundNumText;
	public Text scoreText;
	public GameObject[] starObj;

	[HideInNormalInspector] public RoundData roundData;
	[HideInNormalInspector] public int roundNum;

	public void Init(RoundData data, int roundNum) {
		this.roundData = data;
		this.roundNum = roundNum;
		UpdateUI();
	}

	void UpdateUI() {

		for(int i=0;i<roundNumText.Length;i++) {
			roundNumText[i].text = (roundNum+1).ToString();
		}

		if(roundData.isUnlock) {

			stateTab.TabSelect(1);

			if(roundData.score>3) {
				scoreText.gameObject.SetActive(true);
				scoreText.text = string.Format("{0}", roundData.score);
			} else {
				scoreText.gameObject.SetActive(false);
			}
			
			for(int i=0 ; i<starObj.Length ; i++) {
				starObj[i].SetActive(i<roundData.goalDiff);
			}

		} else {
			stateTab.TabSelect(0);
		}
	}

	public void ButtonAct_Self() {
		activator.SendMessage("SelectSlot", this, SendMessageOptions.DontRequireReceiver);
	}
}
