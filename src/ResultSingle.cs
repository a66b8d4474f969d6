/*
 * Fills the single-play result screen with a "season-round" label and the win badge. It picks the
 * message and button tabs from win or loss, the continue-bonus timer and ad readiness, then starts
 * the score upload. ButtonAct_RetryRound shows a rewarded ad, and ADFinished and ADFailed each
 * unsubscribe both handlers. Only a finished ad clears the failure flag, starts the continue bonus
 * and sends RETRY to the storyboard.
 */
using UnityEngine;

/// <summary>
/// 단일 결과 화면 처리
/// </summary>
public class ResultSingle : MonoBehaviour
{
	public GameObject winBadgeObj;
	public UnityEngine.UI.Text roundNumText;
	public DCTab winLoseMsgTab;
	public DCTab winLoseBtnTab;
	public UnityEngine.UI.Button unityADButton;
	public UnityEngine.UI.Text continueDescText;

	void OnEnable()
	{
		if (!StartFlag.isStart)
			return;

		GameData gameData = DataClass.Instance.gameData;
		// This 5 matches the value ADFinished passes to ContinueBonusTimer.StartTimer.
		continueDescText.text = string.Format(Localization.Get("retryGameDesc"), 5);
		roundNumText.text = string.Format("{0}-{1} {2}",(gameData.currentSeasonNum + 1), (gameData.currentRoundNum + 1), Localization.Get("round"));

		winBadgeObj.SetActive(DataClass.Instance.gameData.P1Score - DataClass.Instance.gameData.P2Score > 0);

		// From the second round on, a loss offers the continue bonus while its timer is active,
		// and otherwise an ad retry. In the first round, a loss always gets message 3 and button
		// 2.
		if (DataClass.Instance.gameData.currentRoundNum > 0)
		{
			if (DataClass.Instance.gameData.P1Score - DataClass.Instance.gameData.P2Score > 0)
			{
				winLoseMsgTab.TabSelect(0);
				winLoseBtnTab.TabSelect(0);
			}
			else if (DataClass.Instance.userData.IsContinueBonusTime())
			{
				winLoseMsgTab.TabSelect(3);
				winLoseBtnTab.TabSelect(2);
			}
			else
			{
				var isReady = UnityAdsHelper.isReady("reward");
				winLoseMsgTab.TabSelect(isReady? 1 : 2);
				winLoseBtnTab.TabSelect(1);
				// The retry button is enabled only if the reward ad is ready.
				unityADButton.interactable = isReady;
			}
		}
		else
		{
			winLoseMsgTab.TabSelect(DataClass.Instance.gameData.P1Score - DataClass.Instance.gameData.P2Score > 0 ? 0 : 3);
			winLoseBtnTab.TabSelect(DataClass.Instance.gameData.P1Score - DataClass.Instance.gameData.P2Score > 0 ? 0 : 2);
		}

        GameObject rankDisplay = GameObjectProvider.Instance.GetObject("rankDisplay");
        if (rankDisplay != null)
        {
            rankDisplay.GetComponent<RecordUIControl>().UploadScore();
        }
	}

	void BackEvent()
	{
		GameControl.Instance.fsm.SendEvent("EXITGAME");
	}

	public void ButtonAct_RetryRound()
	{
		// Disabled while the ad runs, so it cannot be pressed twice.
		unityADButton.interactable = false;
		UnityAdsHelper.OnADFailed.OnAction += ADFailed;
		UnityAdsHelper.OnADFinished.OnAction += ADFinished;
		UnityAdsHelper.ShowAd("reward", true);
	}

	void ADFinished()
	{
        UnityAdsHelper.OnADFailed.OnAction -= ADFailed;
        UnityAdsHelper.OnADFinished.OnAction -= ADFinished;
        DataClass.Instance.gameData.currentSingleGameRecord.isLastRoundFailed = false;
		ContinueBonusTimer.Instance.StartTimer(5);
		DCAnimation.Stop(ToasterMessage.Instance.gameObject);
		DCAnimation.AddWaitAnim(ToasterMessage.Instance.gameObject, 0.5f, () => { ToasterMessage.Instance.SetSimpleMessage(Localization.Get("continueBonusStart"), string.Empty); }, isLastHide: true);
		GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("RETRY");   
	}
      
      void ADFailed()
      {
        UnityAdsHelper.OnADFailed.OnAction -= ADFailed;
        UnityAdsHelper.OnADFinished.OnAction -= ADFinished;
        // Re-enabled only if an ad is ready again.
        unityADButton.interactable = UnityAdsHelper.isReady("reward");
	}
}
