/*
 * Offers to continue a finished single-mode game. After startup, OnEnable fills the description
 * with 5 and shows the saved round and score. If no round was reached, it sends NEWSTART and quits
 * itself. Continue subscribes to the ad helper's failure and finish events and then shows a
 * rewarded ad. A finished ad clears the failed flag, starts ContinueBonusTimer with 5 and sends
 * CONTINUE. A failed ad makes the button usable again based on ad readiness. Each handler
 * unsubscribes both events, so a later tap starts with fresh subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 일반 대화상자 스크립트.
/// </summary>
public class DialogueSingleContinue : DCAnimateClose
{
    public Text roundNumText;
    public Text scoreNumText;
    public GameObject noAdMarkObj;
    public Button unityADButton;
    public Text continueDescText;

    void OnEnable()
    {
        if (!StartFlag.isStart)
            return;

        continueDescText.text = string.Format(Localization.Get("continueGameDesc"), 5);

        UpdateUI();

    }

    private void UpdateUI()
    {
        SingleGameRecord record = DataClass.Instance.gameData.currentSingleGameRecord;

        // A lastRound of 0 means there is no round to resume. QuitObject does not leave this
        // method, so the texts below are still filled.
        if (record.lastRound == 0)
        {
            GameControl.Instance.fsm.SendEvent("NEWSTART");
            GameObjectProvider.Instance.QuitObject(gameObject);
        }

        // The round is shown one-based: a lastRound of 2 reads as round 3.
        roundNumText.text = string.Format("{0} {1}",Localization.Get("round"), record.lastRound + 1);
        scoreNumText.text = string.Format("{0} {1}", Localization.Get("score"), record.lastScore);


        bool isUnityAdReady = UnityAdsHelper.isReady("reward");

        // 광고 준비되지 않았음을 표시
        noAdMarkObj.SetActive(!isUnityAdReady);

        // 광고준비 되어 있지 않으면 버튼을 누르지 못하도록
        unityADButton.interactable = isUnityAdReady;
        

    }

    public void ButtonAct_NewStart()
    {
        // 그냥 새 게임 시작
        GameControl.Instance.fsm.SendEvent("NEWSTART");
    }

    public void ButtonAct_Continue()
    {
        // 유니티 버튼 끄기
        unityADButton.interactable = false;

        // Both callbacks are hooked before ShowAd, so a result raised during that call still
        // reaches this dialog.
        UnityAdsHelper.OnADFailed.OnAction += ADFailed;

        // 동영상 광고 팝업
        UnityAdsHelper.OnADFinished.OnAction += ADFinished;
        UnityAdsHelper.ShowAd("reward", true);        
    }

    private void BackEvent()
    {
        GameControl.Instance.fsm.SendEvent("BACK");
    }

    private void ADFinished()
    {
        UnityAdsHelper.OnADFailed.OnAction -= ADFailed;
        UnityAdsHelper.OnADFinished.OnAction -= ADFinished;

        DataClass.Instance.gameData.currentSingleGameRecord.isLastRoundFailed = false;
        ContinueBonusTimer.Instance.StartTimer(5);
        GameControl.Instance.fsm.SendEvent("CONTINUE");
    }

    private void ADFailed()
    {
        Debug.Log("ADFailed");
        UnityAdsHelper.OnADFailed.OnAction -= ADFailed;
        UnityAdsHelper.OnADFinished.OnAction -= ADFinished;

        // The button comes back only if another rewarded ad is ready.
        unityADButton.interactable = UnityAdsHelper.isReady("reward");
        Debug.Log("ADFailed1");
    }
}
