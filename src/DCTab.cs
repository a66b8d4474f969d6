using UnityEngine;

/// <summary>
/// Shows one tab and hides the others. The tabs are the objects of tabs, or the children when
/// tabs is empty.
/// </summary>
public class DCTab : MonoBehaviour {

	public GameObject[] tabs;

	/// <summary>
	/// -1 (or any index without a tab) hides them all.
	/// </summary>
	public void TabSelect(int index){
		if(tabs != null && tabs.Length > 0){
			for(int i = 0; i < tabs.Length; i++){
				if(tabs[i] != null){
					tabs[i].SetActive(i == index);
				}
			}
			return;
		}
		for(int i = 0; i < transform.childCount; i++){
			transform.GetChild(i).gameObject.SetActive(i == index);
		}
	}
}
