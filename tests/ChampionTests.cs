using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ChampionTests : GameTest
{
	/// <summary>
	/// Builds one page of 20 round slots. Each slot gets a two-state tab, one round-number text, a
	/// score text and three star objects. Two of these pages (main and second) are what let round
	/// index 25 appear as slot 5 on a page whose first slot reads 21.
	/// </summary>
	static RoundSlot[] Slots(GameObject page, GameObject activator)
	{
		RoundSlot[] slots = new RoundSlot[20];
		for (int i = 0; i < 20; i++)
		{
			RoundSlot s = slots[i] = Kid(page).AddComponent<RoundSlot>();
			s.activator = activator;
			s.stateTab = Tab(s.gameObject, 2);
			s.roundNumText = new[] { Txt(s.gameObject) };
			s.scoreText = Txt(s.gameObject);
			s.starObj = new[] { Kid(s.gameObject), Kid(s.gameObject), Kid(s.gameObject) };
		}
		return slots;
	}

	/// <summary>
	/// Gives the index of the dot that carries the highlight sprite, which is the page the
	/// navigator marks, or -1 if no dot has it.
	/// </summary>
	static int Dot(RoundSelectUI rs)
	{
		return System.Array.FindIndex(rs.dotNavigator.dotImage, d => d.sprite == rs.dotNavigator.highlightSprite);
	}

	/// <summary>
	/// A 3-1 win, played to the storyboard's Result.
	/// </summary>
	static void WinThreeOne()
	{
		GameControl gc = GameControl.Instance;
		// Three goals for side 0 and one for side 1 make the 3-1 score. The following 1.1 seconds
		// run past the one-second game time that the first test sets, so the storyboard reaches
		// Result.
		for (int i = 0; i < 4; i++)
		{
			gc.GoalEvent(i < 3 ? 0 : 1, gc.puckList[0]);
		}
		UnityHost.RunSeconds(1.1f);
		Assert.Equal("Result", gc.fsm.ActiveStateName);
	}

	[Fact]
	public void ChampionMode_SelectSeasonAndRoundThenAWinScoresAndOpensNext()
	{
		DataClass dc = DataClass.Instance;
		GameData gd = dc.gameData;
		// Season 1 is opened with round 0 scored 300 at a margin of 2. Round indices 0 to 25 are
		// opened, so the last open round is index 25, which is round 26 on page 1 (rounds 21 to
		// 40).
		SeasonData season = dc.userData.seasonData[1];
		season.isUnlock = true;
		season.roundData[0].score = 300;
		season.roundData[0].goalDiff = 2;
		for (int i = 0; i <= 25; i++)
		{
			season.roundData[i].isUnlock = true;
		}
		SeasonSlot[] seasons = new SeasonSlot[3];
		RoundSelectUI rs = null;
		PlayMakerFSM lobby = null;
		// The lobby FSM moves Seasons → Rounds → Picked on SELECT. The round UI is built inactive
		// and only shown after a season is chosen.
		UnityHost.Build(() =>
		{
			lobby = new GameObject("lobby").AddComponent<PlayMakerFSM>();
			lobby.AddState("Seasons");
			lobby.AddState("Rounds");
			lobby.AddState("Picked");
			lobby.AddTransition("Seasons", "SELECT", "Rounds");
			lobby.AddTransition("Rounds", "SELECT", "Picked");
			lobby.gameObject.AddComponent<GameControl>();
			GameObject select = Kid(lobby.gameObject);
			select.AddComponent<SeasonSelectUI>();
			for (int i = 0; i < 3; i++)
			{
				SeasonSlot s = seasons[i] = Kid(select).AddComponent<SeasonSlot>();
				s.activator = select;
				s.seasonNum = i;
				s.stateTab = Tab(s.gameObject, 2);
				s.seasonNumText = Txt(s.gameObject);
				s.scoreText = Txt(s.gameObject);
			}
			GameObject r = Kid(lobby.gameObject);
			rs = r.AddComponent<RoundSelectUI>();
			r.SetActive(false);
			rs.seasonNumText = Txt(r);
			rs.scoreText = Txt(r);
			rs.mainPageAnchor = Kid(r).transform;
			rs.secondPageAnchor = Kid(r).transform;
			rs.roundSlot = Slots(rs.mainPageAnchor.gameObject, r);
			rs.round2Slot = Slots(rs.secondPageAnchor.gameObject, r);
			rs.dotNavigator = Kid(r).AddComponent<DotNavigator>();
			rs.dotNavigator.highlightSprite = new Sprite();
			rs.dotNavigator.dotImage = new Image[5];
			for (int i = 0; i < 5; i++)
			{
				rs.dotNavigator.dotImage[i] = Kid(r).AddComponent<Image>();
			}
			rs.dragControl = Kid(r).AddComponent<DCUIDrag>();
			rs.dragControl.camUI = rs.dragControl.gameObject.AddComponent<Camera>();
			(rs.nextPageAnchor = Kid(r).transform).localPosition = new Vector3(100, 0, 0);
			(rs.prevPageAnchor = Kid(r).transform).localPosition = new Vector3(-100, 0, 0);
			// The page anchors sit 100 units either side and the page moves at 1000 units per
			// second, so a turn takes about 0.1 s and the later 0.5 s run finishes it.
			rs.pageMoveSpeed = 1000;
		});
		UnityHost.Step();
		// Open season 1 shows tab state 1 and locked season 2 shows state 0.
		Assert.Equal(new[] { 1, 0 }, new[] { Shown(seasons[1].stateTab), Shown(seasons[2].stateTab) });
		Assert.Equal("300", seasons[1].scoreText.text);
		// Tapping the locked season sends nothing, so the lobby stays in Seasons; the open season
		// moves it on.
		seasons[2].ButtonAct_Self();
		Assert.Equal("Seasons", lobby.ActiveStateName);
		seasons[1].ButtonAct_Self();
		Assert.Equal("Rounds", lobby.ActiveStateName);

		// The page of the last open round; a drag to the right shows the page before.
		rs.gameObject.SetActive(true);
		Assert.Equal("21", rs.roundSlot[0].roundNumText[0].text);
		// Slot 5 (index 25) is open and slot 6 (index 26) is locked, and the dot marks page 1.
		Assert.Equal(new[] { 1, 0 }, new[] { Shown(rs.roundSlot[5].stateTab), Shown(rs.roundSlot[6].stateTab) });
		Assert.Equal(1, Dot(rs));
		DCUIDrag d = rs.dragControl;
		// A rightward drag of 2 units turns back to page 0. The leftward drag that starts during
		// the turn must leave the result on page 0.
		d.OnTouchBegin.doAction(Vector2.zero);
		d.OnTouchMove.doAction(new Vector2(2, 0));
		d.OnTouchEnd.doAction(new Vector2(2, 0));
		// A drag while the page still turns is ignored.
		d.OnTouchBegin.doAction(Vector2.zero);
		d.OnTouchMove.doAction(new Vector2(-2, 0));
		UnityHost.RunSeconds(0.5f);
		Assert.Equal(0, Dot(rs));
		// Page 0 now shows round 1 with its stored 300 and two stars lit.
		Assert.Equal(new[] { "1", "300" }, new[] { rs.roundSlot[0].roundNumText[0].text, rs.roundSlot[0].scoreText.text });
		Assert.Equal(2, System.Array.FindAll(rs.roundSlot[0].starObj, s => s.activeSelf).Length);
		// Slot 5 on page 0 is round index 5, the round whose score and unlock are checked after
		// the match.
		rs.roundSlot[5].ButtonAct_Self();
		Assert.Equal("Picked", lobby.ActiveStateName);

		// Builds the standard game scene, then swaps in a small storyboard. The original FSM is
		// disabled and renamed so that Find("storyboard") returns the new one. Ready selects
		// champion mode and initialises the game. Result runs GameEnd, TryNextRoundUnlock and
		// SaveUserData in that order. Play moves to Result on GameControl.TimeOverEvent.
		UnityHost.RegisterScene(2, "Champion", () =>
		{
			GameScene.Build();
			PlayMakerFSM single = Find<PlayMakerFSM>("storyboard");
			single.enabled = false;
			single.gameObject.name = "single";
			PlayMakerFSM fsm = single.GetComponent<GameControl>().fsm = new GameObject("storyboard").AddComponent<PlayMakerFSM>();
			fsm.AddState("Ready", GameScene.Send("DataClass", "SelectChampionMode"), GameScene.Send("DataClass", "InitGameData"));
			fsm.AddState("Play");
			fsm.AddState("Result", GameScene.Send("DataClass", "GameEnd"), GameScene.Send("DataClass", "TryNextRoundUnlock"), GameScene.Send("DataClass", "SaveUserData"));
			fsm.AddTransition("Ready", "FINISHED", "Play");
			fsm.AddTransition("Play", GameControl.TimeOverEvent, "Result");
			// Keeper HP runs linearly from 0.5 at 0 to 100.5 at 100, which gives 5.5 at round
			// index 5; the barrier text shows this as 6.
			Find<FieldItemGenerator>("FieldItemGenerator").defaultKeeperHp = AnimationCurve.Linear(0, 0.5f, 100, 100.5f);
			FieldItemBehaviour barrier = Find<FieldItemBehaviour>("barrier1");
			barrier.hpText = barrier.gameObject.AddComponent<TextMesh>();
			ScoreBonusDlg offer = new GameObject("scoreBonus").AddComponent<ScoreBonusDlg>();
			offer.adButton = Kid(offer.gameObject).AddComponent<Button>();
			offer.desc = Txt(offer.gameObject);
		});
		// A one-second game lets WinThreeOne end the round by time. The bonus flag is set
		// beforehand so the test can see that loading the level clears it.
		gd.currentGameTime = 1;
		gd.scoreBonusFlag = true;
		Application.LoadLevel("Champion");
		UnityHost.Step(2);
		Assert.Equal(dc.appData.championLevelCurve[1].GetSpeed(5), Find<PaddleControl>("paddle2").aiSpeed);
		Assert.Equal("6", Find<TextMesh>("barrier1").text);
		Assert.False(gd.scoreBonusFlag);
		// Watching the ad restores the bonus, so the 3-1 win below stores 200, where the same win
		// without the bonus later stores 20.
		Find<ScoreBonusDlg>("scoreBonus").ButtonAct_AD();
		WinThreeOne();
		Assert.Equal(new[] { 200, 2 }, new int[] { season.roundData[5].score, season.roundData[5].goalDiff });
		Assert.True(season.roundData[6].isUnlock);

		ResultChampion result = null;
		ChampionRoundScore roundScore = null;
		ChampionTotalScore total = null;
		ChampionRoundBestScoreUI bestScore = null;
		WinBadgeScore badge = null;
		// The result widgets read the finished round: "6 Round", best 200, and a total of 500
		// (season 1's 300 plus this 200).
		UnityHost.Build(() =>
		{
			GameObject ui = new GameObject("ui");
			result = Kid(ui).AddComponent<ResultChampion>();
			result.roundNumText = Txt(ui);
			result.winBadgeObj = Kid(ui);
			result.nextButton = Kid(ui);
			result.scoreBonusObj = Kid(ui);
			result.newRecordTab = new[] { Tab(ui, 2) };
			roundScore = Kid(ui).AddComponent<ChampionRoundScore>();
			roundScore.roundScoreText = Txt(ui);
			total = Kid(ui).AddComponent<ChampionTotalScore>();
			total.totalScoreText = Txt(ui);
			bestScore = Kid(ui).AddComponent<ChampionRoundBestScoreUI>();
			bestScore.bestScoreText = Txt(ui);
			badge = Kid(ui).AddComponent<WinBadgeScore>();
			badge.winBadgeScoreText = Txt(ui);
		});
		Assert.Equal("6 Round", result.roundNumText.text);
		Assert.True(result.winBadgeObj.activeSelf && result.nextButton.activeSelf && result.scoreBonusObj.activeSelf);
		Assert.Equal(1, Shown(result.newRecordTab[0]));
		Assert.Equal(new[] { "200", "500", "200", "+200" }, new[] { roundScore.roundScoreText.text, total.totalScoreText.text, bestScore.bestScoreText.text, badge.winBadgeScoreText.text });

		// The next round's offer finds no ad ready: that round scores without the bonus.
		dc.GotoNextRound();
		Assert.Same(season.roundData[6], gd.currentRoundData);
		Advertisement.SetTestAnswer(false, ShowResult.Finished);
		Application.LoadLevel("Champion");
		UnityHost.Step(2);
		WinThreeOne();
		Assert.Equal(20, (int)season.roundData[6].score);
	}

	[Fact]
	public void ChampionRules_LastRoundCountsTheSeasonAndOpensTheNextTillTheEnd()
	{
		DataClass dc = DataClass.Instance;
		GameData gd = dc.gameData;
		UserData ud = dc.userData;
		// The current round is index 98 in season 0, with no round data set before InitGameData. A
		// 0-1 loss opens nothing and a 2-1 win opens round 99.
		dc.SelectChampionMode();
		gd.currentSeasonData = ud.seasonData[0];
		gd.currentRoundNum = 98;
		gd.currentRoundData = null;
		dc.InitGameData();
		gd.P2Score = 1;
		dc.TryNextRoundUnlock();
		Assert.False(dc.IsNextRoundAvailable());
		gd.P1Score = 2;
		dc.TryNextRoundUnlock();
		Assert.True(dc.IsNextRoundAvailable());
		dc.GotoNextRound();
		Assert.Equal(99, gd.currentRoundNum);
		// Round 99 is not won yet, so nothing follows it.
		Assert.False(dc.IsNextRoundAvailable());

		// Winning the last round (index 99) counts the season for its achievement, unlocks season
		// 1 and makes its round 0 the next round.
		dc.InitGameData();
		gd.P1Score = 1;
		dc.TryNextRoundUnlock();
		Assert.Equal(1, DCAchievementManager.Instance.GetAchieveEntityByName("champion_1_season").currentStep);
		Assert.True(ud.seasonData[1].isUnlock && dc.IsNextRoundAvailable());
		dc.GotoNextRound();
		Assert.Same(ud.seasonData[1].roundData[0], gd.currentRoundData);
		Assert.Equal(0, gd.currentRoundNum);

		// The fifth season's last round counts toward champion_5_season but offers no next round,
		// and GotoNextRound stays on 99.
		gd.currentSeasonData = ud.seasonData[4];
		gd.currentRoundNum = 99;
		gd.currentRoundData = null;
		dc.InitGameData();
		gd.P1Score = 1;
		dc.TryNextRoundUnlock();
		Assert.Equal(1, DCAchievementManager.Instance.GetAchieveEntityByName("champion_5_season").currentStep);
		Assert.False(dc.IsNextRoundAvailable());
		dc.GotoNextRound();
		Assert.Equal(99, gd.currentRoundNum);
	}

	[Fact]
	public void ChampionRules_TheRoundKeepsItsBestScoreAndMargin()
	{
		DataClass dc = DataClass.Instance;
		GameData gd = dc.gameData;
		// All three games are played on season 0, round 0. A 3-0 win stores 30 and a margin of 3.
		// A weaker 2-0 win does not lower either value, and a 0-1 loss with the bonus changes
		// nothing.
		RoundData round = dc.userData.seasonData[0].roundData[0];
		dc.SelectChampionMode();
		gd.currentSeasonData = dc.userData.seasonData[0];
		gd.currentRoundData = null;
		// P1, P2, bonus → stored score, goal margin
		foreach (int[] p in new[] { new[] { 3, 0, 0, 30, 3 }, new[] { 2, 0, 0, 30, 3 }, new[] { 0, 1, 1, 30, 3 } })
		{
			dc.InitGameData();
			gd.P1Score = p[0];
			gd.P2Score = p[1];
			gd.scoreBonusFlag = p[2] == 1;
			dc.GameEnd();
			Assert.Equal(new[] { p[3], p[4] }, new int[] { round.score, round.goalDiff });
		}

		// Reading the totals opens the season after one whose last round is open.
		dc.userData.seasonData[2].isUnlock = true;
		dc.userData.seasonData[2].roundData[99].isUnlock = true;
		// Season 0 round 0's 30 is the only score, so the total is 30. Reading it also unlocks
		// season 3, because season 2's last round is open.
		Assert.Equal(30, dc.userData.GetChampionTotalScore());
		Assert.True(dc.userData.seasonData[3].isUnlock);
	}
}
