using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
	static readonly AnimationCurve lin = AnimationCurve.Linear(0, 0, 1, 1);

	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent);
		return obj.AddComponent<T>();
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, actual.ToString());
	}

	[Fact]
	public void VisualAndHelperComponents_AnimateCountAndSwitchOverTime()
	{
		DCTimerNumberAnim timer = null;
		DCTextColorAnim tc = null;
		DCAlphaWaveAnim wave = null;
		DCSpriteSeqAnim seq = null;
		DCTextureTilingAnim tile = null;
		DCAnchorPositionAnim anchor = null;
		DCAddAnimOption option = null;
		DCSimpleDestroy hide = null, kill = null;
		GameObject target = new GameObject("target");
		int ends = 0;
		UnityHost.Build(() =>
		{
			timer = Add<DCTimerNumberAnim>("timer");
			timer.gameObject.AddComponent<Text>();
			timer.startTime = 3;
			timer.floatToFloor = timer.startWithEnable = true;
			timer.onTimeEnd.OnAction += () => ends++;
			tc = Add<DCTextColorAnim>("tc");
			tc.gameObject.AddComponent<Text>();
			tc.animCurve = lin;
			tc.endColor = Color.white;
			wave = Add<DCAlphaWaveAnim>("wave");
			wave.spriteArray = new[] { Add<Image>("a"), Add<Image>("b") };
			wave.alphaCurve = lin;
			wave.upColor = Color.white;
			seq = Add<DCSpriteSeqAnim>("seq");
			seq.sprite = seq.gameObject.AddComponent<SpriteRenderer>();
			seq.spriteSeq = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
			seq.animCurve = lin;
			tile = Add<DCTextureTilingAnim>("tile");
			tile.render = tile.gameObject.AddComponent<SpriteRenderer>();
			tile.speed = new Vector2(0.25f, 0);
			anchor = Add<DCAnchorPositionAnim>("anchor");
			anchor.gameObject.AddComponent<RectTransform>();
			anchor.pos2 = new Vector3(10, 0, 0);
			anchor.animCurve = lin;
			option = Add<Animation>("option").gameObject.AddComponent<DCAddAnimOption>();
			option.startAnim = "idle";
			option.startTime = 0.3f;
			option.speed = 2;
			hide = Add<DCSimpleDestroy>("hide");
			kill = Add<DCSimpleDestroy>("kill");
			hide.destroyTime = kill.destroyTime = 0.7f;
			hide.disableObject = true;
			DCSimpleEnable en = Add<DCSimpleEnable>("enable");
			en.targetObj = target;
			en.enableTarget = false;
		});
		Assert.Equal("3", timer.timeText.text);
		Assert.False(target.activeSelf);
		Assert.Equal(0.3f, option.animation["idle"].time);
		Assert.Equal(2, option.animation["idle"].speed);
		Assert.Equal("idle", option.animation.playingClip);
		UnityHost.RunSeconds(0.6f);
		Assert.Equal("3", timer.timeText.text);
		Assert.InRange(tc.text.color.r, 0.55f, 0.65f);
		Assert.InRange(wave.spriteArray[1].color.r, 0.5f, 0.51f);
		Assert.Same(seq.spriteSeq[2], seq.sprite.sprite);
		Assert.InRange(tile.render.material.GetTextureOffset("_MainTex").x, 0.14f, 0.16f);
		Assert.InRange(((RectTransform)anchor.transform).anchoredPosition3D.x, 5.5f, 6.5f);
		UnityHost.RunSeconds(0.2f);
		Assert.False(hide.gameObject.activeSelf);
		Assert.True(kill == null);
		UnityHost.RunSeconds(0.7f);
		Assert.Equal("2", timer.timeText.text);
		UnityHost.RunSeconds(2f);
		Assert.Equal("0", timer.timeText.text);
		Assert.Equal(1, ends);

		// Orientation, scale and sibling order follow their settings.
		Transform parent = new GameObject("parent").transform;
		DCWorldRotFix rot = Add<DCWorldRotFix>("rot", parent);
		DCWorldScaleFix scale = Add<DCWorldScaleFix>("scale", parent);
		DCSiblingControl sib = Add<DCSiblingControl>("sib", parent);
		DCRotateToForward fwd = Add<DCRotateToForward>("fwd");
		fwd.rotAnchor = new GameObject("arrow").transform;
		fwd.rotAnchor.SetParent(fwd.transform);
		parent.eulerAngles = new Vector3(0, 90, 0);
		parent.localScale = new Vector3(2, 2, 2);
		for (int i = 0; i < 8; i++)
		{
			fwd.transform.position += new Vector3(1, 0, 0);
			UnityHost.Step();
		}
		Near(Vector3.forward, rot.transform.rotation * Vector3.forward);
		Assert.Equal(1, scale.transform.lossyScale.x, 3);
		Assert.Equal(sib.transform, parent.GetChild(0));
		Assert.Equal(1, (fwd.rotAnchor.rotation * Vector3.forward).x, 3);

		// Animation and collision hooks.
		GameObject wall = new GameObject("wall");
		Animator wallAnim = wall.AddComponent<Animator>();
		wall.AddComponent<WallBehaviour>();
		DCActionInAnim act = wall.AddComponent<DCActionInAnim>();
		DCObject dco = wall.AddComponent<DCObject>();
		act.objAnim = new[] { new DCActionInAnim.ObjectToAnimation { obj = option.gameObject, animName = "hit" } };
		act.particleObj = new[] { wall.AddComponent<ParticleSystem>() };
		bool ended = false;
		dco.OnActionEnd.OnAction += () => ended = true;
		UnityHost.Step();
		GameObject puck = new GameObject("puck");
		puck.tag = "Puck";
		Collision col = new Collision { gameObject = puck, contacts = new[] { new ContactPoint(new Vector3(1, 0, 2), Vector3.right) } };
		wall.SendMessage("OnCollisionEnter", col);
		wall.SendMessage("PopHitPtc", col);
		act.playAnimOfObject(0);
		act.particlePlay(0);
		act.sendActionEnd();
		Assert.Equal("hit", wallAnim.currentState);
		Assert.Contains(Resources.FindObjectsOfTypeAll<Transform>(), t => t.name.StartsWith("hitPtc") && t.gameObject.activeSelf && t.position == new Vector3(1, 0, 2));
		Assert.Equal("hit", option.animation.playingClip);
		Assert.True(act.particleObj[0].isPlaying);
		Assert.True(ended);
		CamControl cam = wall.AddComponent<CamControl>();
		cam.camAnimator = wallAnim;
		CamControl.Instance.StartAnim("shake");
		Assert.Equal("shake", wallAnim.currentState);
	}

	[Fact]
	public void MotionComponents_SetDragVelocityAndFollowTargets()
	{
		new GameObject("l").tag = "leftAnchor";
		new GameObject("r").tag = "rightAnchor";
		GameObject.FindGameObjectWithTag("rightAnchor").transform.position = new Vector3(20, 0, 0);
		DCAddDrag drag = null;
		DCAddDragByTime byTime = null;
		DCAddVelocity vel = null;
		PositionTrail trail = null;
		Rigidbody goal = Add<Rigidbody>("goal");
		goal.position = new Vector3(0, 0, 10);
		UnityHost.Build(() =>
		{
			drag = Add<Rigidbody>("drag").gameObject.AddComponent<DCAddDrag>();
			drag.initDrag = 0.5f;
			drag.drag = 3;
			drag.angularDrag = drag.initAngularDrag = -1;
			drag.useX = true;
			drag.posX = 5;
			drag.tolerance = 0.5f;
			byTime = Add<Rigidbody>("byTime").gameObject.AddComponent<DCAddDragByTime>();
			byTime.drag = 2;
			byTime.time = 0.2f;
			vel = Add<Rigidbody>("vel").gameObject.AddComponent<DCAddVelocity>();
			vel.gameObject.AddComponent<VelocityBoost>();
			vel.initVelocity = true;
			vel.power = new Vector3(0, 0, 60);
			trail = Add<PositionTrail>("trail");
			trail.target = goal.transform;
			trail.speed = 30;
			Add<Rigidbody>("rtrail").gameObject.AddComponent<RigidbodyTrail>().target = goal;
		});
		Rigidbody line = Add<Rigidbody>("line");
		line.gameObject.AddComponent<LineBlockMoveAnim>().animSide = true;
		Rigidbody paddle = Add<Rigidbody>("paddle");
		paddle.isKinematic = true;
		paddle.gameObject.AddComponent<PaddleVelocityUpdate>();
		UnityHost.Step();
		Assert.Equal(1, vel.rigidbody.velocity.z, 3);
		vel.GetComponent<VelocityBoost>().sw = true;
		goal.position = new Vector3(0, 0, 20);
		paddle.transform.position = new Vector3(0, 0, 0.5f);
		UnityHost.Step();
		Assert.Equal(2, vel.rigidbody.velocity.z, 3);
		Assert.Equal(15, trail.transform.position.z, 3);
		Assert.InRange(Find<Rigidbody>("rtrail").position.z, 8.5f, 9.2f);
		Assert.Equal(0.5f, paddle.velocity.z, 3);
		Assert.Equal(0.5f, drag.rigidbody.drag);
		drag.transform.position = new Vector3(5.2f, 0, 0);
		UnityHost.RunSeconds(0.2f);
		Assert.Equal(3, drag.rigidbody.drag);
		Assert.Equal(0.05f, drag.rigidbody.angularDrag);
		Assert.Equal(2, byTime.rigidbody.drag);
		UnityHost.RunSeconds(1f);
		Assert.InRange(line.position.x, 5, 17);
		Assert.False(line.GetComponent<LineBlockMoveAnim>().animSide);
	}

	[Fact]
	public void ScreenAndDataHelpers_FitPlaceAndLookUp()
	{
		UnityHost.SetScreen(600, 800, 320);
		Transform bg = Add<BGScaleByResolution>("bg").transform;
		Transform field = Add<FieldScaleByResolution>("field").transform;
		XScaleModifayer x = Add<XScaleModifayer>("x");
		PhysicalDragThreshold drag = Add<UnityEngine.EventSystems.EventSystem>("es").gameObject.AddComponent<PhysicalDragThreshold>();
		UnityHost.Step();
		Near(new Vector3(180, 240, 1), bg.localScale);
		Near(new Vector3(180, 1, 240), field.localScale);
		Assert.Equal(60, x.transform.localScale.x, 3);
		Assert.Equal(62, drag.GetComponent<UnityEngine.EventSystems.EventSystem>().pixelDragThreshold);

		Camera cam = Add<Camera>("cam");
		cam.orthographicSize = 5;
		cam.transform.position = new Vector3(0, 0, -10);
		cam.gameObject.tag = "MainCamera";
		x.transform.ScreenPlacement(ScreenPosition.UpperRight, new Vector2(60, 0));
		Near(new Vector3(3, 5, 0), x.transform.position);

		// Transform helpers keep a prefab's copy as the only child.
		GameObject prefab = new GameObject("item");
		Transform holder = new GameObject("holder").transform;
		Transform first = holder.FillObject(prefab);
		new GameObject("other").transform.SetParent(holder);
		first.localPosition = Vector3.one;
		Assert.Same(first, holder.FillObject(prefab, true));
		Assert.True(Vector3.zero == first.localPosition);
		UnityHost.Step();
		Assert.Equal(1, holder.childCount);

		// A textured object gets its own material.
		SpriteRenderer r = Add<SpriteRenderer>("tex");
		Material shared = r.material;
		SA_Texture tex = r.gameObject.AddComponent<SA_Texture>();
		tex.texture = new Texture2D(2, 2);
		Assert.Null(shared.mainTexture);
		Assert.Same(tex.texture, r.material.mainTexture);

		SSpritedNameVal s = new SSpritedNameVal { spriteAssetPath = "Assets/Resources/Icons/a.png", val = 3 };
		Assert.Equal("a", new SSprite(s.spriteAssetPath).GetSprite().name);
		Assert.Equal("Icons/a", s.GetSSpritedName().Path);
		List<DCStringIntPair> pairs = new List<DCStringIntPair> { new DCStringIntPair("a", 1), new DCStringIntPair("b", 2) };
		Assert.Equal(1, DCPair<string, int>.IndexOf(new List<DCPair<string, int>>(pairs), "b"));
		Assert.Equal(2, DCStringIntPair.GetValue(pairs, "b"));
		Assert.Equal(-1, DCStringIntPair.GetValue(pairs, "c"));

		// Observed values: one call per handler, range limits clamp.
		List<int> seen = new List<int>();
		ObsIntRange range = ObsIntRange.op_Implicit(0, 10);
		range.OnAction += seen.Add;
		range.OnAction += seen.Add;
		range.VAL = 15;
		range.VAL = -3;
		Assert.Equal(new[] { 10, 0 }, seen);
		ObsFloat f = new ObsFloat();
		float last = 0;
		f.OnAction += v => last += 100;
		f.JustAction += v => last += v;
		f.VAL = 2.5f;
		Assert.Equal(2.5f, last);
		RangeCurve rc = new RangeCurve { minRange = AnimationCurve.Linear(0, 1, 1, 2), maxRange = AnimationCurve.Linear(0, 1.5f, 1, 2) };
		Assert.Equal(2, rc.RangeEvaluate(1));
	}
}
