/*
 * Sets targetObj and each targetList entry active or inactive according to enableTarget. This
 * happens on enable, and also on disable when onDiableExec is set.
 */
using UnityEngine;

public class DCSimpleEnable : MonoBehaviour {
	
	public GameObject targetObj;
	public GameObject[] targetList;

	public bool onDiableExec;
	public bool onEnableExec = true;
	
	public bool enableTarget = true;

	void OnEnable(){
		if(onEnableExec){
			if(targetObj != null){
				targetObj.SetActive(enableTarget);
			}
			
			foreach(GameObject obj in targetList){
				obj.SetActive(enableTarget);
			}
		}
	}
	
	void OnDisable () {
		// Disabling applies the same enableTarget value as enabling, not its opposite.
		if(onDiableExec){
			if(targetObj != null){
				targetObj.SetActive(enableTarget);
			}
			
			foreach(GameObject obj in targetList){
				obj.SetActive(enableTarget);
			}
		}

	}
}
