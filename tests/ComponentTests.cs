using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
	/// <summary>
	/// The identity curve makes each curve-driven value equal to its normalised time, so at 0.6 s
	/// an animation is 60% of the way through.
	/// </summary>
	static readonly AnimationCurve lin = AnimationCurve.Linear(0, 0, 1, 1);

	/// <summary>
	/// Passes when the vectors are within 0.001 of each other, and shows the actual value if the
	/// check fails.
	/// </summary>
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
		UnityHost.Build(() =>
		{
			timer = new GameObject("timer").AddComponent<DCTimerNumberAnim>();
			timer.gameObject.AddComponent<Text>();
			timer.startTime = 3;
			timer.floatToFloor = timer.startWithEnable = true;
			tc = new GameObject("tc").AddComponent<DCTextColorAnim>();
			tc.gameObject.AddComponent<Text>();
			tc.animCurve = lin;
			tc.endColor = Color.white;
			wave = new GameObject("wave").AddComponent<DCAlphaWaveAnim>();
			wave.spriteArray = new[] { new GameObject("a").AddComponent<Image>(), new GameObject("b").AddComponent<Image>() };
			wave.alphaCurve = lin;
			wave.upColor = Color.white;
			seq = new GameObject("seq").AddComponent<DCSpriteSeqAnim>();
			seq.sprite = seq.gameObject.AddComponent<SpriteRenderer>();
			seq.spriteSeq = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
			seq.animCurve = lin;
			tile = new GameObject("tile").AddComponent<DCTextureTilingAnim>();
			tile.render = tile.gameObject.AddComponent<SpriteRenderer>();
			tile.speed = new Vector2(0.25f, 0);
			anchor = new GameObject("anchor").AddComponent<DCAnchorPositionAnim>();
			anchor.gameObject.AddComponent<RectTransform>();
			anchor.pos2 = new Vector3(10, 0, 0);
			anchor.animCurve = lin;
			option = new GameObject("option").AddComponent<Animation>().gameObject.AddComponent<DCAddAnimOption>();
			option.startAnim = "idle";
			option.speed = 2;
			hide = new GameObject("hide").AddComponent<DCSimpleDestroy>();
			kill = new GameObject("kill").AddComponent<DCSimpleDestroy>();
			hide.destroyTime = kill.destroyTime = 0.7f;
			hide.disableObject = true;
			DCSimpleEnable en = new GameObject("enable").AddComponent<DCSimpleEnable>();
			en.targetObj = target;
			en.enableTarget = false;
		});
		// DCSimpleEnable with enableTarget false has already turned the target off by the time
		// Build returns.
		Assert.False(target.activeSelf);
		// Option speed 2 is applied to the "idle" clip at start.
		Assert.Equal(2, option.animation["idle"].speed);
		UnityHost.RunSeconds(0.6f);
		// The timer starting at 3 reads "3" at 0.6 s and "2" at 1.5 s.
		Assert.Equal("3", timer.timeText.text);
		Assert.InRange(tc.text.color.r, 0.55f, 0.65f);
		Assert.InRange(wave.spriteArray[1].color.r, 0.5f, 0.51f);
		// Four sprites at 0.6 s give index floor(0.6 × 4) = 2.
		Assert.Same(seq.spriteSeq[2], seq.sprite.sprite);
		// Tiling at 0.25 per second gives an offset of 0.15 after 0.6 s, and the anchor at 60% of
		// the way to x = 10 is at 6.
		Assert.InRange(tile.render.material.GetTextureOffset("_MainTex").x, 0.14f, 0.16f);
		Assert.InRange(((RectTransform)anchor.transform).anchoredPosition3D.x, 5.5f, 6.5f);
		UnityHost.RunSeconds(0.2f);
		// At 0.8 s both have passed their 0.7 s. hide is only deactivated, while kill is
		// destroyed, which Unity's overloaded == reports as null.
		Assert.False(hide.gameObject.activeSelf);
		Assert.True(kill == null);
		UnityHost.RunSeconds(0.7f);
		Assert.Equal("2", timer.timeText.text);

		// Orientation, scale and sibling order follow their settings.
		Transform parent = new GameObject("parent").transform;
		DCWorldRotFix rot = Kid(parent.gameObject, "rot").AddComponent<DCWorldRotFix>();
		DCWorldScaleFix scale = Kid(parent.gameObject, "scale").AddComponent<DCWorldScaleFix>();
		DCSiblingControl sib = Kid(parent.gameObject, "sib").AddComponent<DCSiblingControl>();
		DCRotateToForward fwd = new GameObject("fwd").AddComponent<DCRotateToForward>();
		fwd.rotAnchor = new GameObject("arrow").transform;
		fwd.rotAnchor.SetParent(fwd.transform);
		// The parent is turned 90° about y and scaled ×2. The fixes must still keep world forward,
		// a world x scale of 1, and the sibling-control child (added third) at index 0.
		parent.eulerAngles = new Vector3(0, 90, 0);
		parent.localScale = new Vector3(2, 2, 2);
		// Eight steps of +1 in x give fwd a velocity along +x, which its arrow must face.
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
		act.objAnim = new[] { new DCActionInAnim.ObjectToAnimation { obj = option.gameObject, animName = "hit" } };
		bool ended = false;
		wall.AddComponent<DCObject>().OnActionEnd.OnAction += () => ended = true;
		UnityHost.Step();
		GameObject puck = new GameObject("puck");
		puck.tag = "Puck";
		// The puck-tagged contact at (1, 0, 2) should make the wall play "hit" and leave an active
		// hit particle object at that point.
		Collision col = new Collision { gameObject = puck, contacts = new[] { new ContactPoint(new Vector3(1, 0, 2), Vector3.right) } };
		wall.SendMessage("OnCollisionEnter", col);
		wall.SendMessage("PopHitPtc", col);
		act.playAnimOfObject(0);
		act.sendActionEnd();
		Assert.Equal("hit", wallAnim.currentState);
		Assert.Contains(Resources.FindObjectsOfTypeAll<Transform>(), t => t.name.StartsWith("hitPtc") && t.gameObject.activeSelf && t.position == new Vector3(1, 0, 2));
		Assert.Equal("hit", option.animation.playingClip);
		Assert.True(ended);
		// CamControl.Instance resolves to the component just added, so StartAnim drives the wall's
		// Animator.
		wall.AddComponent<CamControl>().camAnimator = wallAnim;
		CamControl.Instance.StartAnim("shake");
		Assert.Equal("shake", wallAnim.currentState);
	}

	[Fact]
	public void MotionComponents_SetDragVelocityAndFollowTargets()
	{
		// The line block moves between these anchors at x = 0 and x = 20. After a second it lies
		// between 5 and 17 with its side flag flipped.
		new GameObject("l").tag = "leftAnchor";
		new GameObject("r").tag = "rightAnchor";
		GameObject.FindGameObjectWithTag("rightAnchor").transform.position = new Vector3(20, 0, 0);
		DCAddDrag drag = null;
		DCAddDragByTime byTime = null;
		DCAddVelocity vel = null;
		PositionTrail trail = null;
		Rigidbody goal = new GameObject("goal").AddComponent<Rigidbody>();
		goal.position = new Vector3(0, 0, 10);
		UnityHost.Build(() =>
		{
			drag = new GameObject("drag").AddComponent<Rigidbody>().gameObject.AddComponent<DCAddDrag>();
			drag.initDrag = 0.5f;
			drag.drag = 3;
			// With angular drag values of -1, the body keeps 0.05 (Unity's default), as checked
			// after the drag switch.
			drag.angularDrag = drag.initAngularDrag = -1;
			drag.useX = true;
			drag.posX = 5;
			// The drag is initDrag 0.5 until x is within 0.5 of 5. Moving to 5.2 switches it to 3.
			drag.tolerance = 0.5f;
			byTime = new GameObject("byTime").AddComponent<Rigidbody>().gameObject.AddComponent<DCAddDragByTime>();
			byTime.drag = 2;
			byTime.time = 0.2f;
			vel = new GameObject("vel").AddComponent<Rigidbody>().gameObject.AddComponent<DCAddVelocity>();
			vel.gameObject.AddComponent<VelocityBoost>();
			vel.initVelocity = true;
			vel.power = new Vector3(0, 0, 60);
			trail = new GameObject("trail").AddComponent<PositionTrail>();
			trail.target = goal.transform;
			trail.speed = 30;
			new GameObject("rtrail").AddComponent<Rigidbody>().gameObject.AddComponent<RigidbodyTrail>().target = goal;
		});
		Rigidbody line = new GameObject("line").AddComponent<Rigidbody>();
		line.gameObject.AddComponent<LineBlockMoveAnim>().animSide = true;
		Rigidbody paddle = new GameObject("paddle").AddComponent<Rigidbody>();
		paddle.isKinematic = true;
		paddle.gameObject.AddComponent<PaddleVelocityUpdate>();
		UnityHost.Step();
		// One step with power 60 gives a velocity of 1 along z. After the boost switch turns on,
		// the next step gives 2.
		Assert.Equal(1, vel.rigidbody.velocity.z, 3);
		vel.GetComponent<VelocityBoost>().sw = true;
		goal.position = new Vector3(0, 0, 20);
		// The kinematic paddle moves 0.5 in z between steps and is expected to report a z velocity
		// of 0.5.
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
		// The screen is 600 × 800, a 3 : 4 ratio, which both scaled backgrounds keep (180 : 240).
		// The event system's drag threshold becomes 62.
		UnityHost.SetScreen(600, 800, 320);
		Transform bg = new GameObject("bg").AddComponent<BGScaleByResolution>().transform;
		Transform field = new GameObject("field").AddComponent<FieldScaleByResolution>().transform;
		XScaleModifayer x = new GameObject("x").AddComponent<XScaleModifayer>();
		PhysicalDragThreshold drag = new GameObject("es").AddComponent<UnityEngine.EventSystems.EventSystem>().gameObject.AddComponent<PhysicalDragThreshold>();
		UnityHost.Step();
		Near(new Vector3(180, 240, 1), bg.localScale);
		Near(new Vector3(180, 1, 240), field.localScale);
		Assert.Equal(60, x.transform.localScale.x, 3);
		Assert.Equal(62, drag.GetComponent<UnityEngine.EventSystems.EventSystem>().pixelDragThreshold);

		Camera cam = new GameObject("cam").AddComponent<Camera>();
		cam.orthographicSize = 5;
		cam.transform.position = new Vector3(0, 0, -10);
		cam.gameObject.tag = "MainCamera";
		// The orthographic size of 5 spans 800 px over 10 units, so 60 px is 0.75 units. The right
		// edge at 3.75 moves in to x = 3, and the top edge is y = 5.
		x.transform.ScreenPlacement(ScreenPosition.UpperRight, new Vector2(60, 0));
		Near(new Vector3(3, 5, 0), x.transform.position);

		// Transform helpers keep a prefab's copy as the only child.
		GameObject prefab = new GameObject("item");
		Transform holder = new GameObject("holder").transform;
		Transform first = holder.FillObject(prefab);
		new GameObject("other").transform.SetParent(holder);
		first.localPosition = Vector3.one;
		// The second FillObject returns the same copy reset to the origin. The extra child is gone
		// only after a frame, as Unity's Destroy is deferred.
		Assert.Same(first, holder.FillObject(prefab, true));
		Assert.True(Vector3.zero == first.localPosition);
		UnityHost.Step();
		Assert.Equal(1, holder.childCount);

		// A textured object gets its own material.
		SpriteRenderer r = new GameObject("tex").AddComponent<SpriteRenderer>();
		Material shared = r.material;
		SA_Texture tex = r.gameObject.AddComponent<SA_Texture>();
		tex.texture = new Texture2D(2, 2);
		// The shared material keeps no texture; the renderer's material gets the texture instead.
		Assert.Null(shared.mainTexture);
		Assert.Same(tex.texture, r.material.mainTexture);

		SSpritedNameVal s = new SSpritedNameVal { spriteAssetPath = "Assets/Resources/Icons/a.png", val = 3 };
		// The asset path under Resources gives the load path "Icons/a" and the sprite name "a".
		Assert.Equal("a", new SSprite(s.spriteAssetPath).GetSprite().name);
		Assert.Equal("Icons/a", s.GetSSpritedName().Path);
		List<DCStringIntPair> pairs = new List<DCStringIntPair> { new DCStringIntPair("a", 1), new DCStringIntPair("b", 2) };
		Assert.Equal(1, DCPair<string, int>.IndexOf(new List<DCPair<string, int>>(pairs), "b"));
		Assert.Equal(2, DCStringIntPair.GetValue(pairs, "b"));
		// A missing key gives -1 rather than throwing.
		Assert.Equal(-1, DCStringIntPair.GetValue(pairs, "c"));

		// Observed values: one call per handler, range limits clamp.
		List<int> seen = new List<int>();
		ObsIntRange range = ObsIntRange.op_Implicit(0, 10);
		range.OnAction += seen.Add;
		range.OnAction += seen.Add;
		// On the 0 to 10 range, 15 clamps to 10 and -3 clamps to 0. Each value is seen once even
		// though the same handler is added twice.
		range.VAL = 15;
		range.VAL = -3;
		Assert.Equal(new[] { 10, 0 }, seen);
		ObsFloat f = new ObsFloat();
		float last = 0;
		f.OnAction += v => last += 100;
		f.JustAction += v => last += v;
		f.VAL = 2.5f;
		// Setting VAL ran only JustAction, so last is 2.5 and not 102.5.
		Assert.Equal(2.5f, last);
		RangeCurve rc = new RangeCurve { minRange = AnimationCurve.Linear(0, 1, 1, 2), maxRange = AnimationCurve.Linear(0, 1.5f, 1, 2) };
		// Both curves are 2 at x = 1, so the range evaluates to 2.
		Assert.Equal(2, rc.RangeEvaluate(1));
	}
}
