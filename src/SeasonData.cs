using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A Champion season of 100 rounds; only round 0 starts unlocked.
/// </summary>
[Serializable]
public class SeasonData
{
    public const int RoundCount = 100;

    public ObscuredInt seasonNum;
    public bool isUnlock;
    public List<RoundData> roundData;

    /// <summary>
    /// For serializers: the rounds come from the saved data.
    /// </summary>
    public SeasonData()
    {
    }

    public SeasonData(int seasonNum)
    {
        this.seasonNum = seasonNum;
        roundData = new List<RoundData>();
        for (int idx = 0; idx < RoundCount; idx++)
        {
            roundData.Add(new RoundData());
        }
        roundData[0].isUnlock = true;
    }

    public int GetSeasonTotalScore()
    {
        int totalScore = 0;
        for (int idx = 0; idx < roundData.Count; idx++)
        {
            totalScore += roundData[idx].score;
        }
        return totalScore;
    }
}
