/*
 * Tests that settings and user data survive a restart. Restart clears the game's statics and
 * reloads from the same data folder, so any value seen afterwards was read from disk. The file
 * also covers PlayMaker actions that set and compare user flags, DialogueLoad replacing the saved
 * data, attendance streaks, the continue-bonus window, and DCFileBodyHashtable's three merge
 * modes.
 */
using System;
using System.Collections;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsAndDataTests : GameTest
{
	[Fact]
	public void Settings_FirstRunDefaultsSavedOnCloseAndLoadedNextRun()
	{
		// First-run defaults, before anything has been saved.
		SettingData s = SettingData.Instance;
		Assert.Equal(1f, s.musicVolume);
		Assert.Equal(1, s.vibration);
		Assert.Equal(1, s.paddleSize);
		Assert.Equal(0, s.vsUseRed);
		Assert.Equal("english", Localization.language);

		VSItemPrepareUI ui = null;
		UnityHost.Build(() =>
		{
			ui = new GameObject("vsItems").AddComponent<VSItemPrepareUI>();
			GameObject g = ui.gameObject;
			// Each toggle is a two-page tab: page 1 shows while the colour is unused and page 0
			// once it is used, as the red toggle and vsUseRed show.
			ui.toggleWhite = Tab(g, 2); ui.toggleGreen = Tab(g, 2); ui.toggleYellow = Tab(g, 2); ui.toggleBlue = Tab(g, 2);
			ui.toggleRed = Tab(g, 2); ui.togglePurple = Tab(g, 2); ui.toggleLine = Tab(g, 2); ui.toggleRotate = Tab(g, 2);
		});
		Assert.Equal(1, Shown(ui.toggleRed));
		ui.ButtonAct_Red();
		Assert.Equal(0, Shown(ui.toggleRed));
		s.musicVolume = 0;
		s.vibration = 0;
		s.language = "korean";
		// Deactivating the UI saves the settings, including the volume, vibration and language set
		// directly on SettingData.
		ui.gameObject.SetActive(false);

		Restart();
		s = SettingData.Instance;
		Assert.Equal(1, s.vsUseRed);
		Assert.Equal(0, s.vsUseBlue);
		Assert.Equal(0f, s.musicVolume);
		Assert.Equal(0, s.vibration);
		Assert.Equal("korean", Localization.language);
		Localization.language = "english";
	}

	[Fact]
	public void SavedData_UserDataAchievementsAndFlagsCarryOverRunsAndDialogueLoadReplacesThem()
	{
		// One increase completes great_effort, and completion must still hold after the restart.
		DCAchievementManager.Instance.GetAchieveEntityByName("great_effort").Increase(1);
		UserData ud = DataClass.Instance.userData;
		ud.singleTotalScore = 123;
		ud.SetFlag("tutorial", 2);
		PlayMakerFSM fsm = new GameObject("fsm").AddComponent<PlayMakerFSM>();
		// The test compares the flag with integer1 and sends LESS, EQUAL or MORE. The set state
		// first stores tip as 4, then FINISHED moves to the test state, where tutorial 2 against 3
		// sends LESS.
		PMUserFlagTest test = new PMUserFlagTest { flagName = "tutorial", integer1 = 3, lessThan = new FsmEvent("LESS"), equal = new FsmEvent("EQUAL"), greaterThan = new FsmEvent("MORE") };
		fsm.AddState("set", new PMSetUserFlag { flagName = "tip", integer = 4 });
		fsm.AddState("test", test);
		fsm.AddState("less");
		fsm.AddTransition("set", "FINISHED", "test");
		fsm.AddTransition("test", "LESS", "less");
		UnityHost.Step();
		Assert.Equal("less", fsm.ActiveStateName);

		Restart();
		ud = DataClass.Instance.userData;
		Assert.Equal(123, (int)ud.singleTotalScore);
		Assert.Equal(2, ud.GetFlag("tutorial"));
		Assert.Equal(4, ud.GetFlag("tip"));
		// A flag that was never set reads as -1.
		Assert.Equal(-1, ud.GetFlag("none"));
		Assert.True(DCAchievementManager.Instance.GetAchieveEntityByName("great_effort").isComplete);

		LoadSingleMatch(0);
		UserData loaded = new UserData();
		loaded.singleTotalScore = 7;
		DialogueLoad dlg = null;
		UnityHost.Build(() =>
		{
			dlg = new GameObject("load").AddComponent<DialogueLoad>();
			dlg.screenshot = new GameObject("shot").AddComponent<Image>();
			dlg.screenLoadTab = Tab(dlg.gameObject, 2);
		});
		// Selecting option 0 makes the given UserData the saved data, so after the restart the
		// total is 7.
		dlg.Init("none.png", loaded);
		dlg.ButtonActSelect(0);
		Restart();
		Assert.Equal(7, (int)DataClass.Instance.userData.singleTotalScore);
	}

	[Fact]
	public void UserData_AttendanceStreakAndContinueBonusWindow()
	{
		DateTime today = DateTime.Today;
		// Builds a UserData whose last attendance lies daysAgo days before today, then runs
		// UpdateAttendance on it.
		Func<int, int, UserData> attend = (count, daysAgo) =>
		{
			UserData u = new UserData { attendanceCount = count, lastAttendanceDate = today.AddDays(-daysAgo).ToOADate() };
			u.UpdateAttendance();
			return u;
		};
		// A one-day gap raises the count from 1 to 2, marks reward slot 1 and stamps today. A
		// later two-day gap clears that reward mark again.
		UserData ud = attend(1, 1);
		Assert.Equal(2, (int)ud.attendanceCount);
		Assert.True(ud.attRewardGetTable[1]);
		Assert.Equal(today.ToOADate(), (double)ud.lastAttendanceDate);
		ud.lastAttendanceDate = today.AddDays(-2).ToOADate();
		ud.UpdateAttendance();
		Assert.False(ud.attRewardGetTable[1]);
		// The same day leaves 2, and a two-day gap resets 4 to 1. From 6 on the next day the count
		// reaches 7 and completes great_effort; from 7 it wraps to 1.
		Assert.Equal(2, (int)attend(2, 0).attendanceCount);
		Assert.Equal(1, (int)attend(4, 2).attendanceCount);
		Assert.False(DCAchievementManager.Instance.GetAchieveEntityByName("great_effort").isComplete);
		Assert.Equal(7, (int)attend(6, 1).attendanceCount);
		Assert.True(DCAchievementManager.Instance.GetAchieveEntityByName("great_effort").isComplete);
		Assert.Equal(1, (int)attend(7, 1).attendanceCount);

		DateTime now = DateTime.Now;
		// A window that ended a minute ago reads as inactive and its start is cleared to 0. One
		// running from a minute ago to four minutes ahead reads as active.
		ud = new UserData { startContinueBonusTime = now.AddMinutes(-6).ToOADate(), endContinueBonusTime = now.AddMinutes(-1).ToOADate() };
		Assert.False(ud.IsContinueBonusTime());
		Assert.Equal(0, (double)ud.startContinueBonusTime);
		ud.startContinueBonusTime = now.AddMinutes(-1).ToOADate();
		ud.endContinueBonusTime = now.AddMinutes(4).ToOADate();
		Assert.True(ud.IsContinueBonusTime());
	}

	[Fact]
	public void DCFileBodyHashtable_OverwriteCopiesAppendKeepsUpdateRemoves()
	{
		Hashtable inner = new Hashtable { { "x", 1 } };
		Hashtable newData = new Hashtable { { "a", 2 }, { "b", 3 }, { "inner", inner } };
		DCFileBodyHashtable file = new DCFileBodyHashtable(new Hashtable { { "old", 0 } });
		// Overwrite replaces the whole body with newData, dropping "old". It copies nested tables,
		// so changing inner afterwards leaves the stored x at 1.
		file.versionOverwrite(newData);
		inner["x"] = 9;
		Assert.False(file.fileBody.ContainsKey("old"));
		Assert.Equal(1, ((Hashtable)file.fileBody["inner"])["x"]);

		file = new DCFileBodyHashtable(new Hashtable { { "a", 1 }, { "c", 5 } });
		// Append only adds missing keys: a keeps 1, b is added and c is kept.
		file.versionAppend(newData);
		Assert.Equal(1, file.fileBody["a"]);
		Assert.Equal(3, file.fileBody["b"]);
		Assert.Equal(5, file.fileBody["c"]);
		// Update keeps stored values for keys present in both, adds new keys and removes keys the
		// argument lacks, here b and c.
		file.versionUpdate(new Hashtable { { "a", 2 }, { "d", 4 } });
		Assert.Equal(1, file.fileBody["a"]);
		Assert.Equal(4, file.fileBody["d"]);
		Assert.False(file.fileBody.ContainsKey("b") || file.fileBody.ContainsKey("c"));
	}
}
