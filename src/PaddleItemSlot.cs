/*
 * One paddle button in the selection grid. Init binds an item id and hides the slot for a null or
 * empty id; otherwise it shows the sprite, plus a lock mark while the item can't be unlocked. A
 * press forwards the slot to the activator's SelectItemSlot.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaddleItemSlot : MonoBehaviour {

	public GameObject activator;

	public Image itemImage;
	public GameObject lockMark;

	[HideInNormalInspector] public string id;

	public void Init(string id) {
		this.id = id;
		if( string.IsNullOrEmpty(id) ) {
			gameObject.SetActive(false);
		} else {
			gameObject.SetActive(true);
			itemImage.sprite = ItemOriginalData.dict[id].itemSprite;
			itemImage.SetNativeSize();
			if(lockMark != null) {
				lockMark.SetActive( !ItemOriginalData.dict[id].unlockCondition.IsUnlockAvailable() );
			}
		}
	}

	public void ButtonAct_Self() {
		if(activator != null) activator.SendMessage("SelectItemSlot", this, SendMessageOptions.DontRequireReceiver);
	}
}
