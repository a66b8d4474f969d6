/*
 * Holds a player's saved progress: a daily attendance streak, score and continue bonus windows,
 * obscured key flags, single-mode best scores and champion seasons. Dates are stored as OLE
 * Automation doubles (ToOADate), and zero means unset. The bonus checks compare DateTime.Now with
 * a window and clear it once outside. UpdateAttendance compares today with the last attendance day
 * and advances or resets the reward table, feeding two achievements through DCAchievementManager.
 * The Init methods pad lists to fixed sizes, and the getters call them before indexing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;


[System.Serializable]
public class UserData {

    public ObscuredInt attendanceCount;
    public ObscuredDouble lastAttendanceDate;
    public ObscuredBool[] attRewardGetTable;

    public double firstPlayTime;
    public EquipData equipData;
    public List<SeasonData> seasonData;
    public ObscuredInt singleTotalScore;
    public List<SingleGameRecord> singleGameRecord;
    public ObscuredDouble startScoreBonusTime;
    public ObscuredDouble endScoreBonusTime;
    public ObscuredDouble startContinueBonusTime;
    public ObscuredDouble endContinueBonusTime;
    public Dictionary<string, ObscuredInt> flag;

    

    public bool IsScoreBonusTime()
    {
        // Both bounds zero means no window was granted.
        if (startScoreBonusTime == 0 && endScoreBonusTime == 0) return false;

        DateTime now = DateTime.Now;
        DateTime start = DateTime.FromOADate(startScoreBonusTime);
        // Start gets two seconds of leeway, so with start 12:00:00 a check at 11:59:59 already
        // returns true.
        if (now >= start.AddSeconds(-2) && DateTime.Now < DateTime.FromOADate(endScoreBonusTime))
        {
            return true;
        }
        else
        {
            // Any time outside the window clears both bounds, so later calls return at the zero
            // check; a window more than two seconds in the future is cleared too.
            startScoreBonusTime = endScoreBonusTime = 0;
            return false;
        }
    }

    public bool IsContinueBonusTime()
    {
        if (startContinueBonusTime == 0 && endContinueBonusTime == 0) return false;

        DateTime now = DateTime.Now;
        DateTime start = DateTime.FromOADate(startContinueBonusTime);
        if (now >= start.AddSeconds(-2) && DateTime.Now < DateTime.FromOADate(endContinueBonusTime))
        {
            return true;
        }
        else
        {
            // Cleared the same way as the score bonus window.
            startContinueBonusTime = endContinueBonusTime = 0;
            return false;
        }
    }
    /// <summary>
    /// 출석 검사
    /// </summary>
    public void UpdateAttendance()
    {
        // Rebuilt with 30 slots when missing or short, although the streak below only ever marks
        // indexes 0 to 6.
        if (attRewardGetTable == null || attRewardGetTable.Length < 30)
        {
            attRewardGetTable = new ObscuredBool[30];

            for (int idx = 0; idx < attRewardGetTable.Length; idx++)
            {
                attRewardGetTable[idx] = false;
            }
        }

        if (firstPlayTime == 0) firstPlayTime = DateTime.Today.ToOADate();

        // First attendance ever: mark slot 0 and start the streak at 1.
        if (lastAttendanceDate == 0)
        {
            lastAttendanceDate = DateTime.Today.ToOADate();

            for (int idx = 0; idx < attRewardGetTable.Length; idx++)
            {
                attRewardGetTable[idx] = false;
            }

            attRewardGetTable[0] = true;

            attendanceCount = 1;
        }
        else
        {
            DateTime lastDateTime = DateTime.FromOADate(lastAttendanceDate);
            // Both dates fall at midnight, so Days counts whole calendar days.
            TimeSpan betweenDateSpan = DateTime.Today - lastDateTime;

            // A next-day visit marks the slot at the current count, then increments it. For
            // example, count 2 marks slot 2 and becomes 3, which increments unremitting_efforts.
            // Once the count reaches 7, a next-day visit goes to the branch below and restarts the
            // streak.
            if (betweenDateSpan.Days == 1 && attendanceCount < 7)
            {
                lastAttendanceDate = DateTime.Today.ToOADate();

                attRewardGetTable[attendanceCount] = true; //이전출석

                attendanceCount++;
                if (attendanceCount == 3 && !DCAchievementManager.Instance.GetAchieveEntityByName("unremitting_efforts").isComplete)
                {
                    DCAchievementManager.Instance.GetAchieveEntityByName("unremitting_efforts").Increase(1);
                }
                if (attendanceCount == 7 && !DCAchievementManager.Instance.GetAchieveEntityByName("great_effort").isComplete)
                {
                    DCAchievementManager.Instance.GetAchieveEntityByName("great_effort").Increase(1);
                }
            }
            else if (betweenDateSpan.Days != 0)
            {
                // Any gap other than zero days, including a negative one from a clock set back,
                // restarts the streak. A same-day visit changes nothing.
                lastAttendanceDate = DateTime.Today.ToOADate();

                for (int idx = 0; idx < attRewardGetTable.Length; idx++)
                {
                    attRewardGetTable[idx] = false;
                }

                attRewardGetTable[0] = true;

                attendanceCount = 1;
            }
        }
    }

    /// <summary>
    /// 플래그 번호 리턴(설정되지 않은 경우 -1)
    /// </summary>
    /// <param name="id">Identifier.</param>
    public int GetFlag(string id)
    {
        if (flag == null) flag = new Dictionary<string, ObscuredInt>();
        // Keys are stored in the form produced by EncryptDecrypt, so the lookup transforms id the
        // same way. A missing key yields -1.
        if (flag.ContainsKey(ObscuredString.EncryptDecrypt(id)))
        {
            return flag[ObscuredString.EncryptDecrypt(id)];
        }
        else
        {
            return -1;
        }
    }

    public void SetFlag(string id, int num = 1)
    {
        if (flag == null) flag = new Dictionary<string, ObscuredInt>();
        // Overwrites any existing value; num defaults to 1.
        flag[ObscuredString.EncryptDecrypt(id)] = num;
    }


    public void InitSingleMode()
    {
        if (singleGameRecord == null)
        {
            singleGameRecord = new List<SingleGameRecord>();
        }

        // Pads to four records and keeps any existing ones.
        for (int idx = singleGameRecord.Count; idx < 4; idx++)
        {
            singleGameRecord.Add(new SingleGameRecord());
        }
    }

    public void InitChampionMode()
    {
        if (seasonData == null)
        {
            seasonData = new List<SeasonData>();
        }

        for (int idx = seasonData.Count; idx < 5; idx++)
        {
            seasonData.Add(new SeasonData(idx));
        }

        // Season 0 is always unlocked.
        seasonData[0].isUnlock = true;

        // Scans from the last season down. The highest unlocked season below index 4 whose final
        // round is unlocked opens the next season, so one call opens at most one season.
        for (int idx = 4; idx >= 0; idx--)
        {
            if (seasonData[idx].isUnlock && idx < 4 && seasonData[idx].roundData[seasonData[idx].roundData.Count - 1].isUnlock)
            {
                seasonData[idx + 1].isUnlock = true;
                break;
            }
        }
    }

    public int GetChampionTotalScore()
    {
        // Makes sure five seasons exist before summing.
        InitChampionMode();

        ObscuredInt totalScore = 0;
        for (int idx = 0; idx < seasonData.Count; idx++)
        {
            totalScore += seasonData[idx].GetSeasonTotalScore();
        }

        return totalScore;
    }

    public int GetSingleTotalScore()
    {
        InitSingleMode();

        ObscuredInt totalScore = 0;
        for (int idx = 0; idx < singleGameRecord.Count; idx++)
        {
            totalScore += singleGameRecord[idx].bestScore;
        }

        return totalScore;
    }

    public SingleGameRecord GetSingleGameRecord(int diff)
    {
        InitSingleMode();
        // diff must be below the list count, at least 0 to 3 after padding.
        return singleGameRecord[diff];
    }
}
