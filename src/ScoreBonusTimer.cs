/*
 * A wall-clock countdown for the score bonus. Its start and end are stored in userData as OLE
 * Automation dates, so it carries on across sessions. StartTimer stamps both times and enters
 * Updated. Update then polls every updateInterval seconds, raising OnTimerUpdate with the
 * progress, and OnTimerComplete when progress reaches 1 or falls below -0.1. Enabling restores the
 * state from the saved times, and ExitTimer returns to Idle.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public enum TimerState
    {
        Idle,
        Updated,
        Complete
    }

public class ScoreBonusTimer : MonoBehaviour
{
    public static ScoreBonusTimer Instance;

    public float updateInterval;
    float updateTime;

    [HideInNormalInspector]
    public TimerState state;

    public DCAction OnTimerStart;
    public DCAction<float> OnTimerUpdate;
    public DCAction OnTimerComplete;
    public DCAction OnTimerExit;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        if (DataClass.Instance == null)
            return;

        InitTimer();
    }

    public void StartTimer( int addMinute )
    {
        var userData = DataClass.Instance.userData;
        
        userData.startScoreBonusTime = DateTime.Now.ToOADate();
        // OA dates count days, so an addMinute of 30 puts the end about 0.0208 above the start.
        userData.endScoreBonusTime = DateTime.Now.AddMinutes(addMinute).ToOADate();

        state = TimerState.Updated;
        updateTime = Time.time + updateInterval;

        OnTimerStart.doAction();
    }

    public void ExitTimer()
    {
        state = TimerState.Idle;
        
        OnTimerExit.doAction();
    }

    public void TimeSkipTimer()
    {
        var userData = DataClass.Instance.userData;
        
        userData.endScoreBonusTime = DateTime.Now.ToOADate();
        // Zeroing updateTime makes the next Update poll at once and find the end reached.
        updateTime = 0;
    }

    public TimeSpan GetLeftTime()
    {
        var userData = DataClass.Instance.userData;
        return DateTime.FromOADate(userData.endScoreBonusTime) - DateTime.Now;
    }

    public float GetTimerProgress()
    {
        var userData = DataClass.Instance.userData;
        return DCUtility.InverseLerpDouble(userData.startScoreBonusTime, userData.endScoreBonusTime, DateTime.Now.ToOADate());
    }

    void InitTimer()
    {
        var userData = DataClass.Instance.userData;
        
        // The timer is complete when the period has passed, when the clock reads earlier than the
        // start, or when no start was ever stored (0).
        if (GetTimerProgress() >= 1
             || DateTime.Now < DateTime.FromOADate(userData.startScoreBonusTime)
             || userData.startScoreBonusTime == 0)
        {
            state = TimerState.Complete;
        }
        else
        {
            state = TimerState.Updated;
            // Zero makes the first Update poll at once.
            updateTime = 0;
        }
    }

    void Update()
    {
        if (state != TimerState.Updated) return;

        if (Time.time > updateTime)
        {
            updateTime = Time.time + updateInterval;

            OnTimerUpdate.doAction(GetTimerProgress());
            if (GetTimerProgress() >= 1 || GetTimerProgress() < -0.1f)
            {
                OnTimerComplete.doAction();
                state = TimerState.Complete;
            }
        }
    }
}
