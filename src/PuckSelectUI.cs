/*
 * Puck picker shared by both players. On enable it fills the slots from the puck list and, after
 * the frame ends, moves the highlight to the equipped puck. A slot press equips that puck with no
 * unlock check and moves the highlight. User data is saved on disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuckSelectUI : DCAnimateClose {

	public PuckItemSlot[] puckSlot;
	public Transform puckSelectEffect;

	void OnEnable() {
		if(!StartFlag.isStart) return;

		UpdatePuckSlot();
		StartCoroutine(WaitAndAct());
	}

	void OnDisable() {
		DataClass.Instance.SaveUserData();
	}

	IEnumerator WaitAndAct() {
		yield return new WaitForEndOfFrame();
		UpdateSelectEffect();
	}

	void UpdatePuckSlot() {
		List<ItemOriginalData> puckList = ItemOriginalData.puckList;
		for( int i=0; i<puckSlot.Length ; i++ ) {
			if(i<puckList.Count) {
				puckSlot[i].Init(puckList[i].id);
			} else {
				puckSlot[i].Init(string.Empty);
			}
		}
	}

	void UpdateSelectEffect() {
		EquipData ed = DataClass.Instance.userData.equipData;
		// The puck-list index doubles as the slot index.
		int index = ItemOriginalData.GetItemIndex(ed.PuckID, ItemType.Puck);
		puckSelectEffect.transform.localPosition = puckSlot[index].transform.localPosition + Vector3.forward * 2f;
	}

	void SelectItemSlot(PuckItemSlot slot) {
		EquipData ed = DataClass.Instance.userData.equipData;
		ed.PuckID = slot.id;
		UpdateSelectEffect();
	}
}
