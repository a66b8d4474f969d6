/*
 * A load-confirmation dialog that shows a screenshot downloaded from a URL. Init stores the
 * UserData, shows tab 0 and starts LoadSnapshot, which makes a sprite from the download and
 * switches to tab 1. On option 0, ButtonActSelect installs the stored data as the user data, saves
 * it, sends GB_LOAD to the game FSM and kills the dialog. On option 1 it only kills the dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 을 불러오기 확인창 스크립트
/// </summary>
public class DialogueLoad : DCAnimateClose
{
    /// <summary>
    /// Data to install on confirmation, held from Init until ButtonActSelect.
    /// </summary>
    private UserData data;
    
    public Image screenshot;
    public Text gameDescText;
    public DCTab screenLoadTab;
    public Text goldText;


    private string noSound;
    private string yesSound;
    
    void OnEnable()
    {
        DCUtility.soundPop(gameObject, "pop");
        noSound = yesSound = "click";
    }

    public void Init(string screenShotURL, UserData data )
    {
        this.data = data;
        // Tab 0 stays visible until the download finishes and LoadSnapshot selects tab 1.
        screenLoadTab.TabSelect(0);


        StartCoroutine(LoadSnapshot(screenShotURL));
    }

    /// <summary>
    /// 선택한 버튼 액션
    /// </summary>
    public void ButtonActSelect(int selectOption )
    {
		DCUtility.soundPopAtOrigin( selectOption ==0 ? yesSound : noSound );
        if (selectOption == 0)
        {
            bool canLoad = true;
            // If reading the file record or assigning the data throws, canLoad is cleared and a
            // quit is requested. Application.Quit returns, so GB_LOAD and the kill below still
            // run.
            try
            {
                // 저장된 데이터는 없이 초기화 화면으로 되는 오류가 있어 try-catch로 잡아봄.
                DCFileData f = DCFileManager.getFileData("userData");
                f.FileBody = this.data;
                // The as-cast gives null if FileBody is not a UserData.
                DataClass.Instance.userData = f.FileBody as UserData;
            }
            catch
            {
                canLoad = false;
                Application.Quit();
            }

            if (canLoad)
            {
                DataClass.Instance.SaveUserData();
            }
            GameControl.Instance.fsm.SendEvent("GB_LOAD");
            GameObjectProvider.Instance.KillObject(gameObject);
        }

        // Any option other than 0 and 1 only plays the no sound.
        if (selectOption == 1)
        {
            GameObjectProvider.Instance.KillObject(gameObject);
        }
    }
    
    IEnumerator LoadSnapshot (string url)
    {
        WWW www = new WWW(url);
        yield return www;

        // The pivot is the bottom-left corner, and 48 texture pixels make one world unit.
        screenshot.sprite = Sprite.Create(  www.texture , new Rect( 0, 0 , www.texture.width , www.texture.height ) , new Vector2(0,0) , 48f );

        screenLoadTab.TabSelect(1);
    }

}
