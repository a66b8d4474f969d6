/*
 * Shows the remaining score-bonus time while the timer runs and hides it otherwise. On enable it
 * matches the timer's current state, then subscribes to the timer's start, update, exit and
 * complete events; it unsubscribes on disable.
 */
using UnityEngine;

public class ScoreBonusTimerGauge : MonoBehaviour
{
    public GameObject timerAnchor;
    public UnityEngine.UI.Text leftTimeText;

    void OnEnable()
    {
        if(ScoreBonusTimer.Instance == null)
            return;

        // Idle and Complete both hide the gauge and clear the saved times.
        switch (ScoreBonusTimer.Instance.state)
        {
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

        //item timer 갱신을 위한 이벤트
        ScoreBonusTimer.Instance.OnTimerStart.OnAction += TimerStart;
        ScoreBonusTimer.Instance.OnTimerUpdate.OnAction += TimerUpdate;
        ScoreBonusTimer.Instance.OnTimerExit.OnAction += TimerComplete;
        ScoreBonusTimer.Instance.OnTimerComplete.OnAction += TimerComplete;
    }

    void OnDisable()
    {
        if(ScoreBonusTimer.Instance == null)
            return;

        ScoreBonusTimer.Instance.OnTimerStart.OnAction -= TimerStart;
        ScoreBonusTimer.Instance.OnTimerUpdate.OnAction -= TimerUpdate;
        ScoreBonusTimer.Instance.OnTimerExit.OnAction -= TimerComplete;
        ScoreBonusTimer.Instance.OnTimerComplete.OnAction -= TimerComplete;
    }

    void TimerStart()
    {
        timerAnchor.SetActive(true);
        leftTimeText.text = DCUtility.GetTimeString( ScoreBonusTimer.Instance.GetLeftTime() );;
    }

    void TimerUpdate(float progress)
    {
        // The progress argument is unused; the text is recomputed from the end time.
        leftTimeText.text = DCUtility.GetTimeString( ScoreBonusTimer.Instance.GetLeftTime() );;
    }

    void TimerComplete()
    {
        var userData = DataClass.Instance.userData;

        timerAnchor.SetActive(false);
        // With both times at zero, a later InitTimer treats the bonus as never started, and the
        // state goes back to Idle.
        userData.endScoreBonusTime = userData.startScoreBonusTime = 0;
        ScoreBonusTimer.Instance.state = TimerState.Idle;
    }
}
