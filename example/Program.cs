using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays Unity's part for one Single match: loads the start scene and the game scene, feeds player
/// 1's finger and the contacts the physics engine would report, and prints what the game's classes
/// hold. Usage: Example [Easy|Normal|Hard|Hell]
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		int difficulty = DCDifficulty.Normal;
		if (args.Length > 0 && !TryDifficulty(args[0], out difficulty))
		{
			Console.Error.WriteLine("usage: Example [Easy|Normal|Hard|Hell]");
			return 2;
		}

		GameScene.Register();
		Application.LoadLevel(0);
		UnityHost.Step(3);

		GameData gd = DataClass.Instance.gameData;
		gd.currentDifficulty = difficulty;
		gd.currentGameTime = 60;
		Application.LoadLevel("Game");
		UnityHost.Step();
		gd.OnGoalEvent.OnAction += side => Console.WriteLine("{0,5:0.0}s  goal for player {1} at x = {2:0}: {3} - {4}", gd.currentGameTime - gd.LeftGameTime, side + 1,
			GameControl.Instance.puckList.Find(p => Mathf.Abs(p.transform.position.z) > 42).transform.position.x, gd.P1Score, gd.P2Score);

		PlayMakerFSM storyboard = GameObjectProvider.Instance.GetFSM("storyboard");
		HashSet<GameObject> seen = new HashSet<GameObject>();
		for (int frame = 0; storyboard.ActiveStateName != "Result" && frame < 100000; frame++)
		{
			foreach (GameObject item in FieldItemGenerator.Instance.itemList)
			{
				if (seen.Add(item))
				{
					Console.WriteLine("{0,5:0.0}s  item spawned: {1} at ({2:0}, {3:0})", gd.currentGameTime - gd.LeftGameTime, item.GetComponent<FieldItemBehaviour>().effectType, item.transform.position.x, item.transform.position.z);
				}
			}
			Finger();
			Contacts.Step();
			UnityHost.Step();
		}

		SingleGameRecord record = gd.currentSingleGameRecord;
		Console.WriteLine("result: {0} - {1} ({2}), total single score {3}", gd.P1Score, gd.P2Score, record.isLastRoundFailed ? "loss" : "win", (int)DataClass.Instance.userData.singleTotalScore);
		Console.WriteLine("single record ({0}): season {1}, round {2}, score {3}, best round {4}, best score {5}", args.Length > 0 ? args[0] : "Normal",
			record.currentSeasonNum + 1, record.lastRound + 1, (int)record.lastScore, (int)record.bestRound, (int)record.bestScore);
		Console.WriteLine("user data saved in {0}", Application.persistentDataPath);
		return UnityHost.Exceptions.Count == 0 ? 0 : 1;
	}

	static bool TryDifficulty(string arg, out int difficulty)
	{
		string[] names = { "easy", "normal", "hard", "hell" };
		difficulty = Array.IndexOf(names, arg.ToLowerInvariant());
		return difficulty >= 0;
	}

	/// <summary>
	/// Player 1's finger guards its goal line in front of the puck and strikes a puck that rests or
	/// leaves in its half, a little off centre so the shot goes at an angle.
	/// </summary>
	static void Finger()
	{
		Vector3 target = new Vector3(0, 0, -34);
		foreach (GameObject puck in GameControl.Instance.puckList)
		{
			Vector3 pos = puck.transform.position;
			if (pos.z < 0 && pos.z > -40)
			{
				target = puck.GetComponent<Rigidbody>().velocity.z > -30 ? pos + new Vector3(-1.5f, 0, 2) : new Vector3(pos.x + 1.5f, 0, -34);
			}
		}
		float pixelsPerUnit = Screen.height / (2f * Camera.main.orthographicSize);
		Vector2 screen = new Vector2(Screen.width / 2f + target.x * pixelsPerUnit, Screen.height / 2f + target.z * pixelsPerUnit);
		UnityHost.SetTouches(new Touch(0, screen, Input.touchCount == 0 ? TouchPhase.Began : TouchPhase.Moved));
	}
}
