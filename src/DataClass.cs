/*
 * Holds the app, user and game data for the running game and applies round results to them. A mode
 * is selected first, GameEnd then folds the final scores into the single total or the current
 * champion round, and the single or champion progression methods update records, achievements and
 * unlocks. The first DataClass to awake while StartFlag.isStart is set becomes Instance, and later
 * ones destroy their object. User data is loaded from the "userData" file on enable and written
 * back under the same key by SaveUserData. Champion progress runs through seasons 0 to 4 with
 * rounds 0 to 99 each, while single mode advances a season after ten won rounds.
 */
using System;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;

[Serializable]
public class DataClass : MonoBehaviour
{
    public static DataClass Instance;

    public Font unicodeFont;

    public AppData appData;
    public UserData userData;
    public GameData gameData;

    void Awake()
    {
        // The object is kept only when StartFlag.isStart is set and no instance exists yet;
        // otherwise the whole game object is destroyed, leaving one owner of the shared data.
        if (!StartFlag.isStart || Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

    }

    public void InitData()
    {
        ItemOriginalData.MakeList();
        userData.InitChampionMode();
    }

    public void SaveUserData()
    {
        // Uses the same "userData" key that OnEnable reads from.
        DCFileManager.writeCacheFile("userData");
    }

    public void SelectSingleMode()
    {
        gameData.currentGameMode = DCGameMode.Single;
    }

    public void SelectVsMode()
    {
        gameData.currentGameMode = DCGameMode.Vs;
    }

    public void SelectChampionMode()
    {
        gameData.currentGameMode = DCGameMode.Champion;
    }

    public void GameEnd()
    {
        switch (gameData.currentGameMode)
        {
            case DCGameMode.Single:

                // Adds the win margin clamped to 0..1000, times 10, times the season number plus
                // one. For example, P1 5 and P2 2 in season 1 add 3*10*2 = 60, and a loss adds
                // nothing.
                this.userData.singleTotalScore += Mathf.Clamp((gameData.P1Score - gameData.P2Score), 0, 1000) * 10 * ((gameData.currentSeasonNum) + 1);

                break;

            case DCGameMode.Vs:

                break;

            case DCGameMode.Champion:

                // Keeps the largest goal difference reached in this round.
                if ((gameData.P1Score - (int)gameData.p2Score) > (int)gameData.currentRoundData.goalDiff)
                {
                    gameData.currentRoundData.goalDiff = (gameData.P1Score - (int)gameData.p2Score);
                }

                // The round score is the margin times 10, and times another 10 while
                // scoreBonusFlag is set, so a margin of 3 gives 30, or 300 with the bonus. It
                // replaces currentRoundData.score only when it exceeds currentRoundScore.
                if ((gameData.P1Score - (int)gameData.p2Score) * (gameData.scoreBonusFlag ? 10 : 1) * 10 > (int)gameData.currentRoundScore)
                {
                    gameData.currentRoundData.score = (gameData.P1Score - (int)gameData.p2Score) * (gameData.scoreBonusFlag ? 10 : 1) * 10;
                }

                break;
        }

        // Cleared for every mode, including Vs, which changes no score.
        gameData.isInGame = false;
    }


    public void InitGameData()
    {
        gameData.InitGameData();
    }

    void OnEnable()
    {
        userData = DCFileManager.readFileBody("userData") as UserData;
    }

    public bool IsNextRoundAvailable()
    {
        if (gameData.currentGameMode == DCGameMode.Champion)
        {
            // Season 4 round 99 is the last stage, so nothing follows it.
            if (gameData.currentSeasonData.seasonNum >= 4 && 
                gameData.currentRoundNum >= 99)
            {
                return false;
            }

            // Within a season, the next round's unlock flag decides; at round 99, the next
            // season's flag does. The else branch is reached for every round number of 99 or more.
            if (gameData.currentRoundNum < 99)
            {
                return userData.seasonData[gameData.currentSeasonData.seasonNum].roundData[gameData.currentRoundNum + 1].isUnlock;
            }
            else if (gameData.currentRoundNum >= 99)
            {
                return userData.seasonData[gameData.currentSeasonData.seasonNum + 1].isUnlock;
            }

        }
        return false;
    }

    public void TryNextRoundUnlock()
    {
        if (gameData.currentGameMode == DCGameMode.Champion)
        {
            // Only a strict win unlocks anything, so a tie counts as no win.
            if (gameData.P1Score > gameData.P2Score)
            {
                // Finishing round 99 completes a season and increments the matching
                // champion_N_season achievement once for seasons 0 to 4, unless it is already
                // complete.
                if (gameData.currentRoundNum >= 99)
                {
                    if (gameData.currentSeasonData.seasonNum == 0 && 
                        !DCAchievementManager.Instance.GetAchieveEntityByName("champion_1_season").isComplete)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("champion_1_season").Increase(1);
                    }
                    else if (gameData.currentSeasonData.seasonNum == 1 && 
                        !DCAchievementManager.Instance.GetAchieveEntityByName("champion_2_season").isComplete)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("champion_2_season").Increase(1);
                    }
                    else if (gameData.currentSeasonData.seasonNum == 2 && 
                        !DCAchievementManager.Instance.GetAchieveEntityByName("champion_3_season").isComplete)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("champion_3_season").Increase(1);
                    }
                    else if (gameData.currentSeasonData.seasonNum == 3 && 
                        !DCAchievementManager.Instance.GetAchieveEntityByName("champion_4_season").isComplete)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("champion_4_season").Increase(1);
                    }
                    else if (gameData.currentSeasonData.seasonNum == 4 && 
                        !DCAchievementManager.Instance.GetAchieveEntityByName("champion_5_season").isComplete)
                    {
                        DCAchievementManager.Instance.GetAchieveEntityByName("champion_5_season").Increase(1);
                    }
                }

                // The achievement above is still granted for the last season; only the unlocking
                // stops here.
                if (gameData.currentSeasonData.seasonNum >= 4 && 
                gameData.currentRoundNum >= 99)
                {
                    return;
                }

                if (gameData.currentRoundNum < 99)
                {
                    // Unlocks through gameData.currentSeasonData, while the season rollover below
                    // writes to userData.seasonData.
                    gameData.currentSeasonData.roundData[gameData.currentRoundNum + 1].isUnlock = true;
                }
                else if (gameData.currentRoundNum >= 99)
                {
                    userData.seasonData[gameData.currentSeasonData.seasonNum + 1].isUnlock = true;
                }
            }
        }

    }

    public void GotoNextRound()
    {
        if (gameData.currentGameMode == DCGameMode.Champion)
        {
            if (gameData.currentSeasonData.seasonNum >= 4 &&
                gameData.currentRoundNum >= 99)
            {
                return;
            }

            if (gameData.currentRoundNum < 99)
            {
                // The next round is read before the counter is incremented, so index +1 is the
                // round the counter moves to.
                gameData.currentRoundData = userData.seasonData[gameData.currentSeasonData.seasonNum].roundData[gameData.currentRoundNum + 1];
                gameData.currentRoundNum++;

                // Raised after both the round number and the round data are updated, so listeners
                // see the new round.
                gameData.OnRoundChange.doAction();
            }
            else if (gameData.currentRoundNum >= 99)
            {
                // Rolling over moves to round 0 of the next season, taken from
                // userData.seasonData.
                gameData.currentSeasonData = userData.seasonData[gameData.currentSeasonData.seasonNum + 1];
                gameData.currentRoundNum = 0;
                gameData.currentRoundData = gameData.currentSeasonData.roundData[0];

                gameData.OnRoundChange.doAction();
            }    

        }


    }

    public void SingleRoundDataUpdate()
    {
        // Reads the record and game data through Instance rather than through this object's own
        // fields.
        SingleGameRecord singleGameRecord = Instance.gameData.currentSingleGameRecord;
        GameData gameData = Instance.gameData;

        if (gameData.P1Score > gameData.P2Score)
        {
            singleGameRecord.lastRound++;
            // Scaled by gameData.currentSeasonNum, not by the record's own season number; a margin
            // of 2 in season 0 adds 2*10*1 = 20.
            singleGameRecord.lastScore += (gameData.P1Score - gameData.P2Score) * 10 * (gameData.currentSeasonNum + 1);

            // Ten won rounds advance the record's season, restart its round count and clear
            // seasonStartedFlag, which makes IsNewSeasonStart report true until SingleGameStart
            // runs.
            if (singleGameRecord.lastRound >= 10)
            {
                singleGameRecord.currentSeasonNum++;
                singleGameRecord.seasonStartedFlag = false;
                singleGameRecord.lastRound = 0;
            }


            // currentRoundNum 9 is the tenth round counted from zero; the achievement for the
            // current difficulty is incremented only if it is not yet complete.
            if (gameData.currentRoundNum >= 9 && gameData.currentDifficulty == DCDifficulty.Easy)
            {
                if (!DCAchievementManager.Instance.GetAchieveEntityByName("round_10__easy").isComplete)
                {
                    DCAchievementManager.Instance.GetAchieveEntityByName("round_10__easy").Increase(1);
                }
            }
            else if (gameData.currentRoundNum >= 9 && gameData.currentDifficulty == DCDifficulty.Normal)
            {
                if (!DCAchievementManager.Instance.GetAchieveEntityByName("round_10__normal").isComplete)
                {
                    DCAchievementManager.Instance.GetAchieveEntityByName("round_10__normal").Increase(1);
                }
            }
            else if (gameData.currentRoundNum >= 9 && gameData.currentDifficulty == DCDifficulty.Hard)
            {
                if (!DCAchievementManager.Instance.GetAchieveEntityByName("round_10__hard").isComplete)
                {
                    DCAchievementManager.Instance.GetAchieveEntityByName("round_10__hard").Increase(1);
                }
            }
            else if (gameData.currentRoundNum >= 9 && gameData.currentDifficulty == DCDifficulty.Hell)
            {
                if (!DCAchievementManager.Instance.GetAchieveEntityByName("round_10__insane").isComplete)
                {
                    DCAchievementManager.Instance.GetAchieveEntityByName("round_10__insane").Increase(1);
                }
            }

            // Best round and best score only ever increase.
            if (singleGameRecord.lastRound > singleGameRecord.bestRound)
            {
                singleGameRecord.bestRound = singleGameRecord.lastRound;
            }

            if (singleGameRecord.lastScore > singleGameRecord.bestScore)
            {
                singleGameRecord.bestScore = singleGameRecord.lastScore;
            }

            singleGameRecord.isLastRoundFailed = false;
        }
        else
        {
            // A loss or tie marks the run as failed without touching its round or score, which
            // TestSingleModeContinue relies on.
            singleGameRecord.isLastRoundFailed = true;
        }

    }

    public bool TestSingleModeContinue()
    {
        SingleGameRecord singleGameRecord = Instance.gameData.currentSingleGameRecord;

        // A continue is offered only after a failed round in a run with at least one win, and
        // never while userData reports continue bonus time.
        if (singleGameRecord.lastRound > 0 && singleGameRecord.isLastRoundFailed)
        {
            if (userData.IsContinueBonusTime())
            {
                return false;
            }

            return true;
        }

        return false;

    }

    public void ResetCurrentSingleRecord()
    {
        // Clears only the current run; best values, the season number and seasonStartedFlag are
        // kept.
        SingleGameRecord singleGameRecord = Instance.gameData.currentSingleGameRecord;

        singleGameRecord.lastRound = 0;
        singleGameRecord.lastScore = 0;

        singleGameRecord.isLastRoundFailed = false;
    }

    public bool IsScoreBonusTime()
    {
        return userData.IsScoreBonusTime();
    }

    public void SingleGameStart()
    {
        gameData.currentSingleGameRecord.seasonStartedFlag = true;
    }

    public bool IsNewSeasonStart()
    {
        SingleGameRecord singleGameRecord = gameData.currentSingleGameRecord;

        // True right after a season rollover in SingleRoundDataUpdate, and false again once
        // SingleGameStart sets seasonStartedFlag or a round is won.
        if (singleGameRecord.lastRound == 0 
            && singleGameRecord.currentSeasonNum > 0
            && !singleGameRecord.seasonStartedFlag)
        {
            return true;
        }

        return false;
    }
}
