/*
 * Holds back a DCObject's Kill or Quit so an exit animation can play. It fires the Animator's
 * exitTrigger and finishes on the OnActionEnd action or after quitDuration seconds, whichever
 * comes first: Kill destroys the object and Quit calls the base Quit. With no Animator it finishes
 * at once.
 */
using UnityEngine;

public class DCAnimateClose : DCObject {

	public float quitDuration = 0.5f;
	
	private Animator anim;
	protected bool isQuit = false;
	protected bool isKill = false;
	private float quitStartTime = 0;
	/// <summary>
	/// Static, so every instance shares it; the first Awake computes it once.
	/// </summary>
	public static int exitTriggerHash = 0;

	public bool isAtived(){
		if (gameObject.activeSelf == false)
						return false;
		if (isQuit || isKill)
						return false;

		return true;
	}

	void Awake () {
		anim = gameObject.GetComponent<Animator> ();

		if (exitTriggerHash == 0){
			exitTriggerHash = Animator.StringToHash ("exitTrigger");
		}
	}
	
	void OnEnable(){
		isQuit = false;
		isKill = false;
	}

	public override void Kill(){
		isKill = true;
		quitStartTime = Time.time;
		if (anim != null) {
			anim.SetTrigger(exitTriggerHash);
			OnActionEnd.OnAction += KillEnd;
		}
		else {
			KillEnd();
		}
	}
	public override void Quit(){
		isQuit = true;
		quitStartTime = Time.time;
		if (anim != null) {
			anim.SetTrigger(exitTriggerHash);
			OnActionEnd.OnAction += QuitEnd;
		}
		else {
			QuitEnd();
		}
	}

	protected void KillEnd()
	{
		isQuit = false;
		isKill = false;
		OnActionEnd.OnAction -= KillEnd;
		if (Time.timeScale > 0) {
			// The object is destroyed after a tiny delay while time runs, and immediately when
			// timeScale is zero.
			Destroy(gameObject, 0.001f);
		}
		else {
			Destroy(gameObject);
		}
	}

	protected void QuitEnd()
	{
		isQuit = false;
		isKill = false;
		OnActionEnd.OnAction -= QuitEnd;
		base.Quit();
	}

	void Update()
	{
		if (isQuit || isKill) {
			if(Time.time > quitStartTime + quitDuration){
				// Both flags are cleared before finishing, so later frames cannot call the
				// finisher a second time.
				bool tIsQuit = isQuit;

				isQuit = false;
				isKill = false;
				
				if(tIsQuit){
					QuitEnd();
				}
				else {
					KillEnd();
				}
			}
		}
	}

}
