/*
 * Tests equipment selection, item unlock rules and the score bonus on a fresh game from the
 * GameTest base. Each test builds its objects inside UnityHost.Build and then calls UnityHost.Step
 * so the components run their start-up before the asserts read them. The equipment test reads
 * DataClass.Instance.userData.equipData and the saved userData.json. The bonus tests drive
 * ScoreBonusDlg, ScoreBonusTimer and the gauge through the shared DataClass state, with the bonus
 * window kept as OLE Automation dates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class EquipmentAndBonusTests : GameTest
{
	/// <summary>
	/// Reads which showcase prefab an anchor holds by the name of its first child, so the anchor
	/// must already have at least one child.
	/// </summary>
	static string Shown(Transform anchor)
	{
		return anchor.GetChild(0).name;
	}

	[Fact]
	public void Equipment_LockedPaddleShowsItsConditionOthersAreEquippedShownSaved()
	{
		// Taken before the scene is built; the asserts below read the paddle and puck IDs through
		// this reference after the slot buttons have written them.
		EquipData ed = DataClass.Instance.userData.equipData;
		PaddleSelectUI paddles = null;
		PuckSelectUI pucks = null;
		PaddleShowcase paddle = null;
		PuckShowcase puck = null;
		FieldShowcase field = null;
		UnityHost.Build(() =>
		{
			// The tag is how the locked-item dialogue is found further down, through
			// FindGameObjectWithTag.
			new GameObject("UIAnchor").tag = "UIAnchor";
			GameObject a = new GameObject("paddles"), b = new GameObject("pucks");
			paddles = a.AddComponent<PaddleSelectUI>();
			paddles.paddleSelectEffect = Kid(a).transform;
			paddles.paddleSlot = new PaddleItemSlot[8];
			pucks = b.AddComponent<PuckSelectUI>();
			pucks.puckSelectEffect = Kid(b).transform;
			pucks.puckSlot = new PuckItemSlot[4];
			for (int i = 0; i < 8; i++)
			{
				PaddleItemSlot s = paddles.paddleSlot[i] = Kid(a).AddComponent<PaddleItemSlot>();
				// Each slot's x position equals its index, so the select effect's position shows
				// which slot was picked: choosing puck slot 3 leaves it at (3, 0, 2).
				s.transform.localPosition = new Vector3(i, 0, 0);
				s.activator = a;
				s.itemImage = Kid(s.gameObject).AddComponent<Image>();
				s.lockMark = Kid(s.gameObject);
				// Only the first four passes also create a puck slot, which fills the four-entry
				// puckSlot array.
				if (i < 4)
				{
					PuckItemSlot p = pucks.puckSlot[i] = Kid(b).AddComponent<PuckItemSlot>();
					p.transform.localPosition = new Vector3(i, 0, 0);
					p.activator = b;
					p.itemImage = Kid(p.gameObject).AddComponent<Image>();
				}
			}
			GameObject show = new GameObject("showcase");
			paddle = Kid(show).AddComponent<PaddleShowcase>();
			paddle.paddleNameText = Txt(show);
			paddle.prefabAnchor = Kid(show).transform;
			puck = Kid(show).AddComponent<PuckShowcase>();
			puck.itemNameText = Txt(show);
			puck.prefabAnchor = Kid(show).transform;
			field = Kid(show).AddComponent<FieldShowcase>();
			field.fieldNameText = Txt(show);
			field.prefabAnchor = Kid(show).transform;
		});
		// One step runs start-up: slot 5 shows no lock mark while slot 6 does, and the field
		// showcase shows fd01 named Classic Rink.
		UnityHost.Step();
		Assert.Equal(new[] { false, true }, new[] { paddles.paddleSlot[5].lockMark.activeSelf, paddles.paddleSlot[6].lockMark.activeSelf });
		Assert.Equal(new[] { "Classic Rink", "fd01_showcase(Clone)" }, new[] { field.fieldNameText.text, Shown(field.prefabAnchor) });

		// Slot indices are zero-based and item IDs one-based, so paddle slot 2 equips pd03 and
		// puck slot 3 equips pk04.
		paddles.paddleSlot[2].ButtonAct_Self();
		pucks.puckSlot[3].ButtonAct_Self();
		UnityHost.Step();
		Assert.Equal(new[] { "pd03", "pk04", "Star Paddle", "Gold Puck", "pd03_showcase(Clone)", "pk04_showcase(Clone)" }, new[] { ed.P1PaddleID, ed.PuckID, paddle.paddleNameText.text, puck.itemNameText.text, Shown(paddle.prefabAnchor), Shown(puck.prefabAnchor) });
		Assert.Equal(new Vector3(3, 0, 2), pucks.puckSelectEffect.localPosition);

		// Slot 7 is locked. Pressing it opens a Dialogue under the UIAnchor that shows the unlock
		// condition, and the equipped paddle stays pd03.
		paddles.paddleSlot[7].ButtonAct_Self();
		Dialogue dlg = GameObject.FindGameObjectWithTag("UIAnchor").transform.GetChild(0).GetComponent<Dialogue>();
		Assert.Equal(new[] { "Locked item", "Clear Champion season 2" }, new[] { dlg.titleText.text, dlg.messageText.text });
		Assert.Equal("pd03", ed.P1PaddleID);
		// Deactivating the paddle list is what writes user data here, and the saved file must then
		// contain the quoted ID.
		paddles.gameObject.SetActive(false);
		Assert.Contains("\"pd03\"", File.ReadAllText(Path.Combine(dataDir, "userData.json")));
	}

	[Fact]
	public void PlayableAlloc_AiPaddleIsOneOfTheFirstSixButNotThePlayers()
	{
		EquipData ed = DataClass.Instance.userData.equipData;
		// Equipment is set before the match loads, so player 1's paddle and the puck spawn from
		// pd03 and pk04 at scales 4.2 and 2.8.
		ed.P1PaddleID = "pd03";
		ed.PuckID = "pk04";
		LoadSingleMatch(DCDifficulty.Normal);
		Assert.Equal(4.2f, Find<PaddlePlayableAlloc>("paddle1").GetScale(), 4);
		Assert.Equal(2.8f, Find<PuckPlayableAlloc>("puck").GetScale(), 4);
		Transform ai = Find<PaddlePlayableAlloc>("paddle2").prefabAnchor;
		HashSet<string> drawn = new HashSet<string>();
		// Each of the 60 steps resets P1PaddleID and records the newest child under the AI anchor.
		// Across all draws, the names must be exactly pd01 to pd06 without pd03, which makes five
		// prefabs.
		for (int i = 0; i < 60; i++)
		{
			ed.P1PaddleID = "pd03";
			UnityHost.Step();
			drawn.Add(ai.GetChild(ai.childCount - 1).name);
		}
		Assert.Equal(new[] { "pd01(Clone)", "pd02(Clone)", "pd04(Clone)", "pd05(Clone)", "pd06(Clone)" }, new SortedSet<string>(drawn));
	}

	[Fact]
	public void UnlockCondition_ClearedSeasonsUnlockAndTheTextListsEach()
	{
		// pd08's condition, "Clear Champion season 2", starts unmet. A nonzero score in
		// seasonData[1].roundData[99] meets it.
		UnlockCondition pd08 = ItemOriginalData.dict["pd08"].unlockCondition;
		Assert.False(pd08.IsUnlockAvailable());
		DataClass.Instance.userData.seasonData[1].roundData[99].score = 10;
		Assert.True(pd08.IsUnlockAvailable());
		// pd01 carries no condition, so it is available and its condition text is empty.
		Assert.True(ItemOriginalData.dict["pd01"].unlockCondition.IsUnlockAvailable());
		Assert.Equal(string.Empty, ItemOriginalData.dict["pd01"].unlockCondition.GetUnlockCondString());
		// Appending pd07's condition makes pd08 need both, so it turns unavailable again. The text
		// lists each condition on its own line in list order.
		pd08.unlockCond.Add(ItemOriginalData.dict["pd07"].unlockCondition.unlockCond[0]);
		Assert.False(pd08.IsUnlockAvailable());
		Assert.Equal("Clear Champion season 2\nClear Champion season 1", pd08.GetUnlockCondString());

		// GetItemIndex gives the zero-based position within the given item type, and -1 when the
		// ID does not belong to that type, as with pk02 asked for as a paddle.
		Assert.Equal(new[] { 7, 1, 1, -1 }, new[] { ItemOriginalData.GetItemIndex("pd08", ItemType.Paddle), ItemOriginalData.GetItemIndex("pk02", ItemType.Puck), ItemOriginalData.GetItemIndex("fd02", ItemType.Field), ItemOriginalData.GetItemIndex("pk02", ItemType.Paddle) });
	}

	[Fact]
	public void ScoreBonus_RewardedAdSetsTheFlagShowsAToastAndCloses()
	{
		ScoreBonusDlg dlg = null;
		PlayMakerFSM fsm = null;
		UnityHost.Build(() =>
		{
			// The NEXT transitions let the test count how far the dialog advanced the storyboard:
			// popAD, then popAD2, then Play.
			fsm = new GameObject("storyboard").AddComponent<PlayMakerFSM>();
			fsm.AddState("popAD");
			fsm.AddState("popAD2");
			fsm.AddState("Play");
			fsm.AddTransition("popAD", "NEXT", "popAD2");
			fsm.AddTransition("popAD2", "NEXT", "Play");
			dlg = new GameObject("scoreBonus").AddComponent<ScoreBonusDlg>();
			// Built inactive, so that the later SetActive(true) runs the dialog's enable check
			// against the ad state.
			dlg.gameObject.SetActive(false);
			dlg.adButton = Kid(dlg.gameObject).AddComponent<Button>();
			dlg.desc = Txt(dlg.gameObject);
		});
		UnityHost.Step();
		dlg.gameObject.SetActive(true);
		Assert.True(dlg.adButton.interactable);
		Assert.Equal("Watch an ad to get x10 score.", dlg.desc.text);
		// A finished rewarded ad sets scoreBonusFlag, fires NEXT once and hides the dialog. The
		// toast appears after 0.6 s.
		dlg.ButtonAct_AD();
		Assert.True(DataClass.Instance.gameData.scoreBonusFlag);
		Assert.Equal("popAD2", fsm.ActiveStateName);
		Assert.False(dlg.gameObject.activeSelf);
		UnityHost.RunSeconds(0.6f);
		Assert.Equal("Score bonus started!", ToasterMessage.Instance.displayAnchor.GetChild(0).GetComponent<MsgSimpleText>().msgText.text);

		// No ad ready: a waiting storyboard moves on and the dialog hides.
		Advertisement.SetTestAnswer(false, ShowResult.Finished);
		dlg.gameObject.SetActive(true);
		// The dialog hides inside SetActive itself, with no step in between.
		Assert.False(dlg.gameObject.activeSelf);
		Assert.Equal("Play", fsm.ActiveStateName);
	}

	[Fact]
	public void ScoreBonusTimer_StoredOleDatesDecideTheBonusAndTheGauge()
	{
		DataClass dc = DataClass.Instance;
		UserData ud = dc.userData;
		ScoreBonusTimer timer = ScoreBonusTimer.Instance;
		// StartTimer(10) opens a window ending ten minutes ahead, which the gauge renders as 09:59
		// left.
		timer.StartTimer(10);
		Assert.True(dc.IsScoreBonusTime());
		// Started a minute ago, so the skip below ends a window that has a length.
		ud.startScoreBonusTime = DateTime.Now.AddMinutes(-1).ToOADate();
		ScoreBonusTimerGauge gauge = null;
		UnityHost.Build(() =>
		{
			gauge = new GameObject("gauge").AddComponent<ScoreBonusTimerGauge>();
			gauge.timerAnchor = Kid(gauge.gameObject);
			gauge.leftTimeText = Txt(gauge.gameObject);
		});
		Assert.True(gauge.timerAnchor.activeSelf);
		Assert.Equal("09:59", gauge.leftTimeText.text);
		// TimeSkipTimer ends the window: after a step the gauge is hidden and both stored dates
		// are 0.
		timer.TimeSkipTimer();
		UnityHost.Step();
		Assert.False(gauge.timerAnchor.activeSelf);
		Assert.Equal(0d, (double)ud.startScoreBonusTime + ud.endScoreBonusTime);

		// A running bonus is picked up on enable; the start may lie 2 s ahead.
		ud.startScoreBonusTime = DateTime.Now.AddMinutes(-1).ToOADate();
		ud.endScoreBonusTime = DateTime.Now.AddMinutes(9).ToOADate();
		// Toggling the timer object reruns its enable logic, which finds the stored window still
		// running and sets its state to Updated.
		timer.gameObject.SetActive(false);
		timer.gameObject.SetActive(true);
		Assert.Equal(TimerState.Updated, timer.state);
		// A start date up to about 2 s in the future still counts. At 1 s ahead the bonus is
		// active; at 5 s ahead it is not, and the end date is cleared to 0.
		ud.startScoreBonusTime = DateTime.Now.AddSeconds(1).ToOADate();
		Assert.True(dc.IsScoreBonusTime());
		ud.startScoreBonusTime = DateTime.Now.AddSeconds(5).ToOADate();
		Assert.False(dc.IsScoreBonusTime());
		Assert.Equal(0d, (double)ud.endScoreBonusTime);
	}
}
