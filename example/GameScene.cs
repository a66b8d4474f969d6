/*
 * Builds the scenes in code. Register binds index 0, "Start", to a lone StartFlag object and index
 * 1, "Game", to Build. Build lays out a top-down camera, the goal anchors and the tagged side
 * walls, then a storyboard FSM that runs Ready, Play and Result. It also makes two paddles that
 * reference each other, one puck, and the block generator with its inactive prefabs, curves,
 * barriers and tip tabs.
 */
using HutongGames.PlayMaker.Actions;
using UnityEngine;

/// <summary>
/// The editor's part: the scenes laid out as the game's scene files would hold them (the fewest
/// objects a Single match needs), and the storyboard the PlayMaker graph would hold.
/// </summary>
public static class GameScene
{
	public const float HalfWidth = 20f;

	public static void Register()
	{
		UnityHost.RegisterScene(0, "Start", () => new GameObject("StartFlag").AddComponent<StartFlag>());
		UnityHost.RegisterScene(1, "Game", Build);
	}

	public static void Build()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		// The camera looks straight down from y 100 with a half-height of 50, so the view spans z
		// -50 to 50; Program's Finger uses this size to turn world positions into screen
		// positions.
		cam.AddComponent<Camera>().orthographicSize = 50f;
		cam.transform.position = new Vector3(0, 100, 0);
		cam.transform.eulerAngles = new Vector3(90, 0, 0);
		new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();

		Anchor("FieldAnchor", Vector3.zero);
		// The goal anchors sit at z ±42, and Program's goal report looks for the puck past |z| >
		// 42.
		Anchor("leftAnchor", new Vector3(-HalfWidth, 0, -42));
		Anchor("rightAnchor", new Vector3(HalfWidth, 0, 42));
		// Contacts picks the "Wall" object whose x has the puck's sign, so each side needs its own
		// wall.
		Anchor("Wall", new Vector3(-HalfWidth, 0, 0)).name = "wallLeft";
		Anchor("Wall", new Vector3(HalfWidth, 0, 0)).name = "wallRight";

		GameObject storyboard = new GameObject("storyboard");
		PlayMakerFSM fsm = storyboard.AddComponent<PlayMakerFSM>();
		// Ready sends SelectSingleMode and then InitGameData to DataClass. FINISHED moves on to
		// Play, and Play's one transition is the time-over event to Result. Result's actions end
		// the game, update the single round and save the user data.
		fsm.AddState("Ready", Send("DataClass", "SelectSingleMode"), Send("DataClass", "InitGameData"));
		fsm.AddState("Play");
		fsm.AddState("Result", Send("DataClass", "GameEnd"), Send("DataClass", "SingleRoundDataUpdate"), Send("DataClass", "SaveUserData"));
		fsm.AddTransition("Ready", "FINISHED", "Play");
		fsm.AddTransition("Play", GameControl.TimeOverEvent, "Result");
		storyboard.AddComponent<GameControl>();
		new GameObject("TouchIDHandler").AddComponent<TouchIDHandler>();

		// Player 1 starts at z -32 and player 2 at 32, so player 1 defends the negative half.
		PaddleControl p1 = Paddle(0);
		PaddleControl p2 = Paddle(1);
		p1.oppPaddle = p2;
		p2.oppPaddle = p1;

		// The puck starts at z 15, in player 2's half.
		GameObject puck = Body("puck", "Puck", new Vector3(0, 0, 15));
		puck.AddComponent<CapsuleCollider>();
		puck.AddComponent<PuckControl>();
		puck.AddComponent<PuckPlayableAlloc>().prefabAnchor = Child(puck, "anchor").transform;
		puck.AddComponent<PuckIdentifier>();

		GameObject blocks = new GameObject("blockPrefabs");
		// The holder is inactive, so its prefabs stay out of play and out of FindObjectsOfType,
		// which skips inactive objects.
		blocks.SetActive(false);
		GameObject crash = Child(blocks, "blockCrash");
		FieldItemGenerator gen = new GameObject("FieldItemGenerator").AddComponent<FieldItemGenerator>();
		gen.genArea = Child(gen.gameObject, "genArea").AddComponent<BoxCollider>();
		// Items spawn over an area 30 by 40 units in x and z.
		gen.genArea.size = new Vector3(30, 1, 40);
		gen.normalBlockPrefab = Block(blocks, crash, "normalBlock", FieldItemEffectType.Normal);
		gen.freezeBlockPrefab = Block(blocks, crash, "freezeBlock", FieldItemEffectType.Freeze);
		gen.slowBlockPrefab = Block(blocks, crash, "slowBlock", FieldItemEffectType.Slow);
		gen.enlargerBlockPrefab = Block(blocks, crash, "enlargerBlock", FieldItemEffectType.Enlarger);
		gen.puckDoubleBlockPrefab = Block(blocks, crash, "puckDoubleBlock", FieldItemEffectType.AddPuck);
		gen.keepBlockPrefab = Block(blocks, crash, "keepBlock", FieldItemEffectType.Keeper);
		// The moving and rotating blocks reuse Normal's effect, and their curves start at 0.
		gen.horAnimBlockPrefab = Block(blocks, crash, "horAnimBlock", FieldItemEffectType.Normal);
		gen.rotateBlockPrefab = Block(blocks, crash, "rotateBlock", FieldItemEffectType.Normal);
		gen.normalBlockGenCurve = Curve(4, 2);
		gen.freezeItemGenCurve = Curve(1, 2);
		gen.slowItemGenCurve = Curve(1, 2);
		gen.enlargerItemDenCurve = Curve(1, 2);
		gen.puckDoubleGenCurve = Curve(0.5f, 2);
		gen.keeperGenCurve = Curve(0.5f, 2);
		gen.horAnimBlockGenCurve = Curve(0, 1);
		gen.rotateBlockGenCurve = Curve(0, 1);
		gen.defaultKeeperHp = Curve(0, 0);
		gen.fullItemCount = Curve(2, 4);
		// Two hidden barriers sit at the goal ends, z ±40, each with 3 hp against a block's 2.
		for (int i = 0; i < 2; i++)
		{
			GameObject barrier = Child(gen.gameObject, "barrier" + i);
			barrier.transform.position = new Vector3(0, 0, i == 0 ? -40 : 40);
			barrier.AddComponent<FieldItemBehaviour>().fullHp = 3;
			barrier.SetActive(false);
		}
		// Holds seven hidden tabs; DCTab.TabSelect shows one of them by index.
		GameObject tip = Child(gen.gameObject, "simpleTip");
		tip.AddComponent<DCTab>();
		for (int i = 0; i < 7; i++)
		{
			Child(tip, "tip" + i);
		}
		tip.SetActive(false);
	}

	/// <summary>
	/// Builds an action that sends the named event to the named object; Build's states list these.
	/// </summary>
	public static PMSendMessage Send(string obj, string eventName)
	{
		PMSendMessage action = new PMSendMessage();
		action.obj = obj;
		action.eventName = eventName;
		return action;
	}

	static GameObject Anchor(string tag, Vector3 pos)
	{
		GameObject obj = new GameObject(tag);
		obj.tag = tag;
		obj.transform.position = pos;
		return obj;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent.transform, false);
		return obj;
	}

	static GameObject Body(string name, string tag, Vector3 pos)
	{
		GameObject obj = Anchor(tag, pos);
		obj.name = name;
		obj.AddComponent<Rigidbody>();
		return obj;
	}

	static PaddleControl Paddle(int playerNum)
	{
		GameObject obj = Body("paddle" + (playerNum + 1), "Player", new Vector3(0, 0, playerNum == 0 ? -32 : 32));
		obj.AddComponent<SphereCollider>();
		PaddleControl pc = obj.AddComponent<PaddleControl>();
		pc.player = playerNum == 0 ? DCPlayerType.player1 : DCPlayerType.player2;
		PaddlePlayableAlloc alloc = obj.AddComponent<PaddlePlayableAlloc>();
		alloc.playerNum = playerNum;
		alloc.prefabAnchor = Child(obj, "anchor").transform;
		PaddleEffectAttach effect = obj.AddComponent<PaddleEffectAttach>();
		effect.playerNum = playerNum;
		effect.slowEffect = Child(obj, "slowEffect").AddComponent<DCAnimateClose>();
		effect.freezeEffect = Child(obj, "freezeEffect").AddComponent<DCAnimateClose>();
		obj.AddComponent<PaddleIdentifier>().playerNum = playerNum;
		return pc;
	}

	static GameObject Block(GameObject holder, GameObject crash, string name, FieldItemEffectType type)
	{
		GameObject obj = Child(holder, name);
		obj.tag = "FieldItem";
		// This radius of 2 is the block's share of Contacts' reach.
		obj.AddComponent<SphereCollider>().radius = 2f;
		FieldItemBehaviour fib = obj.AddComponent<FieldItemBehaviour>();
		fib.effectType = type;
		fib.fullHp = 2;
		fib.noHpAndDestroy = true;
		fib.isInstanceItem = true;
		fib.destoyPrefab = crash;
		return obj;
	}

	/// <summary>
	/// A straight line from first at x 0 to last at x 99; Curve(4, 2) gives 3 at 49.5.
	/// </summary>
	static AnimationCurve Curve(float first, float last)
	{
		return AnimationCurve.Linear(0, first, 99, last);
	}
}
