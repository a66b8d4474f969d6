using UnityEngine;
using System;

using CodeStage.AntiCheat.ObscuredTypes;

/*! 
@file 
@brief 타이머 핸들링 클래스
@date 2015.07.30
*/
public class ContinueBonusTimer : MonoBehaviour {
    public static ContinueBonusTimer Instance; ///< 클래스 인스턴스 

    public float updateInterval; ///< 업데이트 주기	
    private float updateTime; ///< 업데이트용 타이머	

    [HideInNormalInspector]
    public TimerState state; ///< 타이머 상태 값	

    public DCAction OnTimerStart; ///< 타이머 시작시 실행할 액션	
    public DCAction<float> OnTimerUpdate; ///< 타이머 진행시 실행할 액션	
    public DCAction OnTimerComplete; ///< 타이머 완료시 실행할 액션	
    public DCAction OnTimerExit; ///< 타이머 작동 외부요인 중지시 호출	

    void Awake(){
        Instance = this;
    }

    /*!
    @brief 보너스 데이타 초기화
    */
    void OnEnable() {
        if (DataClass.Instance == null) {
            return;
        }
        InitTimer();
    }

    /*!
    @brief 타이머 시작
    @param addMinute 가산시간(분예약어)
    */
    public void StartTimer(int addMinute) {
        UserData userData = DataClass.Instance.userData;

        // Times are stored as OLE Automation dates, in days, in user data so the timer survives
        // restarts. For example, 30 minutes adds 0.0208.
        userData.startContinueBonusTime = (ObscuredDouble)DateTime.Now.ToOADate();
        userData.endContinueBonusTime = (ObscuredDouble)DateTime.Now.AddMinutes(addMinute).ToOADate();

        state = TimerState.Updated;
        // The first update fires one interval after starting.
        updateTime = Time.time + updateInterval;
        OnTimerStart.doAction();
    }

    /*!
    @brief 타이머 종료
    */
    public void ExitTimer() {
        state = TimerState.Idle;
        OnTimerExit.doAction();
    }

    /*!
    @brief 타이머 스킵
    */
    public void TimeSkipTimer() {
        UserData userData = DataClass.Instance.userData;
        userData.endContinueBonusTime = (ObscuredDouble)DateTime.Now.ToOADate();
        // A zero updateTime makes the next Update run at once, see progress at 1 or more, and
        // complete.
        updateTime = 0f;
    }

    /*!
    @brief 남은시간 TimeSpan 형태로 가져오기
    @return TimeSpan
    */
    public TimeSpan GetLeftTime() {
        UserData userData = DataClass.Instance.userData;
        return DateTime.FromOADate(userData.endContinueBonusTime)-DateTime.Now;
    }

    /*!
    @brief 타이머 진행률 
    @return float
    */
    public float GetTimerProgress() {
        UserData userData = DataClass.Instance.userData;
        return DCUtility.InverseLerpDouble(userData.startContinueBonusTime, userData.endContinueBonusTime, DateTime.Now.ToOADate(), true, false);
    }

    /*!
    @brief 타이머 시작시 타이머 상태 초기화
    */
    void InitTimer() {
        UserData userData = DataClass.Instance.userData;

        // Treated as complete when finished, when the start lies in the future (clock moved back),
        // or when the start is 0, meaning no timer. Otherwise the next Update refreshes
        // immediately.
        if (GetTimerProgress() >= 1f || DateTime.Now < DateTime.FromOADate(userData.startContinueBonusTime) || userData.startContinueBonusTime == 0d) {
            state = TimerState.Complete;
        } else {
            state = TimerState.Updated;            
            updateTime = 0f;
        }
    }

    /*!
    @brief 타이머 업데이트 
    */
    void Update() {
        if (state != TimerState.Updated) {
            return;
        }
        if(Time.time > updateTime) {
            updateTime = Time.time+updateInterval;
            OnTimerUpdate.doAction(GetTimerProgress());

            // Also completes when the clock has moved back before the start by more than 10% of
            // the duration, for example 3 minutes on a 30 minute timer.
            if (GetTimerProgress() >= 1f || GetTimerProgress() < -0.1f) {
                OnTimerComplete.doAction();
                state = TimerState.Complete;                
            }
        }
    }
}
