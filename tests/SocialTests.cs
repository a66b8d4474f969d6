using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SocialTests : GameTest
{
	public SocialTests() : base(false) { }

	[Fact]
	public void Achievements_StartStreakUnlocksThroughSignInLoadsAndSaves()
	{
		Directory.CreateDirectory(dataDir);
		File.WriteAllText(Path.Combine(dataDir, "userData.json"), JsonConvert.SerializeObject(new UserData { lastAttendanceDate = DateTime.Today.AddDays(-1).ToOADate(), attendanceCount = 2 }));
		File.WriteAllText(Path.Combine(dataDir, "achievement.json"), "[{\"achieveName\":\"great_effort\",\"isComplete\":true}]");
		Start();
		Assert.Equal(3, (int)DataClass.Instance.userData.attendanceCount);
		Assert.True(DCAchievementManager.Instance.GetAchieveEntityByName("great_effort").isComplete);
		Assert.Contains("achievement_unremitting_efforts", GooglePlayManager.instance.unlockedAchievements);
		List<DCAchievementEntity> saved = JsonConvert.DeserializeObject<List<DCAchievementEntity>>(File.ReadAllText(Path.Combine(dataDir, "achievement.json")));
		Assert.True(saved.Find(e => e.achieveName == "unremitting_efforts").isComplete);
		Assert.Contains("achievements view", Log(() => new GameObject("btn").AddComponent<ButtonToAchievement>().ButtonAct()));
	}

	[Fact]
	public void Achievements_DroppedSignedOutUnreportedInEditorAndNotPastComplete()
	{
		Start();
		GooglePlayConnection.instance.TestDisconnect(false);
		DCAchievementEntity e = DCAchievementManager.Instance.GetAchieveEntityByName("round_10__easy");
		e.Increase(1);
		Assert.Equal(0, e.currentStep);
		GPLoginHandler.NewGPLoginHandler(null).Login();
		UnityHost.Step();
		UnityHost.SetPlatform(RuntimePlatform.WindowsEditor);
		e.Increase(1);
		Assert.False(e.isComplete);
		UnityHost.SetPlatform(RuntimePlatform.Android);
		e.FireAchievement();
		Assert.True(e.isComplete);
		DCAchievementManager.Instance.InitAchieveStep();
		e.Increase(1);
		Assert.Equal(0, e.currentStep);
		DCAchievementEntity step = DCAchievementManager.Instance.GetAchieveEntityByName("round_10__hard");
		step.isStepType = true;
		step.Increase(1);
		Assert.Equal(1, GooglePlayManager.instance.achievementSteps[step.identifierGPG]);
		Assert.Equal(0, step.currentStep);
		Assert.Single(GooglePlayManager.instance.unlockedAchievements);
	}

	[Fact]
	public void Leaderboards_UploadScoreShowsFiveRowsAroundThePlayer()
	{
		Start();
		for (int i = 1; i <= 6; i++)
		{
			GooglePlayManager.instance.TestAddScore("leaderboard_single_hard", "p" + i, "Player number " + i, 1000 * (10 - i));
		}
		GameData gd = DataClass.Instance.gameData;
		DataClass.Instance.SelectSingleMode();
		gd.currentDifficulty = DCDifficulty.Hard;
		gd.InitGameData();
		gd.currentSingleGameRecord.lastScore = 6500;
		RecordUIControl ui = Board();
		ui.UploadScore();
		UnityHost.Step(2);
		Assert.Equal(0, Shown(ui.nameTab));
		Assert.Equal(0, Shown(ui.socialTab));
		Assert.Equal("2 Player n... 8,000", Row(ui, 0));
		Assert.Equal("4 Player 6,500", Row(ui, 2));
		Assert.Equal("6 Player n... 5,000", Row(ui, 4));
		Assert.True(ui.rankEntity[2].isPlayerMark.activeSelf);
		Assert.False(ui.rankEntity[1].isPlayerMark.activeSelf);
		string log = Log(() =>
		{
			ui.ButtonToLeaderboard();
			new GameObject("btn").AddComponent<ButtonToLeaderboard>().ButtonAct();
		});
		Assert.Contains("leaderboard view leaderboard_single_hard", log);
		Assert.Contains("leaderboards view", log);
	}

	[Fact]
	public void Leaderboards_SignedOutShowsLoginTabThenFewRowsAndFailedSubmit()
	{
		Start();
		GooglePlayConnection.instance.TestDisconnect(false);
		DataClass.Instance.SelectChampionMode();
		RecordUIControl ui = Board();
		Assert.Equal(1, Shown(ui.nameTab));
		ui.UploadScore();
		Assert.Equal(3, Shown(ui.socialTab));
		ui.ButtonActToLogin();
		UnityHost.Step();
		Assert.Equal(2, Shown(ui.socialTab));
		UnityHost.Step(2);
		Assert.Equal(0, Shown(ui.socialTab));
		Assert.Equal("1 Player 0", Row(ui, 0));
		Assert.False(ui.rankEntity[1].gameObject.activeSelf);
		Action<GP_LeaderboardResult> signOut = r => GooglePlayConnection.instance.TestDisconnect(false);
		GooglePlayManager.ActionScoreSubmited += signOut;
		ui.UploadScore();
		UnityHost.Step(2);
		GooglePlayManager.ActionScoreSubmited -= signOut;
		Assert.Equal(4, Shown(ui.socialTab));
	}

	/// <summary>The record panel as the result scenes hold it: name tabs, five social tabs, five rows.</summary>
	static RecordUIControl Board()
	{
		RecordUIControl ui = null;
		UnityHost.Build(() =>
		{
			ui = new GameObject("rankDisplay").AddComponent<RecordUIControl>();
			ui.nameTab = Tab(ui.gameObject, 2);
			ui.socialTab = Tab(ui.gameObject, 5);
			ui.rankEntity = new RecordEntity[5];
			for (int i = 0; i < 5; i++)
			{
				RecordEntity r = ui.rankEntity[i] = Kid(ui.gameObject, "row").AddComponent<RecordEntity>();
				r.rankText = Txt(r.gameObject);
				r.nameText = Txt(r.gameObject);
				r.scoreText = Txt(r.gameObject);
				r.isPlayerMark = Kid(r.gameObject, "mark");
			}
		});
		return ui;
	}

	static string Row(RecordUIControl ui, int i)
	{
		RecordEntity r = ui.rankEntity[i];
		return r.rankText.text + " " + r.nameText.text + " " + r.scoreText.text;
	}

	/// <summary>What the plugin stand-ins print while act runs.</summary>
	internal static string Log(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
