using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Timed animations kept per target object and driven on the engine's frames by a hidden runner
/// object that outlives scene loads, so they also run while the target is inactive.
/// </summary>
public static class DCAnimation {

	class Anim {
		public GameObject target;
		public float duration;
		public float elapsed;
		public float lastTime;
		public bool ignoreTimeScale;
		public bool runWhileHidden;
		public long from;
		public long to;
		public int frames;
		public int step;
		public Action<long> onCount;
		public Action onEnd;
		public bool done;
	}

	class Runner : MonoBehaviour {
		public List<Anim> anims = new List<Anim>();

		void Update(){
			// Callbacks may add or stop animations, so this frame works on a copy.
			Anim[] current = anims.ToArray();
			for(int i = 0; i < current.Length; i++){
				Anim a = current[i];
				if(a.done){
					continue;
				}
				if(a.target == null){
					a.done = true;
					continue;
				}
				float now = Now(a);
				if(a.runWhileHidden || a.target.activeSelf){
					a.elapsed += now - a.lastTime;
					Advance(a);
				}
				a.lastTime = now;
			}
			anims.RemoveAll(a => a.done);
		}

		void Advance(Anim a){
			// Every step that is due is counted, so the last value is always reached.
			while(!a.done && a.step < a.frames && a.elapsed >= a.duration * (a.step + 1) / a.frames){
				a.step++;
				if(a.onCount != null){
					a.onCount(a.from + (a.to - a.from) * a.step / a.frames);
				}
			}
			if(!a.done && a.step >= a.frames && a.elapsed >= a.duration){
				a.done = true;
				if(a.onEnd != null){
					a.onEnd();
				}
			}
		}
	}

	static Runner runner;

	static float Now(Anim a){
		return a.ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
	}

	static Runner GetRunner(){
		if(runner == null){
			GameObject obj = new GameObject("DCAnimationRunner");
			UnityEngine.Object.DontDestroyOnLoad(obj);
			runner = obj.AddComponent<Runner>();
		}
		return runner;
	}

	/// <summary>
	/// Cancels every animation of obj; their callbacks are not called.
	/// </summary>
	public static void Stop(GameObject obj){
		if(runner == null){
			return;
		}
		foreach(Anim a in runner.anims){
			if(a.target == obj){
				a.done = true;
			}
		}
	}

	/// <summary>
	/// Counts from from to to in frames steps spread over duration seconds, calling onCount with
	/// each value, then onEnd. It keeps running while obj is inactive.
	/// </summary>
	public static void AddCountAnim(GameObject obj, long from, long to, int frames, float duration, Action<long> onCount, Action onEnd, bool ignoreTimeScale){
		Add(new Anim {
			target = obj, from = from, to = to, frames = System.Math.Max(frames, 0), duration = duration,
			onCount = onCount, onEnd = onEnd, ignoreTimeScale = ignoreTimeScale, runWhileHidden = true
		});
	}

	/// <summary>
	/// Calls action after delay seconds. The wait pauses while obj is inactive unless isLastHide
	/// (the object may be hidden when it ends, like the toaster).
	/// </summary>
	public static void AddWaitAnim(GameObject obj, float delay, Action action, bool ignoreTimeScale = false, bool isLastHide = false){
		Add(new Anim {
			target = obj, duration = delay, onEnd = action, ignoreTimeScale = ignoreTimeScale, runWhileHidden = isLastHide
		});
	}

	static void Add(Anim a){
		if(a.target == null){
			return;
		}
		a.lastTime = Now(a);
		GetRunner().anims.Add(a);
	}
}
