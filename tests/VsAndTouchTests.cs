using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class VsAndTouchTests : GameTest
{
	/// <summary>
	/// The example's game scene as a VS scene: a storyboard waiting for the prepare panel's time,
	/// the VS item generator (cap 1) and the result panel with a win/lose tab per player.
	/// </summary>
	static void VsScene()
	{
		GameScene.Build();
		GameControl gc = Find<GameControl>("storyboard");
		gc.GetComponent<PlayMakerFSM>().enabled = false;
		gc.name = "match";
		PlayMakerFSM fsm = gc.fsm = new GameObject("storyboard").AddComponent<PlayMakerFSM>();
		fsm.AddState("Prepare");
		fsm.AddState("Ready", GameScene.Send("DataClass", "SelectVsMode"), GameScene.Send("DataClass", "InitGameData"));
		fsm.AddState("Play");
		fsm.AddState("Result", GameScene.Send("DataClass", "GameEnd"));
		fsm.AddState("Exit");
		fsm.AddTransition("Prepare", "SELECT", "Ready");
		fsm.AddTransition("Ready", "FINISHED", "Play");
		fsm.AddTransition("Play", GameControl.TimeOverEvent, "Result");
		fsm.AddTransition("Result", "EXITGAME", "Exit");
		FieldItemGenerator gen = Find<FieldItemGenerator>("FieldItemGenerator");
		gen.enabled = false;
		FieldVSItemGenerator vs = gen.gameObject.AddComponent<FieldVSItemGenerator>();
		foreach (FieldInfo f in typeof(FieldItemGenerator).GetFields())
		{
			f.SetValue(vs, f.GetValue(gen));
		}
		vs.noItemWeight = 0;
		vs.fullItemCountStatic = 1;
		new GameObject("prepare").AddComponent<VSPrepareUI>();
		GameObject result = new GameObject("resultVS");
		result.AddComponent<ResultVS>();
		for (int p = 0; p < 2; p++)
		{
			WinLoseTab tab = Kid(result, "winLose" + p).AddComponent<WinLoseTab>();
			tab.playerNum = p;
			tab.winLoseTab = Tab(tab.gameObject, 3);
		}
		result.SetActive(false);
	}

	static GameData StartVs(int seconds)
	{
		UnityHost.RegisterScene(1, "Game", VsScene);
		Application.LoadLevel("Game");
		UnityHost.Step(2);
		Assert.Equal("Prepare", GameControl.Instance.fsm.ActiveStateName);
		Find<VSPrepareUI>("prepare").ButtonAct_Time(seconds);
		UnityHost.Step();
		Find<Rigidbody>("puck").position = new Vector3(0, 0, -39);
		return DataClass.Instance.gameData;
	}

	[Fact]
	public void VsMatch_PrepareTimeTwoFingersSwitchedItemsUnderCapAndResult()
	{
		SettingData.Instance.vsUseBlue = 1;
		GameData gd = StartVs(10);
		Assert.Equal("Play", GameControl.Instance.fsm.ActiveStateName);
		Assert.Equal(DCGameMode.Vs, gd.currentGameMode);
		Assert.True(gd.LeftGameTime > 9.9f);

		// A finger in each half drives that half's paddle.
		UnityHost.SetTouches(MatchTests.Finger(0, -5, -20, TouchPhase.Began), MatchTests.Finger(1, 5, 20, TouchPhase.Began));
		UnityHost.Step(20);
		Assert.True(Vector3.Distance(Find<Rigidbody>("paddle1").position, new Vector3(-5, 0, -20)) < 0.1f);
		Assert.True(Vector3.Distance(Find<Rigidbody>("paddle2").position, new Vector3(5, 0, 20)) < 0.1f);

		// Only the switched-on kind spawns, one at a time.
		UnityHost.RunSeconds(5);
		GameObject item = Assert.Single(FieldItemGenerator.Instance.itemList);
		Assert.Equal(FieldItemEffectType.Freeze, item.GetComponent<FieldItemBehaviour>().effectType);

		Rigidbody puck = Find<Rigidbody>("puck");
		puck.position = new Vector3(0, 0, 43);
		puck.velocity = Vector3.forward;
		UnityHost.RunSeconds(5);
		Assert.Equal("Result", GameControl.Instance.fsm.ActiveStateName);
		Assert.False(gd.isInGame);
		GameObject result = GameObjectProvider.Instance.GetObject("resultVS");
		result.SetActive(true);
		// Win, lose, draw.
		Assert.Equal(new[] { 0, 1 }, new[] { Shown(Find<WinLoseTab>("winLose0").winLoseTab), Shown(Find<WinLoseTab>("winLose1").winLoseTab) });
		result.SendMessage("BackEvent");
		Assert.Equal("Exit", GameControl.Instance.fsm.ActiveStateName);
	}

	[Fact]
	public void PaddleControl_FingerOwnershipByHalf()
	{
		StartVs(60);
		PaddleControl p1 = Find<PaddleControl>("paddle1"), p2 = Find<PaddleControl>("paddle2");
		// A finger starting on the centre line claims neither paddle.
		UnityHost.SetTouches(MatchTests.Finger(0, 0, 0, TouchPhase.Began));
		UnityHost.Step();
		Assert.Equal(new[] { -1, -1 }, new[] { p1.fingerID, p2.fingerID });
		// A move with no owner acts as a begin: sliding into player 1's half takes paddle 1.
		UnityHost.SetTouches(MatchTests.Finger(0, 0, -10, TouchPhase.Moved));
		UnityHost.Step();
		Assert.Equal(new[] { 0, -1 }, new[] { p1.fingerID, p2.fingerID });
		// On into player 2's half it stays player 1's.
		UnityHost.SetTouches(MatchTests.Finger(0, 0, 10, TouchPhase.Moved));
		UnityHost.Step();
		Assert.Equal(new[] { 0, -1 }, new[] { p1.fingerID, p2.fingerID });
		// A second finger takes paddle 2; lifting the first frees paddle 1 only.
		UnityHost.SetTouches(MatchTests.Finger(0, 0, 10, TouchPhase.Ended), MatchTests.Finger(1, 0, 10, TouchPhase.Began));
		UnityHost.Step();
		Assert.Equal(new[] { -1, 1 }, new[] { p1.fingerID, p2.fingerID });
	}

	[Fact]
	public void FieldVSItemGenerator_DrawsBySwitchesWithNoSecondDoublePuck()
	{
		SettingData.Instance.vsUseRed = 1;
		StartVs(60);
		FieldItemGenerator vs = FieldItemGenerator.Instance;
		Assert.Equal(5, vs.GetGenItemType(0));
		vs.itemList.Add((GameObject)UnityEngine.Object.Instantiate(vs.puckDoubleBlockPrefab));
		Assert.Equal(0, vs.GetGenItemType(0));
	}

	/// <summary>
	/// A UI camera, a main camera, a 4x4 pad under the screen centre carrying the four input
	/// scripts and another box under the lower left corner; what they send is logged as "Script.Event x,y".
	/// </summary>
	static List<string> TouchScene()
	{
		List<string> log = new List<string>();
		List<Component> inputs = new List<Component>();
		UnityHost.Build(() =>
		{
			new GameObject("EventSystem").AddComponent<EventSystem>();
			foreach (string tag in new[] { "CamUI", "MainCamera" })
			{
				GameObject cam = new GameObject(tag);
				cam.tag = tag;
				cam.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
			}
			GameObject other = new GameObject("other");
			other.AddComponent<BoxCollider>();
			other.transform.position = new Vector3(-2.8f, -5, 0);
			GameObject pad = new GameObject("pad");
			pad.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
			inputs.Add(pad.AddComponent<TouchHandler>());
			inputs.Add(pad.AddComponent<TouchIDHandler>());
			DCUIDrag drag = pad.AddComponent<DCUIDrag>();
			DCUIDragPers pers = pad.AddComponent<DCUIDragPers>();
			drag.touchLayer = pers.touchLayer = 1;
			inputs.Add(drag);
			inputs.Add(pers);
		});
		foreach (Component c in inputs)
		{
			foreach (FieldInfo f in c.GetType().GetFields())
			{
				string tag = c.GetType().Name + f.Name.Substring(2).Replace("Touch", ".") + " ";
				object action = f.GetValue(c);
				EventInfo e = f.FieldType.GetEvent("OnAction");
				if (e == null)
				{
					continue;
				}
				e.AddEventHandler(action, c is TouchIDHandler ? (Delegate)(Action<int, Vector3>)((id, p) => log.Add(tag + id + ":" + p.x.ToString("0.#") + "," + p.y.ToString("0.#"))) : (Action<Vector2>)(p => log.Add(tag + p.x.ToString("0.#") + "," + p.y.ToString("0.#"))));
				f.SetValue(c, action);
			}
		}
		return log;
	}

	[Fact]
	public void TouchInput_EditorMouseAndDeviceTouchPaths()
	{
		List<string> log = TouchScene();
		Vector2[] at = { new Vector2(540, 1152), new Vector2(648, 960), new Vector2(540, 960) };
		UnityHost.SetPlatform(RuntimePlatform.WindowsEditor);
		for (int i = 0; i < 3; i++)
		{
			UnityHost.SetMouse(at[i], i < 2);
			UnityHost.Step();
		}
		UnityHost.SetPlatform(RuntimePlatform.Android);
		for (int i = 0; i < 3; i++)
		{
			UnityHost.SetTouches(new Touch(3, at[i], new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended }[i]));
			UnityHost.Step();
		}
		string mouse = "TouchHandler.Begin 0,1|TouchIDHandler.Begin 0:0,1|DCUIDrag.Begin 0,1|DCUIDragPers.Begin 0.5,0.6|"
			+ "TouchHandler.Move 0.6,0|TouchIDHandler.Move 0:0.6,0|DCUIDrag.Move 0.6,0|DCUIDragPers.Move 0.6,0.5|"
			+ "TouchHandler.End 0,0|TouchIDHandler.End 0:0,0|DCUIDrag.End 0,0|DCUIDragPers.End 0.5,0.5";
		Assert.Equal(mouse + "|" + mouse.Replace(" 0:", " 3:"), string.Join("|", log));
	}

	[Fact]
	public void TouchInput_UiOverlapMissedPadAndLostTouch()
	{
		List<string> log = TouchScene();
		// A touch beginning over UI begins nothing; only TouchIDHandler passes its moves on.
		UnityHost.SetPointerOverUI(new GameObject("button"));
		UnityHost.SetTouches(new Touch(0, new Vector2(540, 960), TouchPhase.Began));
		UnityHost.Step();
		UnityHost.SetTouches(new Touch(0, new Vector2(540, 960), TouchPhase.Moved));
		UnityHost.Step();
		UnityHost.SetTouches();
		UnityHost.Step();
		// In the editor only TouchIDHandler begins a press over UI; TouchHandler still sends its move and end.
		UnityHost.SetPlatform(RuntimePlatform.WindowsEditor);
		UnityHost.SetPointerOverUI(new GameObject("button"));
		for (int i = 0; i < 3; i++)
		{
			UnityHost.SetMouse(new Vector3(540, 960), i < 2);
			UnityHost.Step();
		}
		UnityHost.SetPlatform(RuntimePlatform.Android);
		UnityHost.SetPointerOverUI();
		Assert.Equal("TouchIDHandler.Move 0:0,0|TouchIDHandler.Begin 0:0,0|TouchHandler.Move 0,0|TouchIDHandler.Move 0:0,0|TouchHandler.End 0,0|TouchIDHandler.End 0:0,0", string.Join("|", log));
		// A touch off the pad begins only the screen-wide handlers; a touch lost without an end ends at zero.
		log.Clear();
		UnityHost.SetTouches(new Touch(1, Vector2.zero, TouchPhase.Began));
		UnityHost.Step();
		UnityHost.SetTouches();
		UnityHost.Step();
		UnityHost.SetTouches(new Touch(2, new Vector2(540, 1152), TouchPhase.Began));
		UnityHost.Step();
		UnityHost.SetTouches();
		UnityHost.Step();
		Assert.Equal("TouchHandler.Begin -2.8,-5|TouchIDHandler.Begin 1:-2.8,-5|TouchHandler.End 0,0|TouchHandler.Begin 0,1|TouchIDHandler.Begin 2:0,1|"
			+ "DCUIDrag.Begin 0,1|DCUIDragPers.Begin 0.5,0.6|TouchHandler.End 0,0|DCUIDrag.End 0,0|DCUIDragPers.End 0,0", string.Join("|", log));
	}
}
