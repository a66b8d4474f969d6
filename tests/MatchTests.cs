using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : GameTest
{
	static Text majorText, minorText, timeText, roundText;
	static GameObject warn, bonus;

	/// <summary>
	/// A finger on the screen over world (x, z) of the game camera.
	/// </summary>
	internal static Touch Finger(int id, float x, float z, TouchPhase phase)
	{
		return new Touch(id, new Vector2(540 + x * 19.2f, 960 + z * 19.2f), phase);
	}

	/// <summary>
	/// The collision the physics engine sends receiver when other hits it with that contact normal.
	/// </summary>
	internal static void Hit(GameObject receiver, GameObject other, Vector3 normal, Vector3 relVelocity = default(Vector3))
	{
		receiver.SendMessage("OnCollisionEnter", new Collision { gameObject = other, collider = other.GetComponent<Collider>(), relativeVelocity = relVelocity, contacts = new[] { new ContactPoint(receiver.transform.position, normal) } });
	}

	static void Hud()
	{
		GameScene.Build();
		ScoreUI score = new GameObject("score").AddComponent<ScoreUI>();
		score.majorScoreText = majorText = Kid(score.gameObject, "major").AddComponent<Text>();
		score.minorScoreText = minorText = Kid(score.gameObject, "minor").AddComponent<Text>();
		TimeUI time = new GameObject("time").AddComponent<TimeUI>();
		time.timeText = new[] { timeText = Kid(time.gameObject, "timeText").AddComponent<Text>() };
		time.timeWarnEffect = warn = new GameObject("warn");
		RoundNumUI round = new GameObject("round").AddComponent<RoundNumUI>();
		round.roundNumText = roundText = Kid(round.gameObject, "roundText").AddComponent<Text>();
		round.gameObject.SetActive(false);
		new GameObject("bonus").AddComponent<ScoreBonusMark>().scoreBonusMark = bonus = new GameObject("mark");
		new GameObject("simule").AddComponent<GameSimule>();
	}

	[Fact]
	public void SingleMatch_TouchAndAiPaddlesGoalsHudAndTimeOver()
	{
		// The last match was VS; the storyboard selects Single.
		DataClass.Instance.gameData.currentGameMode = DCGameMode.Vs;
		DataClass.Instance.gameData.scoreBonusFlag = true;
		UnityHost.RegisterScene(1, "Game", Hud);
		GameData gd = LoadSingleMatch(DCDifficulty.Normal, 6);
		PlayMakerFSM story = Find<PlayMakerFSM>("storyboard");
		// The round panel opens once the match plays.
		roundText.transform.parent.gameObject.SetActive(true);
		Rigidbody p1 = Find<Rigidbody>("paddle1"), p2 = Find<Rigidbody>("paddle2"), puck = Find<Rigidbody>("puck");
		Assert.Equal(DCGameMode.Single, gd.currentGameMode);
		Assert.Equal("Play", story.ActiveStateName);
		Assert.Equal(new[] { "1-1", "6", "0", "0" }, new[] { roundText.text, timeText.text, majorText.text, minorText.text });
		Assert.True(bonus.activeSelf);
		Assert.False(warn.activeSelf);

		// The finger drives player 1's paddle and can't take it past the centre line.
		UnityHost.SetTouches(Finger(0, 5, -20, TouchPhase.Began));
		UnityHost.Step(20);
		Assert.True(Vector3.Distance(p1.position, new Vector3(5, 0, -20)) < 0.1f, p1.position.ToString());
		UnityHost.SetTouches(Finger(0, 5, 20, TouchPhase.Moved));
		UnityHost.Step(20);
		Assert.InRange(p1.position.z, -1f, 0f);
		// The AI strikes the resting puck in its half.
		Assert.True(p2.position.z < 30, p2.position.ToString());

		puck.position = new Vector3(0, 0, 43);
		puck.velocity = new Vector3(0, 0, 10);
		UnityHost.Step();
		Assert.Equal("1", majorText.text);
		Find<GameSimule>("simule").ButtonAct_P2Goal();
		Assert.Equal("1", minorText.text);
		UnityHost.RunSeconds(1.1f);
		Assert.Equal(new Vector3(0, 0, 15), puck.position);
		Assert.True(warn.activeSelf);

		UnityHost.RunSeconds(5);
		Assert.Equal("Result", story.ActiveStateName);
		Assert.Equal("0", timeText.text);
		Assert.False(gd.isInGame);
		Assert.False(p1.GetComponent<PaddleControl>().isControl);
	}

	[Fact]
	public void Puck_GoalsOnceSpeedCapResetAndPaddleWallBoosts()
	{
		GameData gd = LoadSingleMatch(DCDifficulty.Normal);
		Rigidbody puck = Find<Rigidbody>("puck");
		// Past -42 is player 2's goal, counted once; the puck comes back on player 2's side of the centre.
		puck.position = new Vector3(0, 0, -43);
		puck.velocity = new Vector3(0, 0, -10);
		UnityHost.Step(5);
		Assert.Equal(new[] { 0, 1 }, new[] { gd.P1Score, gd.P2Score });
		UnityHost.RunSeconds(1);
		Assert.Equal(new Vector3(0, 0, -15), puck.position);

		puck.velocity = new Vector3(0, 0, 300);
		UnityHost.Step();
		Assert.Equal(200f, puck.velocity.magnitude, 3);

		// A sideways paddle hit in player 2's half sends the puck back toward the centre by 20, plus
		// the normal times 20 at Normal; the puck remembers the paddle.
		puck.position = new Vector3(0, 0, 10);
		puck.velocity = Vector3.zero;
		Hit(puck.gameObject, Find<Rigidbody>("paddle2").gameObject, Vector3.right);
		Assert.Equal(new Vector3(20, 0, -20), puck.velocity);
		Assert.Equal(1, puck.GetComponent<PuckIdentifier>().lastHitPaddleId);
		puck.velocity = new Vector3(-10, 0, 10);
		Hit(puck.gameObject, GameObject.FindGameObjectsWithTag("Wall")[0], Vector3.right);
		Assert.Equal(new Vector3(-10, 0, 12), puck.velocity);
	}

	[Fact]
	public void AiPaddle_DefendsThenRecoilsFromPuckHit()
	{
		LoadSingleMatch(DCDifficulty.Normal);
		PaddleControl ai = Find<PaddleControl>("paddle2");
		Rigidbody rb = ai.GetComponent<Rigidbody>(), puck = Find<Rigidbody>("puck");
		// A puck in player 1's half: the AI keeps to its defence line, 9 units in front of its limit
		// at Normal, pulled toward the centre on x.
		puck.position = new Vector3(10, 0, -20);
		UnityHost.RunSeconds(2);
		Assert.True(Vector3.Distance(rb.position, new Vector3(7, 0, ai.maxPos.y - 9)) <= 1, rb.position.ToString());

		Hit(ai.gameObject, puck.gameObject, Vector3.forward, new Vector3(0, 0, 90));
		Assert.False(ai.isControl);
		Assert.Equal(new Vector3(0, 0, 30), rb.velocity);
		UnityHost.RunSeconds(0.15f);
		Assert.Equal(Vector3.zero, rb.velocity);
		UnityHost.RunSeconds(ai.coolTime);
		Assert.True(ai.isControl);
	}
}
