/*
 * Shows or hides the continue-bonus countdown and its remaining-time text by following
 * ContinueBonusTimer's events. On enable it first matches the timer's current state, then
 * subscribes four handlers. OnDisable removes the same four, so enable and disable must stay
 * paired.
 */
using UnityEngine;

using UnityEngine.UI;
/*! 
@file 
@brief 타이머 게이지 제어용
@date 2015.07.30
*/

public class ContinueBonusTimerGauge : MonoBehaviour {   
	public GameObject timerAnchor; ///< 타이머 진행용 표시 객쳬
    public Text leftTimeText; ///< 남은시간 표시 텍스트

    void OnEnable() {

        if (ContinueBonusTimer.Instance == null) {
            return;
        }

        // Idle and Complete both hide the gauge; only a running timer shows it.
        switch (ContinueBonusTimer.Instance.state) {
            case TimerState.Idle:
                TimerComplete();
                break;
            case TimerState.Updated:
                TimerStart();
                break;
            case TimerState.Complete:
                TimerComplete();
                break;
        }

        ContinueBonusTimer.Instance.OnTimerStart.OnAction += TimerStart;
        ContinueBonusTimer.Instance.OnTimerUpdate.OnAction += TimerUpdate;
        ContinueBonusTimer.Instance.OnTimerExit.OnAction += TimerComplete;
        ContinueBonusTimer.Instance.OnTimerComplete.OnAction += TimerComplete;
    }

    void OnDisable() {
        if (ContinueBonusTimer.Instance == null) {
            return;
        }
        ContinueBonusTimer.Instance.OnTimerStart.OnAction -= TimerStart;
        ContinueBonusTimer.Instance.OnTimerUpdate.OnAction -= TimerUpdate;
        ContinueBonusTimer.Instance.OnTimerExit.OnAction -= TimerComplete;
        ContinueBonusTimer.Instance.OnTimerComplete.OnAction -= TimerComplete;
    }

	/*!
	@brief 타이머 시작용
	*/
	void TimerStart() {		
		timerAnchor.SetActive(true);
        leftTimeText.text = DCUtility.GetTimeString(ContinueBonusTimer.Instance.GetLeftTime());
	}

	/*!
	@brief 타이머 진행
	@param progress
	*/
	void TimerUpdate(float progress) {
        // The text is recomputed from GetLeftTime rather than from the progress value.
        leftTimeText.text = DCUtility.GetTimeString(ContinueBonusTimer.Instance.GetLeftTime());
	}

    /*!
	@brief 타이머 종료
	*/
	void TimerComplete() {
        // Completing or exiting clears both stored times and returns the timer to Idle.
        // ContinueBonusTimer.InitTimer treats a zero start time as complete, so the gauge stays
        // hidden on the next enable.
        UserData userData = DataClass.Instance.userData;

		timerAnchor.SetActive(false);
        userData.startContinueBonusTime = userData.endContinueBonusTime = 0;
        ContinueBonusTimer.Instance.state = TimerState.Idle;
	}
}
