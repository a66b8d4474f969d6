using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class StoryboardTests : GameTest
{
	static GameObject Obj(string name, string id, bool active = true)
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<DCObjectWithID>().objectID = id;
		obj.SetActive(active);
		return obj;
	}

	[Fact]
	public void StoryboardActions_SwitchObjectsLoadScenesAndForwardEvents()
	{
		UnityHost.RegisterScene(2, "Next", () => new GameObject("gc").AddComponent<GameControl>());
		PlayMakerFSM fsm = null;
		PMSendMessage send = new PMSendMessage { obj = "back", eventName = "BackEvent" };
		GameObject trans = null, popup = null, keep = null, overlay = null;
		UnityHost.Build(() =>
		{
			GameObject sb = new GameObject("storyboard");
			UnityEngine.Object.DontDestroyOnLoad(sb);
			fsm = sb.AddComponent<PlayMakerFSM>();
			new GameObject("gc").AddComponent<GameControl>().fsm = fsm;
			fsm.AddState("Idle");
			fsm.AddState("Trans", new PMTransition { transitionObj = "transition", transtionTime = 0.15f, quitExceptObj = new[] { "keep" } });
			fsm.AddState("Back", send);
			fsm.AddState("Load", new PMSceneTransition { sceneName = "Next", transtionTime = 0.09f, finishEvent = new FsmEvent("LOADED") });
			fsm.AddState("Check", new PMDataClassBoolTest { methodName = "IsScoreBonusTime", parameters = new FsmVar[0], trueEvent = new FsmEvent("YES"), falseEvent = new FsmEvent("NO") });
			fsm.AddState("No");
			fsm.AddState("Exit");
			foreach (string s in new[] { "Trans", "Back", "Load", "Check", "Exit" })
			{
				fsm.AddGlobalTransition(s.ToUpper(), s);
			}
			fsm.AddTransition("Trans", "FINISHED", "Idle");
			fsm.AddTransition("Load", "LOADED", "Idle");
			fsm.AddTransition("Check", "NO", "No");
			fsm.AddGlobalTransition("EXITGAME", "Exit");
			trans = Obj("Transition", "transition", false);
			popup = Obj("Popup", "popup");
			keep = Obj("Keep", "keep");
			GameObject back = new GameObject("back");
			back.AddComponent<BackEventAct>().fsmObjName = "storyboard";
			back.GetComponent<BackEventAct>().eventName = "LOAD";
			back.AddComponent<BackEventToggle>().toggleObjectName = "popup";
			overlay = new GameObject("overlay");
			UnityEngine.Object.DontDestroyOnLoad(overlay);
			overlay.AddComponent<SceneTransition>().textObj = new GameObject("text");
			overlay.GetComponent<SceneTransition>().textObj.transform.SetParent(overlay.transform);
		});
		UnityHost.Step();

		// A button sends its event to the main FSM; the transition starts, then quits all but the kept objects.
		GameObject button = new GameObject("button");
		button.AddComponent<ButtonToMainEvent>().eventName = "TRANS";
		button.GetComponent<ButtonToMainEvent>().ButtonAct();
		Assert.True(trans.activeSelf);
		UnityHost.RunSeconds(0.17f);
		Assert.False(popup.activeSelf);
		Assert.True(keep.activeSelf);
		Assert.Equal("Idle", fsm.ActiveStateName);

		// The back message: BackEventToggle restarts the popup, BackEventAct sends LOAD to the named FSM.
		fsm.SendEvent("BACK");
		Assert.True(popup.activeSelf);
		Assert.Equal("Load", fsm.ActiveStateName);
		Assert.True(overlay.activeSelf);
		// The overlay waits for the new scene's GameControl to report the load, then transtionTime.
		UnityHost.Step(6);
		Assert.Equal("Next", Application.loadedLevelName);
		Assert.True(overlay.activeSelf);
		UnityHost.Step();
		Assert.False(overlay.activeSelf);
		Assert.Equal("Idle", fsm.ActiveStateName);

		fsm.SendEvent("CHECK");
		Assert.Equal("No", fsm.ActiveStateName);

		// A result screen answers the back message with EXITGAME to the game's FSM.
		new GameObject("result").AddComponent<ResultVS>();
		GameControl.Instance.fsm = fsm;
		send.obj.Value = "result";
		fsm.SendEvent("BACK");
		Assert.Equal("Exit", fsm.ActiveStateName);
	}

	[Fact]
	public void ReflectionActions_ErrorCheckNamesTheWrongMethodParameterOrResult()
	{
		new GameObject("gc").AddComponent<GameControl>();
		FsmVar[] none = new FsmVar[0];
		FsmVar one = new FsmVar(1), obj = new FsmVar(typeof(GameObject), () => null);
		Assert.Equal("Method Name is invalid: Nope\n", new PMDataClassBoolTest { methodName = "Nope", parameters = none }.ErrorCheck());
		Assert.Equal("Method Name is invalid: Nope\n", new PMGameControlIntTest { methodName = "Nope", parameters = none }.ErrorCheck());
		Assert.StartsWith("Parameter count does not match method.\nMethod has 0 parameters.", new PMDataClassIntTest { methodName = "IsScoreBonusTime", parameters = new[] { one } }.ErrorCheck());
		Assert.Equal("Store Result is of the wrong type.\nIt should be of type: System.Boolean", new PMDataClassIntTest { methodName = "IsScoreBonusTime", parameters = none }.ErrorCheck());
		Assert.StartsWith("Store Result is of the wrong type.", new PMDataClassBoolTest { methodName = "SaveUserData", parameters = none }.ErrorCheck());
		Assert.Equal("", new PMDataClassBoolTest { methodName = "IsScoreBonusTime", parameters = none }.ErrorCheck());
		Assert.Equal("Parameters do not match method signature.\nParameter 2 (System.Int32) should be of type: UnityEngine.GameObject", new PMGameControlBoolTest { methodName = "GoalEvent", parameters = new[] { one, one } }.ErrorCheck());
		Assert.StartsWith("Parameters do not match method signature.\nParameter 1 (System.Int32)", new PMGameControlIntTest { methodName = "FieldItemActive", parameters = new[] { one, one, one, one } }.ErrorCheck());
		Assert.StartsWith("Store Result is of the wrong type.", new PMGameControlBoolTest { methodName = "GoalEvent", parameters = new[] { one, obj } }.ErrorCheck());
		Assert.StartsWith("Store Result is of the wrong type.", new PMGameControlIntTest { methodName = "GoalEvent", parameters = new[] { one, obj } }.ErrorCheck());

		// Run with a wrong name, the action logs, sends nothing and finishes.
		PlayMakerFSM fsm = new GameObject("fsm").AddComponent<PlayMakerFSM>();
		fsm.AddState("Test", new PMDataClassBoolTest { methodName = "Nope", parameters = none, falseEvent = new FsmEvent("NO") });
		fsm.AddState("Done");
		fsm.AddState("No");
		fsm.AddTransition("Test", "FINISHED", "Done");
		fsm.AddTransition("Test", "NO", "No");
		UnityHost.Step();
		Assert.Equal("Done", fsm.ActiveStateName);
	}
}
