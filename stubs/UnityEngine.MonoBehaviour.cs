// Stand-in for Unity's MonoBehaviour (UnityEngine): the scripts' base class; lifecycle methods are found by name
// (see UnityHost), coroutines run by the frame loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartByName(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartByName(methodName, value, true); }

		Coroutine StartByName(string methodName, object value, bool hasArg)
		{
			MethodInfo m = UnityHost.FindMessage(GetType(), methodName, value, hasArg);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			try { routine = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator; }
			catch (TargetInvocationException e) { UnityHost.Report(e.InnerException); return null; }
			return Coroutine.Start(this, routine, methodName);
		}

		/// <summary>Stops the coroutines of this behaviour started by that method name.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in UnityHost.coroutines.ToArray())
				if (co.owner == this && co.method == methodName) co.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in UnityHost.coroutines.ToArray())
				if (co.owner == this) co.Stop();
		}
	}
}
