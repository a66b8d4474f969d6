/*
 * Tests Single-mode results. Play loads a one-second Normal match, reports goals through
 * GameControl.GoalEvent and runs the clock out until the storyboard reaches Result; result screens
 * are built afterwards and read. Outcomes are checked against the Normal SingleGameRecord in user
 * data, which each test seeds before Play. Ad availability is set with
 * Advertisement.SetTestAnswer, and the continue dialog, bonus timers and gauges are read against
 * those records.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class SingleResultTests : GameTest
{
	static SingleGameRecord Record()
	{
		// The Normal record, matching the difficulty Play uses.
		return DataClass.Instance.userData.GetSingleGameRecord(DCDifficulty.Normal);
	}

	// A 1 s Single match with the goals PuckControl reports, played to the storyboard's Result.
	static PlayMakerFSM Play(int p1, int p2)
	{
		LoadSingleMatch(DCDifficulty.Normal, 1);
		GameControl gc = GameControl.Instance;
		for (int i = 0; i < p1 + p2; i++)
		{
			// The first p1 goals go to player 1 (index 0) and the rest to player 2, all with the
			// first puck.
			gc.GoalEvent(i < p1 ? 0 : 1, gc.puckList[0]);
		}
		// 1.1 s runs past the one-second match clock, so the storyboard has reached Result.
		UnityHost.RunSeconds(1.1f);
		Assert.Equal("Result", gc.fsm.ActiveStateName);
		Assert.Equal(p2, DataClass.Instance.gameData.P2Score);
		return gc.fsm;
	}

	static ResultSingle NewResultSingle()
	{
		ResultSingle r = null;
		UnityHost.Build(() =>
		{
			GameObject g = new GameObject("result");
			r = g.AddComponent<ResultSingle>();
			r.winBadgeObj = Kid(g);
			r.roundNumText = Txt(g);
			// Four message pages and three button pages, read through Shown to see which outcome
			// the screen picked.
			r.winLoseMsgTab = Tab(g, 4);
			r.winLoseBtnTab = Tab(g, 3);
			r.unityADButton = Kid(g).AddComponent<Button>();
			r.continueDescText = Txt(g);
		});
		return r;
	}

	static DialogueSingleContinue NewContinueDialogue()
	{
		DialogueSingleContinue d = null;
		UnityHost.Build(() =>
		{
			GameObject g = new GameObject("continue");
			d = g.AddComponent<DialogueSingleContinue>();
			d.roundNumText = Txt(g);
			d.scoreNumText = Txt(g);
			d.noAdMarkObj = Kid(g);
			d.unityADButton = Kid(g).AddComponent<Button>();
			d.continueDescText = Txt(g);
		});
		return d;
	}

	[Fact]
	public void SingleResults_TenthWinOpensNextSeasonAndResultScreensShowIt()
	{
		DataClass dc = DataClass.Instance;
		SingleGameRecord rec = Record();
		// Seeded at season 1, round 9, score 100. The 3-1 win is round 10: the total becomes 40,
		// the season 2, the round 0, and the last and best scores 100 + 40 = 140.
		rec.currentSeasonNum = 1;
		rec.lastRound = 9;
		rec.lastScore = rec.bestScore = 100;
		Play(3, 1);
		Assert.Equal(new[] { 40, 2, 0, 140, 140 }, new int[] { dc.userData.singleTotalScore, rec.currentSeasonNum, rec.lastRound, rec.lastScore, rec.bestScore });
		Assert.Equal(1, DCAchievementManager.Instance.GetAchieveEntityByName("round_10__normal").currentStep);
		Assert.True(dc.IsNewSeasonStart());

		ResultSingle result = NewResultSingle();
		WinBadgeScore badge = null;
		SingleBestScore best = null;
		SingleTotalScore total = null;
		RoundMapUI map = null;
		SingleSeasonUpUI up = null;
		UnityHost.Build(() =>
		{
			GameObject ui = new GameObject("ui");
			badge = Kid(ui).AddComponent<WinBadgeScore>();
			badge.winBadgeScoreText = Txt(ui);
			badge.starObj = new[] { Kid(ui), Kid(ui), Kid(ui) };
			best = Kid(ui).AddComponent<SingleBestScore>();
			best.totalScoreText = Txt(ui);
			best.bestTab = Tab(ui, 2);
			total = Kid(ui).AddComponent<SingleTotalScore>();
			total.totalScoreText = Txt(ui);
			total.showCumulativeScore = true;
			map = Kid(ui).AddComponent<RoundMapUI>();
			map.seasonNumText = Txt(ui);
			map.clearMarkObj = Kid(ui);
			map.starObj = new GameObject[10];
			for (int i = 0; i < 10; i++)
			{
				(map.starObj[i] = Kid(ui)).AddComponent<Animator>();
			}
			up = Kid(ui).AddComponent<SingleSeasonUpUI>();
			up.seasonNumText = Txt(ui);
			up.descText = Txt(ui);
		});
		// The round line pairs the new season with the round just won. The win pages are 0, and
		// the badge shows +20 with two of its three stars.
		Assert.Equal("2-10 Round", result.roundNumText.text);
		Assert.True(result.winBadgeObj.activeSelf);
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Shown(result.winLoseMsgTab), Shown(result.winLoseBtnTab), Shown(best.bestTab) });
		Assert.Equal(new[] { "+20", "140", "40", "Season <color=white>3</color>", "3", "Season 3 is open!" }, new[] { badge.winBadgeScoreText.text, best.totalScoreText.text, total.totalScoreText.text, map.seasonNumText.text, up.seasonNumText.text, up.descText.text });
		// Nine map stars light at once; the tenth and the clear mark appear after 0.6 s.
		Assert.Equal(9, System.Array.FindAll(map.starObj, s => s.activeSelf).Length);
		UnityHost.RunSeconds(0.6f);
		Assert.True(map.starObj[9].activeSelf && map.clearMarkObj.activeSelf);
		Assert.Equal(2, System.Array.FindAll(badge.starObj, s => s.activeSelf).Length);

		// SingleGameStart ends the new-season state. ResetCurrentSingleRecord zeroes the round and
		// last score but keeps the season and best score.
		dc.SingleGameStart();
		Assert.False(dc.IsNewSeasonStart());
		rec.lastRound = 4;
		dc.ResetCurrentSingleRecord();
		Assert.Equal(new[] { 2, 0, 0, 140 }, new int[] { rec.currentSeasonNum, rec.lastRound, rec.lastScore, rec.bestScore });
	}

	[Fact]
	public void SingleRules_ADrawLosesAndContinueFollowsAWinOutsideTheBonus()
	{
		DataClass dc = DataClass.Instance;
		SingleGameRecord rec = Record();
		// A 1-1 draw counts as a loss: the failed flag is set and the round and total stay 0.
		// Continuing needs at least one round cleared and no continue bonus running.
		Play(1, 1);
		Assert.True(rec.isLastRoundFailed);
		Assert.Equal(new[] { 0, 0 }, new int[] { rec.lastRound, dc.userData.singleTotalScore });
		Assert.False(dc.TestSingleModeContinue());
		rec.lastRound = 1;
		Assert.True(dc.TestSingleModeContinue());
		ContinueBonusTimer.Instance.StartTimer(5);
		Assert.False(dc.TestSingleModeContinue());
	}

	[Fact]
	public void ContinueAfterLoss_RewardedAdStartsAFiveMinuteBonusAndContinues()
	{
		SingleGameRecord rec = Record();
		// Seeded at round 2 with score 50, so the dialog offers round 3.
		rec.lastRound = 2;
		rec.lastScore = 50;
		PlayMakerFSM fsm = Play(0, 1);
		// Added so that the CONTINUE event has a state to move the storyboard into.
		fsm.AddState("Continue");
		fsm.AddTransition("Result", "CONTINUE", "Continue");
		DialogueSingleContinue dlg = NewContinueDialogue();
		Assert.Equal("Round 3", dlg.roundNumText.text);
		Assert.Equal("Score 50", dlg.scoreNumText.text);
		Assert.False(dlg.noAdMarkObj.activeSelf);
		// Continuing fires CONTINUE, clears the failed flag and starts the continue bonus, which
		// the gauge shows as 04:59 of a five-minute window.
		dlg.ButtonAct_Continue();
		Assert.Equal("Continue", fsm.ActiveStateName);
		Assert.False(rec.isLastRoundFailed);
		Assert.True(DataClass.Instance.userData.IsContinueBonusTime());

		ContinueBonusTimerGauge gauge = null;
		UnityHost.Build(() =>
		{
			gauge = new GameObject("gauge").AddComponent<ContinueBonusTimerGauge>();
			gauge.timerAnchor = Kid(gauge.gameObject);
			gauge.leftTimeText = Txt(gauge.gameObject);
		});
		Assert.True(gauge.timerAnchor.activeSelf);
		Assert.Equal("04:59", gauge.leftTimeText.text);
	}

	[Fact]
	public void ResultSingle_LossOffersAdRetryThenBonusAndNoAdTurnsButtonsOff()
	{
		SingleGameRecord rec = Record();
		rec.lastRound = 2;
		PlayMakerFSM fsm = Play(0, 1);
		fsm.AddState("Retry");
		fsm.AddTransition("Result", "RETRY", "Retry");
		// With no ad ready, the result shows loss message page 2 and button page 1 with the ad
		// button off, and the continue dialog shows its no-ad mark.
		Advertisement.SetTestAnswer(false, ShowResult.Finished);
		ResultSingle r = NewResultSingle();
		Assert.False(r.winBadgeObj.activeSelf);
		Assert.Equal(new[] { 2, 1 }, new[] { Shown(r.winLoseMsgTab), Shown(r.winLoseBtnTab) });
		Assert.False(r.unityADButton.interactable);
		DialogueSingleContinue dlg = NewContinueDialogue();
		Assert.True(dlg.noAdMarkObj.activeSelf);
		Assert.False(dlg.unityADButton.interactable);

		Advertisement.SetTestAnswer(true, ShowResult.Finished);
		r.gameObject.SetActive(false);
		// Re-enabling with an ad ready switches the message to page 1.
		r.gameObject.SetActive(true);
		Assert.Equal(new[] { 1, 1 }, new[] { Shown(r.winLoseMsgTab), Shown(r.winLoseBtnTab) });
		// Retrying fires RETRY, clears the failed flag and shows the continue-bonus toast. While
		// that bonus runs, the screen shows pages 3 and 2.
		r.ButtonAct_RetryRound();
		Assert.Equal("Retry", fsm.ActiveStateName);
		Assert.False(rec.isLastRoundFailed);
		UnityHost.RunSeconds(0.6f);
		Assert.Equal("Continue bonus started!", ToasterMessage.Instance.displayAnchor.GetChild(0).GetComponent<MsgSimpleText>().msgText.text);
		r.gameObject.SetActive(false);
		r.gameObject.SetActive(true);
		Assert.Equal(new[] { 3, 2 }, new[] { Shown(r.winLoseMsgTab), Shown(r.winLoseBtnTab) });
	}
}
