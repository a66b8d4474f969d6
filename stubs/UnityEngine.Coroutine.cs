// Stand-in for Unity's coroutine machinery (UnityEngine): Coroutine, YieldInstruction, WaitForSeconds (scaled time),
// WaitForEndOfFrame, AsyncOperation. The first step runs inside StartCoroutine; later steps after Update.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A level load started by Application.LoadLevelAsync: progress climbs to 0.9 over a few frames, then the
	/// level loads at the end of a frame and isDone turns true (progress 1).</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal int level, frames;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		IEnumerator routine;
		object wait;          // what the routine last yielded
		double until;         // WaitForSeconds end (scaled time)
		int frame;            // frame of the last step
		Coroutine child;      // nested coroutine started for a yielded IEnumerator
		List<Coroutine> waiters;
		internal bool done;

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, routine = routine, method = method };
			UnityHost.coroutines.Add(co);
			co.Advance();
			return co;
		}

		internal void Stop()
		{
			if (done) return;
			done = true;
			if (child != null) child.Stop();
		}

		void Advance()
		{
			if (done) return;
			wait = null;
			child = null;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { UnityHost.Report(e); more = false; }
			if (done) return;
			if (!more) { Finish(); return; }
			frame = Time.frameCount;
			wait = routine.Current;
			if (wait is WaitForSeconds) until = Time.timeD + ((WaitForSeconds)wait).seconds;
			else if (wait is IEnumerator)
			{
				child = Start(owner, (IEnumerator)wait, null);
				wait = child;
			}
			Coroutine other = wait as Coroutine;
			if (other != null)
			{
				if (other.done) wait = null;
				else (other.waiters ?? (other.waiters = new List<Coroutine>())).Add(this);
			}
		}

		void Finish()
		{
			done = true;
			if (waiters == null) return;
			foreach (Coroutine w in waiters)
				if (!w.done && w.wait == this) w.Advance();
		}

		/// <summary>Resumes what is due: after Update (endOfFrame false) or at the end of the frame.</summary>
		internal static void Run(bool endOfFrame)
		{
			UnityHost.coroutines.RemoveAll(c => c.done);
			foreach (Coroutine co in UnityHost.coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.Stop(); continue; }
				object w = co.wait;
				if (endOfFrame)
				{
					if (w is WaitForEndOfFrame) co.Advance();
					continue;
				}
				if (w is WaitForEndOfFrame || w is Coroutine || co.frame >= Time.frameCount) continue;
				if (w is WaitForSeconds && Time.timeD + 1e-6 < co.until) continue;
				if (w is AsyncOperation && !((AsyncOperation)w).isDone) continue;
				co.Advance();
			}
		}
	}
}
