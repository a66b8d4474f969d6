/*
 * Paddle picker for one player. On enable it fills the slots from the paddle list, then moves a
 * highlight onto the slot of that player's equipped paddle. A slot press either equips the paddle
 * or shows a locked-item dialogue. User data is saved on every disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaddleSelectUI : DCAnimateClose {

	public int playerNum;
	public PaddleItemSlot[] paddleSlot;
	public Transform paddleSelectEffect;

	void OnEnable() {
		if(!StartFlag.isStart) return;

		UpdatePaddleSlot();
		StartCoroutine(WaitAndAct());
	}

	void OnDisable() {
		DataClass.Instance.SaveUserData();
	}

	IEnumerator WaitAndAct() {
		// Reads slot positions only after the end of the current frame.
		yield return new WaitForEndOfFrame();
		UpdateSelectEffect();
	}

	void UpdatePaddleSlot() {
		List<ItemOriginalData> paddleList = ItemOriginalData.paddleList;
		for( int i=0; i<paddleSlot.Length ; i++ ) {
			if(i<paddleList.Count) {
				paddleSlot[i].Init(paddleList[i].id);
			} else {
				// Slots past the end of the paddle list get an empty id, which hides them.
				paddleSlot[i].Init(string.Empty);
			}
		}
	}

	void UpdateSelectEffect() {
		string paddleID = null;
		EquipData ed = DataClass.Instance.userData.equipData;
		if( playerNum == 0) {
			paddleID = ed.P1PaddleID;
		} else {
			paddleID = ed.P2PaddleID;
		}
		// The paddle-list index is used directly as the slot index, which relies on
		// UpdatePaddleSlot putting paddleList[i] into slot i.
		int index = ItemOriginalData.GetItemIndex(paddleID, ItemType.Paddle);
		paddleSelectEffect.transform.localPosition = paddleSlot[index].transform.localPosition + Vector3.forward * 2f;
	}


	void SelectItemSlot(PaddleItemSlot slot) {
		EquipData ed = DataClass.Instance.userData.equipData;
		if( !ItemOriginalData.dict[slot.id].unlockCondition.IsUnlockAvailable() ) {
			Dialogue dialogue = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
			dialogue.Init( Localization.Get("lockedItem"), null, ItemOriginalData.dict[slot.id].unlockCondition.GetUnlockCondString() , null, Localization.Get("ok"), null );
			return;
		}
		// Locked paddles returned above. Player 0 sets the P1 id and player 1 the P2 id; any other
		// number changes nothing but still refreshes the highlight.
		if(playerNum == 0) {
			ed.P1PaddleID = slot.id;
		} else if (playerNum == 1){
			ed.P2PaddleID = slot.id;
		}
		UpdateSelectEffect();
	}
}
