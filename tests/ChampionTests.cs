using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChampionTests : GameTest
{
	static DCTab Tab(GameObject p)
	{
		DCTab t = Kid(p).AddComponent<DCTab>();
		Kid(t.gameObject);
		Kid(t.gameObject);
		return t;
	}

	static bool On(DCTab t)
	{
		return t.transform.GetChild(1).gameObject.activeSelf;
	}

	static PMSendMessage Send(string method)
	{
		PMSendMessage a = new PMSendMessage();
		a.obj = "DataClass";
		a.eventName = method;
		return a;
	}

	static RoundSlot[] Slots(GameObject page, GameObject activator)
	{
		RoundSlot[] slots = new RoundSlot[20];
		for (int i = 0; i < 20; i++)
		{
			RoundSlot s = slots[i] = Kid(page).AddComponent<RoundSlot>();
			s.activator = activator;
			s.stateTab = Tab(s.gameObject);
			s.roundNumText = new[] { Txt(s.gameObject) };
			s.scoreText = Txt(s.gameObject);
			s.starObj = new[] { Kid(s.gameObject), Kid(s.gameObject), Kid(s.gameObject) };
		}
		return slots;
	}

	static void Drag(RoundSelectUI rs, float dx)
	{
		DCUIDrag d = rs.dragControl;
		d.OnTouchBegin.doAction(Vector2.zero);
		d.OnTouchMove.doAction(new Vector2(dx, 0));
		d.OnTouchEnd.doAction(new Vector2(dx, 0));
		UnityHost.RunSeconds(0.5f);
	}

	static int Dot(RoundSelectUI rs)
	{
		return System.Array.FindIndex(rs.dotNavigator.dotImage, d => d.sprite == rs.dotNavigator.highlightSprite);
	}

	[Fact]
	public void ChampionMode_SelectSeasonAndRoundThenAWinScoresAndOpensNext()
	{
		DataClass dc = DataClass.Instance;
		GameData gd = dc.gameData;
		SeasonData season = dc.userData.seasonData[1];
		season.isUnlock = true;
		season.roundData[0].score = 300;
		season.roundData[0].goalDiff = 2;
		season.roundData[25].score = 50;
		for (int i = 0; i <= 25; i++)
		{
			season.roundData[i].isUnlock = true;
		}
		SeasonSlot[] seasons = new SeasonSlot[3];
		RoundSelectUI rs = null;
		PlayMakerFSM lobby = null;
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
				s.stateTab = Tab(s.gameObject);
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
			rs.pageMoveSpeed = 1000;
		});
		UnityHost.Step();
		Assert.True(On(seasons[1].stateTab) && !On(seasons[2].stateTab));
		Assert.Equal("350", seasons[1].scoreText.text);
		seasons[2].ButtonAct_Self();
		Assert.Equal("Seasons", lobby.ActiveStateName);
		seasons[1].ButtonAct_Self();
		Assert.Equal("Rounds", lobby.ActiveStateName);

		rs.gameObject.SetActive(true);
		Assert.Equal("21", rs.roundSlot[0].roundNumText[0].text);
		Assert.True(On(rs.roundSlot[5].stateTab) && !On(rs.roundSlot[6].stateTab));
		Assert.Equal(1, Dot(rs));
		Drag(rs, 2);
		Assert.Equal("1", rs.roundSlot[0].roundNumText[0].text);
		Assert.Equal("300", rs.roundSlot[0].scoreText.text);
		Assert.Equal(2, System.Array.FindAll(rs.roundSlot[0].starObj, s => s.activeSelf).Length);
		Assert.Equal(0, Dot(rs));
		Drag(rs, -2);
		Assert.Equal(1, Dot(rs));
		rs.roundSlot[5].ButtonAct_Self();
		Assert.Equal("Picked", lobby.ActiveStateName);

		// The example's game scene with a Champion storyboard.
		UnityHost.RegisterScene(2, "Champion", () =>
		{
			GameScene.Build();
			PlayMakerFSM single = Find<PlayMakerFSM>("storyboard");
			single.enabled = false;
			single.gameObject.name = "single";
			PlayMakerFSM fsm = single.GetComponent<GameControl>().fsm = new GameObject("storyboard").AddComponent<PlayMakerFSM>();
			fsm.AddState("Ready", Send("SelectChampionMode"), Send("InitGameData"));
			fsm.AddState("Play");
			fsm.AddState("Result", Send("GameEnd"), Send("TryNextRoundUnlock"), Send("SaveUserData"));
			fsm.AddTransition("Ready", "FINISHED", "Play");
			fsm.AddTransition("Play", GameControl.TimeOverEvent, "Result");
			Find<FieldItemGenerator>("FieldItemGenerator").defaultKeeperHp = AnimationCurve.Linear(0, 0.5f, 100, 100.5f);
			FieldItemBehaviour barrier = Find<FieldItemBehaviour>("barrier1");
			barrier.hpText = barrier.gameObject.AddComponent<TextMesh>();
		});
		gd.currentGameTime = 1;
		gd.scoreBonusFlag = true;
		Application.LoadLevel("Champion");
		UnityHost.Step(2);
		Assert.Equal(dc.appData.championLevelCurve[1].GetSpeed(25), Find<PaddleControl>("paddle2").aiSpeed);
		Assert.Equal("26", Find<TextMesh>("barrier1").text);
		GameControl gc = GameControl.Instance;
		for (int i = 0; i < 4; i++)
		{
			gc.GoalEvent(i < 3 ? 0 : 1, gc.puckList[0]);
		}
		UnityHost.RunSeconds(1.1f);
		Assert.Equal("Result", gc.fsm.ActiveStateName);
		Assert.Equal(new[] { 200, 2 }, new int[] { season.roundData[25].score, season.roundData[25].goalDiff });
		Assert.True(season.roundData[26].isUnlock);

		ResultChampion result = null;
		ChampionRoundScore roundScore = null;
		ChampionTotalScore total = null;
		ChampionRoundBestScoreUI bestScore = null;
		WinBadgeScore badge = null;
		UnityHost.Build(() =>
		{
			GameObject ui = new GameObject("ui");
			result = Kid(ui).AddComponent<ResultChampion>();
			result.roundNumText = Txt(ui);
			result.winBadgeObj = Kid(ui);
			result.nextButton = Kid(ui);
			result.scoreBonusObj = Kid(ui);
			result.newRecordTab = new[] { Tab(ui) };
			roundScore = Kid(ui).AddComponent<ChampionRoundScore>();
			roundScore.roundScoreText = Txt(ui);
			total = Kid(ui).AddComponent<ChampionTotalScore>();
			total.totalScoreText = Txt(ui);
			bestScore = Kid(ui).AddComponent<ChampionRoundBestScoreUI>();
			bestScore.bestScoreText = Txt(ui);
			badge = Kid(ui).AddComponent<WinBadgeScore>();
			badge.winBadgeScoreText = Txt(ui);
			badge.starObj = new GameObject[0];
		});
		Assert.Equal("26 Round", result.roundNumText.text);
		Assert.True(result.winBadgeObj.activeSelf && result.nextButton.activeSelf && result.scoreBonusObj.activeSelf);
		Assert.True(On(result.newRecordTab[0]));
		Assert.Equal(new[] { "200", "500", "200", "+150" }, new[] { roundScore.roundScoreText.text, total.totalScoreText.text, bestScore.bestScoreText.text, badge.winBadgeScoreText.text });

		dc.GotoNextRound();
		Assert.Equal(26, gd.currentRoundNum);
		Assert.Same(season.roundData[26], gd.currentRoundData);
	}

	[Fact]
	public void ChampionRules_LastRoundCountsTheSeasonAndOpensTheNextTillTheEnd()
	{
		GooglePlayConnection.instance.connect();
		DataClass dc = DataClass.Instance;
		GameData gd = dc.gameData;
		UserData ud = dc.userData;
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
		Assert.False(dc.IsNextRoundAvailable());

		dc.InitGameData();
		gd.P1Score = 1;
		dc.TryNextRoundUnlock();
		Assert.Equal(1, DCAchievementManager.Instance.GetAchieveEntityByName("champion_1_season").currentStep);
		Assert.True(ud.seasonData[1].isUnlock && dc.IsNextRoundAvailable());
		dc.GotoNextRound();
		Assert.Same(ud.seasonData[1].roundData[0], gd.currentRoundData);
		Assert.Equal(0, gd.currentRoundNum);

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
	public void ChampionRules_ScoreBonusTimesTenAndTheRoundKeepsItsBest()
	{
		DataClass dc = DataClass.Instance;
		GameData gd = dc.gameData;
		RoundData round = dc.userData.seasonData[0].roundData[0];
		dc.SelectChampionMode();
		gd.currentSeasonData = dc.userData.seasonData[0];
		gd.currentRoundData = null;
		// P1, P2, bonus → stored score, goal margin
		foreach (int[] p in new[] { new[] { 1, 0, 0, 10, 1 }, new[] { 3, 1, 1, 200, 2 }, new[] { 3, 0, 0, 200, 3 }, new[] { 0, 1, 1, 200, 3 } })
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
		Assert.Equal(200, dc.userData.GetChampionTotalScore());
		Assert.True(dc.userData.seasonData[3].isUnlock);
	}
}
