/*
 * Shows the equipped single-player or versus field in a showcase. While enabled it listens to the
 * equipment-change event, and on each change it swaps the prefab under the anchor and sets the
 * localized name for the field kind chosen in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class FieldShowcase : MonoBehaviour {

	public FieldType fieldType;
	public Text fieldNameText;
	public Transform prefabAnchor;

	void OnEnable() {

		// Skipped before StartFlag.isStart is set, so no handler is added, and OnDisable skips the
		// removal in the same case.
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

		switch(fieldType) {

		case FieldType.SingleField : 
			prefabAnchor.FillObject(ItemOriginalData.dict[ed.FieldSingleID].showcasePrefab, true);
			if(fieldNameText != null) fieldNameText.text = Localization.Get(ItemOriginalData.dict[ed.FieldSingleID].nameCode);
			break;
		case FieldType.VsField : 
			prefabAnchor.FillObject(ItemOriginalData.dict[ed.FieldVsID].showcasePrefab, true);
			if(fieldNameText != null) fieldNameText.text = Localization.Get(ItemOriginalData.dict[ed.FieldVsID].nameCode);
			break;
		}


	}

	public enum FieldType { SingleField, VsField }
}
