/*
 * Singleton overlay registered in Awake and hidden in Start; TurnOn and TurnOff show or hide it
 * together with its text object.
 */
using UnityEngine;

public class SceneTransition : MonoBehaviour
{
	public static SceneTransition Instance;

	public GameObject textObj;

	void Awake() {
		Instance = this;
	}

	void Start() {
		TurnOff();
	}

	public void TurnOn() {
		textObj.SetActive(true);
		gameObject.SetActive( true );
	}

	public void TurnOff() {
		textObj.SetActive(false);
		gameObject.SetActive( false );
	}
}
