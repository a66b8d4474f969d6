using System.Reflection;
using UnityEngine;
using Xunit;

public class FieldItemTests : GameTest
{
	static readonly AnimationCurve zero = AnimationCurve.Linear(0, 0, 99, 0);

	/// <summary>
	/// The example's generator drawing only the kinds given weight here; the puck rests far from the
	/// spawn area.
	/// </summary>
	static FieldItemGenerator Generator(string curve, AnimationCurve weight)
	{
		FieldItemGenerator gen = FieldItemGenerator.Instance;
		foreach (FieldInfo f in typeof(FieldItemGenerator).GetFields())
		{
			if (f.Name.Contains("Gen") || f.Name.Contains("Den"))
			{
				f.SetValue(gen, f.Name == curve ? weight : zero);
			}
		}
		gen.noItemWeight = 0;
		Find<Rigidbody>("puck").position = new Vector3(0, 0, -39);
		return gen;
	}

	static void HitBy(GameObject item, int times)
	{
		for (int i = 0; i < times; i++)
		{
			MatchTests.Hit(item, Find<Rigidbody>("puck").gameObject, Vector3.forward);
			UnityHost.Step(4);
		}
	}

	[Fact]
	public void FieldItems_SpawnWithTipOnceBreakOnHitsAndFreezeUntilTime()
	{
		LoadSingleMatch(DCDifficulty.Normal);
		FieldItemGenerator gen = Generator("freezeItemGenCurve", AnimationCurve.Linear(0, 1, 99, 1));
		PaddleControl ai = Find<PaddleControl>("paddle2");
		GameObject tip = GameObjectProvider.Instance.GetObject("simpleTip"), freeze = ai.GetComponent<PaddleEffectAttach>().freezeEffect.gameObject;
		UnityHost.RunSeconds(3.1f);
		GameObject item = Assert.Single(gen.itemList);
		Assert.Equal(FieldItemEffectType.Freeze, item.GetComponent<FieldItemBehaviour>().effectType);
		Assert.True(tip.activeSelf && tip.transform.GetChild(3).gameObject.activeSelf);
		Assert.Equal(1, DataClass.Instance.userData.GetFlag("i-freeze"));

		// Two puck hits after player 1's shot break it and freeze player 2's paddle for 3 seconds.
		HitBy(item, 1);
		Assert.True(item != null);
		HitBy(item, 1);
		Assert.True(item == null);
		Assert.Equal(0f, ai.effectSpeed);
		Assert.True(freeze.activeSelf);
		tip.SetActive(false);
		UnityHost.RunSeconds(3);
		Assert.Equal(1f, ai.effectSpeed);
		Assert.False(freeze.activeSelf);
		// The next block of the same kind shows no tip.
		Assert.NotEmpty(gen.itemList);
		Assert.False(tip.activeSelf);
	}

	[Fact]
	public void GetGenItemType_FollowsRoundCurvesWithOneDoublePuckAtMost()
	{
		LoadSingleMatch(DCDifficulty.Normal);
		FieldItemGenerator gen = Generator("puckDoubleGenCurve", AnimationCurve.Linear(0, 0, 10, 1));
		gen.normalBlockGenCurve = AnimationCurve.Linear(0, 1, 10, 0);
		Assert.Equal(1, gen.GetGenItemType(0));
		Assert.Equal(5, gen.GetGenItemType(10));
		gen.itemList.Add((GameObject)Object.Instantiate(gen.puckDoubleBlockPrefab));
		Assert.Equal(1, gen.GetGenItemType(10));
		gen.puckDoubleGenCurve = zero;
		gen.noItemWeight = 10;
		Assert.Equal(0, gen.GetGenItemType(10));
	}

	[Fact]
	public void IsItemOverState_CapsByRoundCurvePlusSeasonAndSpawnWaitsForAClearSpot()
	{
		GameData gd = LoadSingleMatch(DCDifficulty.Normal);
		FieldItemGenerator gen = Generator("normalBlockGenCurve", AnimationCurve.Linear(0, 1, 99, 1));
		gen.fullItemCount = AnimationCurve.Linear(0, 1, 10, 2);
		gen.genArea.size = Vector3.zero;
		UnityHost.RunSeconds(6);
		Assert.Single(gen.itemList);
		gd.currentRoundNum = 10;
		UnityHost.RunSeconds(1.1f);
		Assert.Equal(2, gen.itemList.Count);

		// One more with the next season, but not while a puck is within 10 units of the spot.
		gd.currentSeasonData = DataClass.Instance.userData.seasonData[1];
		Rigidbody puck = Find<Rigidbody>("puck");
		puck.position = new Vector3(0, 0, 9);
		UnityHost.RunSeconds(3);
		Assert.Equal(2, gen.itemList.Count);
		puck.position = new Vector3(0, 0, 11);
		UnityHost.RunSeconds(1.1f);
		Assert.Equal(3, gen.itemList.Count);
		UnityHost.RunSeconds(2);
		Assert.Equal(3, gen.itemList.Count);
	}

	[Fact]
	public void FieldItemActive_FreezeOverSlowEnlargeExtraPuckAndKeeperBarrier()
	{
		GameData gd = LoadSingleMatch(DCDifficulty.Normal);
		GameControl gc = GameControl.Instance;
		PaddleControl ai = Find<PaddleControl>("paddle2");
		// A freeze over a slow: the thaw gives the slow speed back, the slow's end the full speed.
		gc.FieldItemActive(FieldItemEffectType.Slow, 0, Vector3.zero, Vector3.zero);
		gc.FieldItemActive(FieldItemEffectType.Freeze, 0, Vector3.zero, Vector3.zero);
		Assert.Equal(new[] { 0f, 0f }, new[] { ai.speed, ai.effectSpeed });
		UnityHost.RunSeconds(3.1f);
		Assert.Equal(new[] { 5f, 0.5f }, new[] { ai.speed, ai.effectSpeed });
		UnityHost.RunSeconds(2);
		Assert.Equal(new[] { 40f, 1f }, new[] { ai.speed, ai.effectSpeed });

		// The enlarger grows the hitter's own paddle by half, until its time is up.
		gc.enlargerTime = 1;
		gc.FieldItemActive(FieldItemEffectType.Enlarger, 1, Vector3.zero, Vector3.zero);
		UnityHost.RunSeconds(0.9f);
		Assert.Equal(1.5f, ai.transform.localScale.x);
		UnityHost.RunSeconds(1);
		Assert.Equal(1f, ai.transform.localScale.x);

		// An extra puck moves on with the hit; its goal takes it out of play and the rally goes on.
		gc.FieldItemActive(FieldItemEffectType.AddPuck, 0, new Vector3(5, 0, 0), new Vector3(0, 0, 50));
		GameObject extra = gc.puckList[1];
		UnityHost.Step(60);
		Assert.Equal(1, gd.P1Score);
		Assert.True(extra == null);
		Assert.Single(gc.puckList);

		// The keeper barrier guards the hitter's goal; a second keeper refills its hit points.
		GameObject barrier = GameObjectProvider.Instance.GetObject("barrier0");
		gc.FieldItemActive(FieldItemEffectType.Keeper, 0, Vector3.zero, Vector3.zero);
		Assert.True(barrier.activeSelf);
		HitBy(barrier, 2);
		gc.FieldItemActive(FieldItemEffectType.Keeper, 0, Vector3.zero, Vector3.zero);
		HitBy(barrier, 2);
		Assert.True(barrier.activeSelf);
		HitBy(barrier, 1);
		Assert.False(barrier.activeSelf);
	}
}
