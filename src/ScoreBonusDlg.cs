/*
 * A dialog that offers a rewarded ad for a score bonus. Opening it clears gameData.scoreBonusFlag.
 * Outside the title scene with no ad ready, it skips itself by moving the storyboard out of its
 * popAD state. An ad watched to the end sets the flag, queues a toaster message and closes the
 * dialog; a failed ad only unsubscribes the handlers and leaves the dialog open.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ScoreBonusDlg : MonoBehaviour
{
  public UnityEngine.UI.Button adButton;

  public UnityEngine.UI.Text desc;

  /// <summary>
  /// The editor uses a separate ad placement id, and UnityAD_ID chooses between the two by
  /// Application.isEditor.
  /// </summary>
  private const string UNITY_AD_EDITOR = "rewardedVideoZone";
  private const string UNITY_AD = "reward";

  private bool isAdShowing = false;

  void OnEnable()
  {
    if (DataClass.Instance == null)
      return;
    DataClass.Instance.gameData.scoreBonusFlag = false;

    if (!UnityAdsHelper.isReady(UnityAD_ID()) && Application.loadedLevelName != "title-scene")
    {
      // IndexOf >= 0 matches any storyboard state whose name contains popAD.
      if( GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName.IndexOf("popAD") >= 0 )
      {
        GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("NEXT");
        gameObject.SetActive(false);
      }
    }
    
    adButton.interactable = UnityAdsHelper.isReady(UnityAD_ID());
    // Fills {0} in the localized template with 10.
    desc.text = string.Format(Localization.Get("scoreBonusDesc"), 10);
    isAdShowing = false;
  }

  public void ButtonAct_AD()
  {
    // While isAdShowing is true, BackEvent does nothing. Both handlers unsubscribe themselves on
    // finish or failure.
    isAdShowing = true;
    UnityAdsHelper.OnADFailed.OnAction += ADFailed;
    UnityAdsHelper.OnADFinished.OnAction += ADFinished;
    UnityAdsHelper.ShowAd(UnityAD_ID(), true);
  }

  string UnityAD_ID()
  {
    if(Application.isEditor)
      return UNITY_AD_EDITOR;
    else
      return UNITY_AD;
  }

  void ADFinished()
  {
    isAdShowing = false;
    UnityAdsHelper.OnADFailed.OnAction -= ADFailed;
    UnityAdsHelper.OnADFinished.OnAction -= ADFinished;

    // Running toaster animations are stopped first, then the message appears after a 0.5 second
    // wait.
    DCAnimation.Stop(ToasterMessage.Instance.gameObject);
    DCAnimation.AddWaitAnim(ToasterMessage.Instance.gameObject, 0.5f, () =>
    {
        ToasterMessage.Instance.SetSimpleMessage(Localization.Get("scoreBonusStart"), string.Empty);
    }, true, true);
    
    // The flag is set before BackEvent, which then closes the dialog because isAdShowing is
    // already false.
    DataClass.Instance.gameData.scoreBonusFlag = true;

    BackEvent();
  }

  void ADFailed()
  {
    isAdShowing = false;
    UnityAdsHelper.OnADFailed.OnAction -= ADFailed;
    UnityAdsHelper.OnADFinished.OnAction -= ADFinished;
  }

  public void BackEvent()
  {
    if(isAdShowing)
      return;

    if (Application.loadedLevelName != "title-scene")
    {
      //광고가 노출이 끝날 때 스토리 보드의 광고 이벤트를 종료 시킬 필요가 있음
      //그러지 않으면 팝업창에 턴이 동작하지 않음.
      if( GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName.IndexOf("popAD") >= 0 )
      {
        GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("NEXT");
      }
    }

    GameObjectProvider.Instance.QuitObject(gameObject);
  }
}
