/*
 * Moves this transform to a set index among its siblings, counted from the start or, with
 * fromLast, back from childCount.
 */
using UnityEngine;
using System.Collections;

public class DCSiblingControl : MonoBehaviour {

	public int siblingIndex;
	public bool fromLast;
	public bool everyFrame;
	public bool immediatly;

	/// <summary>
	/// immediatly takes priority over the other modes. When everyFrame is set, only Update applies
	/// the index.
	/// </summary>
	void OnEnable(){
		if(immediatly){
			if(fromLast){
				// For example, 5 children and a siblingIndex of 1 give index 4, the last slot.
				transform.SetSiblingIndex(transform.parent.childCount - siblingIndex);
			}
			else{
				transform.SetSiblingIndex(siblingIndex);
			}
		}
		else if(!everyFrame){
			StartCoroutine(SetSiblingIndex());
		}
	}

	IEnumerator SetSiblingIndex(){
		// Waiting until the end of the frame overrides sibling moves made earlier in that frame.
		yield return new WaitForEndOfFrame();
		if(fromLast){
			transform.SetSiblingIndex(transform.parent.childCount - siblingIndex);
		}
		else{
			transform.SetSiblingIndex(siblingIndex);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(everyFrame){
			if(fromLast){
				transform.SetSiblingIndex(transform.parent.childCount - siblingIndex);
			}
			else{
				transform.SetSiblingIndex(siblingIndex);
			}
		}
	}
}
