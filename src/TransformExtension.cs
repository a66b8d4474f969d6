/*
 * Extension methods that reset a transform's local pose, destroy or deactivate all of its
 * children, and place a prefab instance as its child.
 */
using UnityEngine;

public static class TransformExtension {

	public static void Reset(this Transform trans){
		trans.localScale = Vector3.one;
		trans.localEulerAngles = Vector3.zero;
		trans.localPosition = Vector3.zero;
	}

	public static void ResetRotScale(this Transform trans){
		trans.localScale = Vector3.one;
		trans.localEulerAngles = Vector3.zero;
	}

	public static void Clear(this Transform trans){
		for (int i = trans.childCount - 1; i >= 0; i--) {
			Object.Destroy(trans.GetChild(i).gameObject);
		}
	}

	public static void DisableChild(this Transform trans){
		for (int i = trans.childCount - 1; i >= 0; i--) {
			trans.GetChild(i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Without dontTouchSameObj, destroys every child and adds a fresh, reset instance. With it,
	/// children whose name without (Clone) matches the prefab's are kept, activated and reset, and
	/// all other children are destroyed; a new instance is made only if none matched. If several
	/// match, all stay and the one at the lowest index is returned.
	/// </summary>
	public static Transform FillObject(this Transform trans, GameObject prefab, bool dontTouchSameObj = false){
		if (!dontTouchSameObj) {
			trans.Clear();
			GameObject newObj = Object.Instantiate(prefab) as GameObject;
			newObj.transform.SetParent(trans);
			newObj.transform.Reset();
			return newObj.transform;
		}

		GameObject sameObj = null;
		for (int i = trans.childCount - 1; i >= 0; i--) {
			if (trans.GetChild(i).name.Replace("(Clone)", string.Empty) == prefab.name) {
				sameObj = trans.GetChild(i).gameObject;
				sameObj.gameObject.SetActive(true);
				sameObj.transform.Reset();
			}
			else {
				Object.Destroy(trans.GetChild(i).gameObject);
			}
		}

		if (sameObj == null) {
			GameObject newObj = Object.Instantiate(prefab) as GameObject;
			newObj.transform.SetParent(trans);
			newObj.transform.Reset();
			return newObj.transform;
		}
		return sameObj.transform;
	}
}
