using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

/// <summary>
/// Achievement entity class
/// </summary>
[Serializable]
public class DCAchievementEntity
{

    // Achievement name.  This is simply a display name for your achievement. 
    public string achieveName;

    //The upper case working identifier (no spases) for use with iOS.
    public string identifierGC;

    //The upper case working identifier (no spases) for use with Android.
    public string identifierGPG;

    // The upper case working identifier for next achievement in chain (no spases) for use with iOS.
    public string chainedAcheveGC;

    // The upper case working identifier for next achievement in chain (no spases) for use with Android.
    public string chainedAcheveGPG;

    // Shows whether achievenment is allready completed
    public bool isComplete = false;

    // If you are unwilling to disclose them in advance, check this item.
    public bool isHidden;

    //Step required by achievement.
    public int goalStep;

    //Current step for incremental achievements. 
    //If you want to use increments in your application you will need to track the number of steps taken toward unlocking each incremental achievement. 
    //Solution is to store this value in memory or in the permanent user's storage and retrieve it each time you need to update the achievement.

    public int currentStep = 0;

    public bool fireImmediatly;

    public bool isStepType;

    /// <summary>
    /// Resets step value to zero.
    /// </summary>
    public void ResetStep()
    {
        currentStep = 0;
    }

    public bool IsNewlyComplete()
    {
        if (currentStep >= goalStep && !isComplete && !isHidden)
        {
            return true;
        }
        return false;
    }

    public void Increase(int num)
    {
        // Progress is dropped, not queued, while the game service is disconnected.
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) return;

        // A goal of -1 lets steps accumulate without limit.
        if (goalStep == -1 || currentStep < goalStep)
        {
            if (!isHidden && !isComplete)
            {
                currentStep += num;
                //Incremental achievements only unlock after the entire sequence of steps is completed, not when each step is.
                if (currentStep >= goalStep)
                {
                    FireAchievement();
                }
            }
        }
    }

    /// <summary>
    /// Fires current achievement.
    /// </summary>
    public void FireAchievement()
    {
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) return;

        // Reporting happens only on the first completion, while the entity is not yet marked
        // complete.
        if (IsNewlyComplete())
        {
            DCAchievementManager.Instance.FireAchievement(achieveName, false);
        }
    }
}
