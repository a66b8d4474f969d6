/*
 * Displays the equipped puck: while enabled it subscribes to equipment changes and each time
 * replaces the prefab under the anchor and sets the localized name if a text is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuckShowcase : MonoBehaviour {

	public Text itemNameText;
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

		if(itemNameText != null)
			itemNameText.text = Localization.Get(ItemOriginalData.dict[ed.PuckID].nameCode);
		prefabAnchor.FillObject(ItemOriginalData.dict[ed.PuckID].showcasePrefab, true);
	}
}
