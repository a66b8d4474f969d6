/*
 * Queues toast messages and shows them one at a time. Messages wait as children of a store anchor.
 * PopMessage moves the first one to the display anchor, destroys whatever was shown, plays the pop
 * animation and the message's PopSound, then waits one second before the next. Once the queue is
 * empty it waits half a second and clears the display. Nothing pops in the first half second after
 * Awake; WaitTime then starts popping anything already queued.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MsgSimpleText : MonoBehaviour {

	public Text msgText;
	
	/// <summary>
	/// Empty by default, in which case PopSound plays nothing.
	/// </summary>
	string popSound;

	public void PopSound() {
		if(!string.IsNullOrEmpty(popSound)) {
			DCUtility.soundPopAtOrigin(popSound, false);
		}
	}
	
	public void Init(string msg, string soundName = "") {
		msgText.text = msg;
		popSound = soundName;
	}
}

public class MsgTownLvUp : MonoBehaviour {

	public DCTab nameTab;
	public DCTab imageTab;
	public Text levelupText;


	public void PopSound() {
		DCUtility.soundPopAtOrigin("levelUp", false);
	}
	
	public void Init(int type, int level) {
		nameTab.TabSelect(type);
		imageTab.TabSelect(type);
		// Level is zero-based, so level 0 is shown as "Lv1".
		levelupText.text = string.Format("Lv{0}", level+1);
	}
}

public class ToasterMessage : MonoBehaviour {
	
	public static ToasterMessage Instance;

	public Transform storeAnchor;
	public Transform displayAnchor;

	public GameObject simpleMsgObj;

	// anim
	public Animator anim;
	/// <summary>
	/// True while PopMessage is working through the queue; SetObject only starts a new run when it
	/// is false.
	/// </summary>
	bool isPoped = false;

	bool waiting = true;

	void Awake() {
		waiting = true;
		StartCoroutine(WaitTime());
	}

	void OnEnable () {
		Instance = this;
	}
	
	IEnumerator WaitTime() {
		yield return new WaitForSeconds(0.5f);
		waiting = false;
		if(storeAnchor.childCount>0) {
			StopAllCoroutines();
			StartCoroutine(PopMessage());
		}
	}
	
	public void SetSimpleMessage(string msg, string soundName = "") {
		MsgSimpleText simpleMsg = ((GameObject) Instantiate(simpleMsgObj, storeAnchor.position, Quaternion.identity)).GetComponent<MsgSimpleText>();
		simpleMsg.Init(msg, soundName);
		SetObject(simpleMsg.transform);
	}

	public void SetObject(Transform messageObj) {
		
		messageObj.SetParent(storeAnchor);
		messageObj.SetAsLastSibling();
		messageObj.localPosition = Vector3.zero;
		messageObj.localScale = Vector3.one;

		// During a run, a newly queued message is picked up by the running loop, because the loop
		// rechecks the store's child count after each wait.
		if(!isPoped && !waiting) {
			gameObject.SetActive(true);
			StopAllCoroutines();
			StartCoroutine(PopMessage());
		}

	}

	IEnumerator PopMessage() {

		while(storeAnchor.childCount>0) {

			transform.SetAsLastSibling();

			for(int i=displayAnchor.childCount-1;i>=0;i--) Destroy(displayAnchor.GetChild(i).gameObject);

			Transform message = storeAnchor.GetChild(0);
			message.SetParent(displayAnchor);
			message.localPosition = Vector3.zero;
			message.localScale = Vector3.one;
			isPoped = true;
			anim.Play("pop",-1, 0f);
			message.SendMessage("PopSound", SendMessageOptions.DontRequireReceiver);
			yield return StartCoroutine( CoroutineUtil.WaitForRealSeconds(1f));
		}
		
		isPoped = false;
		yield return StartCoroutine( CoroutineUtil.WaitForRealSeconds(0.5f));
		for(int i=displayAnchor.childCount-1;i>=0;i--) Destroy(displayAnchor.GetChild(i).gameObject);
	}
}
