/*
 * Result-screen ranking panel that submits the player's score to a Google Play leaderboard and
 * lists five nearby ranks. UploadScore chooses by connection state: connected goes on to
 * UploadScoreSocial, connecting shows socialTab page 1, and anything else shows page 3.
 * UploadScoreSocial shows page 2 and submits to leaderboard index 0 to 3 by single-play
 * difficulty, or index 4 for other modes. RecieveLeaderboard fills the rows when the reply
 * arrives. ButtonActToLogin logs in and, on success, calls UploadScore again.
 */
using UnityEngine;

public class RecordUIControl : DCAnimateClose
{
	public DCTab nameTab;
	public RecordEntity[] rankEntity;
	public DCTab socialTab;

	public void OnEnable()
	{
		// The tab depends only on the mode; difficulty is not checked.
		if (DataClass.Instance.gameData.currentGameMode == DCGameMode.Single)
		{
			nameTab.TabSelect(0); // single, any difficult shows All Time Rank
		}
		else
		{
			nameTab.TabSelect(1); // VS, Champion
		}
	}

	public void UploadScore()
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			UploadScoreSocial();
		}
		else if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTING)
		{
			socialTab.TabSelect(1);
		}      
		else
		{
			socialTab.TabSelect(3);
		}
	}

    void UploadScoreSocial()
    {
        // 전체 랭킹의 스코어를 요청하고 받아오면 → 자기 그 주변 사람 순으로 출력해서 표시해준다.
        // 그 전에, 해당 기기에서 자기의 스코어는 리더보드에 등록 요청해준다.
        socialTab.TabSelect(2);
        var gd = DataClass.Instance.gameData;
        var ud = DataClass.Instance.userData;
        GPSubmitScoreListHandler handlerScore;

        // The index chooses the leaderboard. Single play submits the last game's score, and other
        // modes submit the champion total.
        if (gd.currentGameMode == DCGameMode.Single)
        {
            // gpg score = integer value which has to be match with id which saved in GooglePlayConnect
            switch (gd.currentDifficulty)
            {
                case DCDifficulty.Easy:
                    handlerScore = GPSubmitScoreListHandler.NewGPSubmitScoreHandler(0, RecieveLeaderboard);
                    handlerScore.SubmitScore(gd.currentSingleGameRecord.lastScore);
                    break;
                case DCDifficulty.Normal:
                    handlerScore = GPSubmitScoreListHandler.NewGPSubmitScoreHandler(1, RecieveLeaderboard);
                    handlerScore.SubmitScore(gd.currentSingleGameRecord.lastScore);
                    break;
                case DCDifficulty.Hard:
                    handlerScore = GPSubmitScoreListHandler.NewGPSubmitScoreHandler(2, RecieveLeaderboard);
                    handlerScore.SubmitScore(gd.currentSingleGameRecord.lastScore);
                    break;
                case DCDifficulty.Hell:
                    handlerScore = GPSubmitScoreListHandler.NewGPSubmitScoreHandler(3, RecieveLeaderboard);
                    handlerScore.SubmitScore(gd.currentSingleGameRecord.lastScore);
                    break;
            }
        }
        else
        {
            // Every mode other than Single, VS included, submits here.
            handlerScore = GPSubmitScoreListHandler.NewGPSubmitScoreHandler(4, RecieveLeaderboard);
            handlerScore.SubmitScore(ud.GetChampionTotalScore());
        }
    }

    /// <summary>
    /// A null leaderboard shows page 4. Otherwise page 0 shows with five rows.
    /// </summary>
    void RecieveLeaderboard(int type, GPLeaderBoard leaderboard)
    {
        if (leaderboard == null)
        {
            socialTab.TabSelect(4);
            return;
        }

		socialTab.TabSelect (0);    

        // select start rank
        int rankOffset = 1;

        GPScore playerScore = leaderboard.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
        if (playerScore == null)
        {
            rankOffset = 1;
        }
        else
        {
            // Starts two ranks above the player so the player sits mid-list. Rank 10 gives offset
            // 8 and rows 8 to 12, while rank 1 or 2 gives offset 1.
            rankOffset = Mathf.Clamp(playerScore.rank - 2, 1, playerScore.rank);
            // Steps past missing entries and stops once the offset is more than two past the
            // player's rank.
            while (leaderboard.GetScore(rankOffset, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL) == null)
            {
                rankOffset += 1;
                if (rankOffset > playerScore.rank + 2)
                {
                    break;
                }
            }
        }

        for (int i = 0; i < 5; i++)
        {
            GPScore score = leaderboard.GetScore(i + rankOffset, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
            if (score == null)
            {
                // A missing entry gets rank -1, no name and no highlight.
                rankEntity[i].Init(-1, null, 0, false);
            }
            else
            {
                GooglePlayerTemplate player = GooglePlayManager.instance.GetPlayerById(score.playerId);
                // Unknown players show "-", and the last argument marks the player's own row.
                rankEntity[i].Init(i + rankOffset, player == null ? "-" : player.name, (long)score.score, playerScore != null && playerScore.playerId == score.playerId);
            }
        }
    }

    public void ButtonActToLogin()
    {
		socialTab.TabSelect(3);
        // Page 3 stays up until the login callback runs.
        GPLoginHandler loginHandler = GPLoginHandler.NewGPLoginHandler(LoginReceiveInLoading);
        loginHandler.Login();
    }

    /// <summary>
    /// Tab 3 is selected only when the login failed; after a login UploadScore picks the tab.
    /// </summary>
    void LoginReceiveInLoading(bool isLogin)
    {
        if (isLogin)
        {
            UploadScore();
        }
        else
        {
			socialTab.TabSelect(3);
        }
    }

    /// <summary>
    /// Opens the native leaderboard for the current single-play difficulty or for Champion. Other
    /// modes open nothing.
    /// </summary>
    public void ButtonToLeaderboard()
    {
        var gd = DataClass.Instance.gameData;
        if (gd.currentGameMode == DCGameMode.Single)
        {
            switch (gd.currentDifficulty)
            {
                case DCDifficulty.Easy:
                    SocialManager.Instance.ShowLeaderboard(DCConst.GetLeaderID(0));
                    break;
                case DCDifficulty.Normal:
                    SocialManager.Instance.ShowLeaderboard(DCConst.GetLeaderID(1));
                    break;
                case DCDifficulty.Hard:
                    SocialManager.Instance.ShowLeaderboard(DCConst.GetLeaderID(2));
                    break;
                case DCDifficulty.Hell:
                    SocialManager.Instance.ShowLeaderboard(DCConst.GetLeaderID(3));
                    break;
            }
        }
        else if (gd.currentGameMode == DCGameMode.Champion)
        {
            SocialManager.Instance.ShowLeaderboard(DCConst.GetLeaderID(4));
        }
    }
}
