/*
 * One puck button in the selection grid: Init stores the id, hides the object for a null or empty
 * id, and otherwise shows the sprite at native size. A press sends the slot to the activator.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuckItemSlot : MonoBehaviour {

	public GameObject activator;

	public Image itemImage;

	[HideInNormalInspector] public string id;

	public void Init(string id) {
		this.id = id;
		if( string.IsNullOrEmpty(id) ) {
			gameObject.SetActive(false);
		} else {
			gameObject.SetActive(true);
			itemImage.sprite = ItemOriginalData.dict[id].itemSprite;
			itemImage.SetNativeSize();
		}
	}

	public void ButtonAct_Self() {
		if(activator != null) activator.SendMessage("SelectItemSlot", this, SendMessageOptions.DontRequireReceiver);
	}
}
