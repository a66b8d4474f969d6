/*
 * Runs a loading screen. On start it checks the Android storage permissions entry by entry, shows
 * one notice if any is missing, and enables the start tab waitTime seconds later. Pressing start
 * asks for each missing permission through the dialogue. Once all are held, it logs in through
 * GPLoginHandler on Android, then loads sceneName asynchronously while stretching the gauge's x
 * scale by progress.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class LoadScene : MonoBehaviour {

	public string sceneName;
	public GameObject gaugeObj;
	public DCTab interect;

	public float waitTime = 1;
	private float startTime;
	private bool isStart = false;

	private bool isWaitTime = false;

	/// <summary>
	/// Tracks one group of permissions: isCheck becomes true when a check result arrives,
	/// isPermission keeps the latest check or request result, and each result handler unsubscribes
	/// itself after its reply.
	/// </summary>
	private class Permission{
		public PermissionPlugin.AndroidPermission[] permissions;
		public bool isCheck;
		public bool isPermission;
		public string msg;
		public string title;

		private Action<bool> requestAction;

		public Permission(PermissionPlugin.AndroidPermission[] permissions, string title, string msg){
			this.permissions = permissions;
			this.title = title;
			this.msg = msg;
			isCheck = false;
			isPermission = false;
		}

		public void CheckPermission(){
			PermissionManager.Instance.OnCheckPermissions.OnAction += CheckPermissionResult;
			PermissionManager.Instance.CheckPermissions(permissions);
		}

		private void CheckPermissionResult(bool result){
			PermissionManager.Instance.OnCheckPermissions.OnAction -= CheckPermissionResult;
			isCheck = true;
			isPermission = result;
		}

		public void RequestPermission(Action<bool> handler){
			this.requestAction = handler;
			PermissionManager.Instance.OnRequestPermissions.OnAction += RequestPermissionResult;
			PermissionManager.Instance.RequestPermissions(permissions);
		}

		private void RequestPermissionResult(bool result){
			PermissionManager.Instance.OnRequestPermissions.OnAction -= RequestPermissionResult;
			isPermission = result;
			if(this.requestAction != null){
				this.requestAction(result);
				this.requestAction = null;
			}
		}
	}
	private List<Permission> permissionList;

	public Dialogue dlg;

	void Awake(){
		gaugeObj.transform.localScale = new Vector3(0, 1, 1);
		interect.TabSelect (-1);
	}
	void Start(){
		string permissionTitle = Localization.Get("storage");
		string permissionMsg = Localization.Get("storageCon");

		permissionList = new List<Permission>();
		PermissionPlugin.AndroidPermission[] permissions = { PermissionPlugin.AndroidPermission.WRITE_EXTERNAL_STORAGE, PermissionPlugin.AndroidPermission.READ_EXTERNAL_STORAGE };
		permissionList.Add(new Permission(permissions, permissionTitle, permissionMsg) );
		StartCoroutine("CheckPermissions");
	}
	void OnEnable(){
	}

	private void TurnOnBtn(){
		interect.TabSelect (0);
	}

	public IEnumerator StartLoad(string strSceneName){

		// Clearing the flag lets StartLoad run only once per start press. The 0.8 factor keeps the
		// gauge short of full; for example, progress 0.9 gives an x scale of 0.72.
		if(isWaitTime){
			Debug.Log ("call!");
			isWaitTime = false;
			yield return new WaitForSeconds (0.1f);
			AsyncOperation async = Application.LoadLevelAsync(strSceneName);
			while (!async.isDone)
			{
				gaugeObj.transform.localScale = new Vector3(async.progress*0.8f, 1, 1);
				yield return true;
			}
		}
	}

	public void ButtonAct_Start(){
		isWaitTime = true;
		startTime = Time.time;
		interect.TabSelect (1);

		// True only when every permission is already held; otherwise a dialogue is open, and the
		// flow goes on in RequestResult or ends with TurnOnBtn.
		if (RequestPermissions()) {
			StartCoroutine(SignToSocialInLoading());
		}
	}

	public IEnumerator SignToSocialInLoading(){
		yield return new WaitForSeconds(0.1f);

		if (Application.platform == RuntimePlatform.Android) {

			GPLoginHandler lHandler = GPLoginHandler.NewGPLoginHandler (LoginReceiveInLoading);
			lHandler.Login ();

		} else {
			StartCoroutine(StartLoad (sceneName));
		}
		
	}

	void LoginReceiveInLoading(bool isLogin){

		Debug.Log("LoginReceiveInLoading:" + isLogin);

		if (isLogin) {
			SocialManager.Instance.LoadAchievement();
		}
		
		StartCoroutine(StartLoad (sceneName));
	}

	void Update(){
		if (isStart) {
			if(Time.time > startTime + waitTime){
				isStart = false;
				TurnOnBtn();
			}
		}
	}

	//퍼미션 체크

	void RequestResult(bool result)
	{
		// A grant walks the whole list again, so missing groups are asked one at a time; a refusal
		// brings back the start tab.
		if (result)
		{
			if (RequestPermissions()) {
				StartCoroutine(SignToSocialInLoading());
			}
		}
		else
			TurnOnBtn();
	}

	/// <summary>
	/// Waits for each entry's check result in order, shows a single notice if any entry is not
	/// granted, then starts the waitTime countdown that Update watches.
	/// </summary>
	IEnumerator CheckPermissions()
	{
		for (int i = 0; i < permissionList.Count; i++)
		{
			yield return StartCoroutine(CheckPermissionsTry(i));
		}

		for (int i = 0; i < permissionList.Count; i++)
		{
			if (!permissionList[i].isPermission)
			{
				dlg.gameObject.SetActive(true);
				dlg.Init(Localization.Get("permission"), null, Localization.Get("permissionCon"), Localization.Get("ok"), string.Empty, (int selectOption) =>
				{
					dlg.gameObject.SetActive(false);
				}, string.Empty, string.Empty);
				
				break;
			}
		}
       
        yield return null;
		isStart = true;
		startTime = Time.time;
	}
    IEnumerator CheckPermissionsTry(int order)
	{
        // An entry that is already checked is not checked again; the loop then polls once per
        // frame until the result arrives.
        if (!permissionList[order].isCheck)
        {
            permissionList[order].CheckPermission();
        }

		while (true)
		{
			if(permissionList[order].isCheck)
			{
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Opens a dialogue for the first entry lacking permission and returns false. Option 0 requests
	/// that permission, and any other option re-enables the start tab. The lambda captures i, which
	/// stays on this entry because the method returns right away.
	/// </summary>
	private bool RequestPermissions()
	{		
		for (int i = 0; i < permissionList.Count; i++)
		{
			if (!permissionList[i].isPermission)
			{
				dlg.gameObject.SetActive(true);
				dlg.Init(permissionList[i].title, null, permissionList[i].msg, Localization.Get("request"), Localization.Get("close"), (int selectOption) =>
				{
					if (selectOption == 0)
					{
						permissionList[i].RequestPermission(RequestResult);
					}
					else
						TurnOnBtn();

					dlg.gameObject.SetActive(false);

				}, string.Empty, string.Empty);


				return false;
			}
		}
		return true;
	}
}
