using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests : GameTest
{
	/// <summary>
	/// Returns the toast that is currently displayed (the last child of the display anchor), or
	/// null when none is shown.
	/// </summary>
	static Transform Shown()
	{
		Transform d = ToasterMessage.Instance.displayAnchor;
		return d.childCount == 0 ? null : d.GetChild(d.childCount - 1);
	}

	[Fact]
	public void DialogsAndMessages_ShowTheChoiceCloseAndQueueToasts()
	{
		// Toasts wait out the hold after start, then show one at a time for a second each.
		ToasterMessage.Instance.SetSimpleMessage("first", "click");
		GameObject lv = new GameObject("lv");
		MsgTownLvUp up = lv.AddComponent<MsgTownLvUp>();
		up.nameTab = new GameObject("n").AddComponent<DCTab>();
		up.imageTab = new GameObject("m").AddComponent<DCTab>();
		up.levelupText = Txt(lv);
		up.Init(0, 4);
		ToasterMessage.Instance.SetObject(lv.transform);
		// Both toasts wait in the store anchor until their turn.
		Assert.Equal(2, ToasterMessage.Instance.storeAnchor.childCount);
		UnityHost.RunSeconds(0.5f);
		// At 0.5 s the text toast is shown with its click sound. At 1.5 s the level-up toast has
		// replaced it, showing level 4 as "Lv5". By 3.1 s none is shown.
		Assert.Equal("first", Shown().GetComponent<MsgSimpleText>().msgText.text);
		Assert.Contains(Resources.FindObjectsOfTypeAll<AudioSource>(), a => a.clip.name == "click" && a.isPlaying);
		UnityHost.RunSeconds(1f);
		Assert.Equal(lv.transform, Shown());
		Assert.Equal("Lv5", up.levelupText.text);
		Assert.Contains(Resources.FindObjectsOfTypeAll<AudioSource>(), a => a.clip.name == "levelUp");
		UnityHost.RunSeconds(1.6f);
		Assert.Null(Shown());

		Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, null).GetComponent<Dialogue>();
		List<int> picked = new List<int>();
		// An empty no-label hides the no button, and a null icon hides the icon.
		dlg.Init("title", null, "msg", "yes", "", picked.Add);
		Assert.Equal("msg", dlg.messageText.text);
		Assert.False(dlg.noBtn.activeSelf);
		Assert.False(dlg.iconImage.gameObject.activeSelf);
		// A second tap in the same frame is ignored; the close animation ends at quitDuration.
		dlg.ButtonActSelect(0);
		dlg.ButtonActSelect(0);
		UnityHost.RunSeconds(0.6f);
		Assert.Equal(new[] { 0 }, picked);
		Assert.True(dlg == null);

		GameObject cover = new GameObject("cover");
		cover.AddComponent<CoverForDelay>().msgText = Txt(cover);
		CoverForDelay.DestroyCover();
		UnityHost.Step();
		Assert.True(cover == null);
	}

	[Fact]
	public void DialogKinds_ShowCostsAndUnlocksAndCloseTheirWay()
	{
		GameObject c = new GameObject("cost");
		Animator anim = c.AddComponent<Animator>();
		DialogueCost cost = c.AddComponent<DialogueCost>();
		cost.titleText = Txt(c); cost.messageText = Txt(c); cost.yesText = Txt(c); cost.noText = Txt(c); cost.iconImage = Kid(c).AddComponent<Image>();
		cost.costControl = c.AddComponent<DCCostControl>();
		cost.costControl.costText = Txt(c);
		List<int> picked = new List<int>();
		// The 500-gold cost is written into the cost text, and a given sprite keeps the icon
		// shown.
		cost.Init("t", new Sprite(), "m", "buy", "no", new DCCost { type = DCCostType.gold, amount = 500 }, picked.Add);
		Assert.Equal("500", cost.costControl.costText.text);
		Assert.True(cost.iconImage.gameObject.activeSelf);
		// Closing plays the exit animation (quitDuration at the latest); clicks meanwhile are ignored.
		cost.ButtonActSelect(1);
		Assert.Equal(Animator.StringToHash("exitTrigger"), anim.lastTrigger);
		Assert.False(cost.isAtived());
		// At 0.45 s the dialog still exists and ignores the click. It is gone by 0.55 s, and only
		// the first choice was recorded.
		UnityHost.RunSeconds(0.45f);
		cost.ButtonActSelect(0);
		Assert.Equal(new[] { 1 }, picked);
		Assert.False(c == null);
		UnityHost.RunSeconds(0.1f);
		Assert.True(c == null);

		// A locked item's condition; no price, so no unlock button.
		GameObject u = new GameObject("unlock");
		DialogueUnlock unlock = u.AddComponent<DialogueUnlock>();
		unlock.titleText = Txt(u); unlock.messageText = Txt(u); unlock.yesText = Txt(u); unlock.noText = Txt(u); unlock.iconImage = Kid(u).AddComponent<Image>();
		unlock.unlockBtnObject = new GameObject("b");
		unlock.currentCreditObject = new GameObject("cr");
		unlock.costControl = u.AddComponent<DCCostControl>();
		unlock.costControl.costText = Txt(u);
		// Uses the first paddle that has unlock conditions. Its message must equal the condition
		// string and name a Champion season.
		UnlockCondition cond = ItemOriginalData.paddleList.Find(p => p.unlockCondition.unlockCond.Count > 0).unlockCondition;
		unlock.Init("t", null, cond, picked.Add);
		Assert.Equal(cond.GetUnlockCondString(), unlock.messageText.text);
		Assert.StartsWith("Clear Champion season ", unlock.messageText.text);
		Assert.False(unlock.unlockBtnObject.activeSelf);
		unlock.ButtonActSelect(1);
		UnityHost.Step();
		Assert.True(u == null);

		// DialogueSimple may stay open on a choice and then runs its handler on each click.
		DialogueSimple simple = new GameObject("simple").AddComponent<DialogueSimple>();
		picked.Clear();
		// With true, each click runs the handler and the dialog stays alive.
		simple.Init(picked.Add, true);
		simple.ButtonActSelect(0);
		simple.ButtonActSelect(0);
		UnityHost.Step();
		Assert.Equal(new[] { 0, 0 }, picked);
		Assert.False(simple == null);

		// A quit ends with the animation's end event.
		GameObject a = new GameObject("anim");
		a.AddComponent<Animator>();
		DCAnimateClose close = a.AddComponent<DCAnimateClose>();
		// QuitObject does not deactivate the object at once; deactivation waits for ActionEnd.
		GameObjectProvider.Instance.QuitObject(a);
		UnityHost.Step();
		Assert.True(a.activeSelf);
		close.ActionEnd();
		Assert.False(a.activeSelf);
	}
}
