using System;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The running match and the current selection (DataClass.gameData).
/// </summary>
[Serializable]
public class GameData
{
    public DCGameMode currentGameMode;
    // Compared with 0..3 and switched on the DCDifficulty labels, so a plain int.
    public int currentDifficulty;
    public ObscuredInt currentSeasonNum;
    public int currentRoundNum;
    // The current round's stored score, taken before the match (Champion).
    public ObscuredInt currentRoundScore;
    public ObscuredInt currentGameTime;

    public SeasonData currentSeasonData;
    public RoundData currentRoundData;
    public SingleGameRecord currentSingleGameRecord;

    private ObscuredInt p1Score;
    public ObscuredInt p2Score;
    private float leftGameTime;

    public bool scoreBonusFlag;
    public bool isInGame;
    public int lastGoalSide;

    // Effect end times per player (index 0 = player1, 1 = player2); 0 means no effect.
    public float[] paddleEnlargerEndTime = new float[2];
    public float[] freezeEffectEndTime = new float[2];
    public float[] slowEffectEndTime = new float[2];

    public DCAction OnRoundChange;
    public DCAction<int> OnGoalEvent;
    public DCAction<int> OnEffectChange;
    public DCAction<int> OnP1ScoreChange;
    public DCAction<int> OnP2ScoreChange;
    public DCAction<float> OnLeftGameTimeChange;

    public int P1Score
    {
        get { return p1Score; }
        set
        {
            p1Score = value;
            OnP1ScoreChange.doAction(value);
        }
    }

    public int P2Score
    {
        get { return p2Score; }
        set
        {
            p2Score = value;
            OnP2ScoreChange.doAction(value);
        }
    }

    public float LeftGameTime
    {
        get { return leftGameTime; }
        set
        {
            if (leftGameTime != value)
            {
                leftGameTime = value;
                OnLeftGameTimeChange.doAction(value);
            }
        }
    }

    /// <summary>
    /// Starts a match. Single takes the user's record for the difficulty and plays its season and
    /// round; Champion keeps the round's stored score so the result can be compared with it after
    /// GameEnd stored the new one.
    /// </summary>
    public void InitGameData()
    {
        switch (currentGameMode)
        {
            case DCGameMode.Single:
                currentSingleGameRecord = DataClass.Instance.userData.GetSingleGameRecord(currentDifficulty);
                currentSeasonNum = currentSingleGameRecord.currentSeasonNum;
                currentRoundNum = currentSingleGameRecord.lastRound;
                break;

            case DCGameMode.Champion:
                currentSeasonNum = currentSeasonData.seasonNum;
                if (currentRoundData == null)
                {
                    currentRoundData = currentSeasonData.roundData[currentRoundNum];
                }
                currentRoundScore = currentRoundData.score;
                break;
        }

        P1Score = 0;
        P2Score = 0;
        LeftGameTime = (int)currentGameTime;
        isInGame = true;

        Array.Clear(paddleEnlargerEndTime, 0, paddleEnlargerEndTime.Length);
        Array.Clear(freezeEffectEndTime, 0, freezeEffectEndTime.Length);
        Array.Clear(slowEffectEndTime, 0, slowEffectEndTime.Length);
    }
}
