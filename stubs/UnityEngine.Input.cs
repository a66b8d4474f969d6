// Stand-in for Unity's Input, Touch and TouchPhase (UnityEngine): touches and mouse fed by UnityHost.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId; this.position = position; this.phase = phase;
		}

		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Touch[] touchList = new Touch[0];
		internal static Vector3 mousePos;
		internal static bool held, heldLast, down, up;

		public static Vector3 mousePosition { get { return mousePos; } }
		/// <summary>
		/// Only button 0 is tracked: buttons 1 and 2, which Unity reports, always give false here.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

		internal static void BeginFrame()
		{
			down = held && !heldLast;
			up = !held && heldLast;
			heldLast = held;
		}

		/// <summary>What a device reports next frame for touches nobody updated.</summary>
		internal static void EndFrame()
		{
			System.Collections.Generic.List<Touch> next = new System.Collections.Generic.List<Touch>();
			foreach (Touch t in touchList)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
				next.Add(new Touch(t.fingerId, t.position, TouchPhase.Stationary));
			}
			touchList = next.ToArray();
		}

		internal static void Reset()
		{
			touchList = new Touch[0];
			mousePos = Vector3.zero;
			held = heldLast = down = up = false;
		}
	}
}
