/*
 * Serializable save record for one map's mode, holding best and last score and round, the season
 * number and last-round failure, mostly in obscured types.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 地图对应的模式存档
/// </summary>
[Serializable]
public class SingleGameRecord  {

    public ObscuredInt bestScore;
    public ObscuredInt bestRound;
    public ObscuredInt currentSeasonNum;

    public ObscuredInt lastScore;
    public ObscuredInt lastRound;
    public ObscuredBool isLastRoundFailed;
    //是否开始过一次season
    public bool seasonStartedFlag;
}
