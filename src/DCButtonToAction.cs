using UnityEngine;

/// <summary>
/// Base of the ButtonTo* scripts: the button's press calls ButtonAct.
/// </summary>
public class DCButtonToAction : MonoBehaviour {

	public virtual void ButtonAct(){
	}
}
