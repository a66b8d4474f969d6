using UnityEngine;

/// <summary>
/// Shows one tab and hides the others; the tabs are the children.
/// </summary>
public class DCTab : MonoBehaviour {

	/// <summary>
	/// -1 (or any index without a tab) hides them all.
	/// </summary>
	public void TabSelect(int index){
		for(int i = 0; i < transform.childCount; i++){
			transform.GetChild(i).gameObject.SetActive(i == index);
		}
	}
}
