/*
 * Displays one player's equipped paddle. While enabled it follows equipment changes and refreshes
 * the anchored showcase prefab and the localized name, reading the P1 id for playerNumer 0 and the
 * P2 id for 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaddleShowcase : MonoBehaviour {

	public int playerNumer;
	public Text paddleNameText;
	public Transform prefabAnchor;

	void OnEnable() {

		if(!StartFlag.isStart) return;
		DataClass.Instance.userData.equipData.OnEquipChange.OnAction += UpdateEquip;
		UpdateEquip();

	}
	
	void OnDisable() {

		if(!StartFlag.isStart) return;
		DataClass.Instance.userData.equipData.OnEquipChange.OnAction -= UpdateEquip;

	}

	void UpdateEquip() {

		EquipData ed = DataClass.Instance.userData.equipData;

		// Empty paddle ids are written back as the default "pd01" before lookup, so both
		// dictionary reads below have a key even on fresh equipment data.
		if( string.IsNullOrEmpty(ed.P1PaddleID) ) ed.P1PaddleID = "pd01";
		if( string.IsNullOrEmpty(ed.P2PaddleID) ) ed.P2PaddleID = "pd01";

		switch (playerNumer ) {

		case 0 :
			if(paddleNameText != null)
				paddleNameText.text = Localization.Get(ItemOriginalData.dict[ed.P1PaddleID].nameCode);
			prefabAnchor.FillObject(ItemOriginalData.dict[ed.P1PaddleID].showcasePrefab, true);
			break;
		case 1 :
			if(paddleNameText != null)
				paddleNameText.text = Localization.Get(ItemOriginalData.dict[ed.P2PaddleID].nameCode);
			prefabAnchor.FillObject(ItemOriginalData.dict[ed.P2PaddleID].showcasePrefab, true);
			break;
		}
	}
}
