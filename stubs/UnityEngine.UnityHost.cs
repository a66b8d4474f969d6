// Stand-in for the Unity player itself (UnityEngine): the host API that runs the engine (frames, input, screen,
// platform, scenes) plus the object registry and the lifecycle calls Unity makes by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class UnityHost
	{
		/// <summary>Length of one frame in unscaled seconds; FixedUpdate runs at the same step (scaled time).</summary>
		public static float frameTime = 1f / 60f;

		/// <summary>Exceptions thrown by script callbacks and coroutines (first 1000): logged and kept going, as Unity does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool QuitRequested { get; internal set; }
		public static string LastOpenedURL { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		internal static readonly List<string> guiClicks = new List<string>();
		internal static GameObject[] uiHits = new GameObject[0];
		internal static int deferDepth;
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static int pendingLevel = -1;
		static AsyncOperation pendingOp;

		// ---- host API ----

		/// <summary>A fresh engine: every object gone (no callbacks), no scenes, time 0, default screen and platform.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear(); components.Clear(); startQueue.Clear(); coroutines.Clear(); loading.Clear();
			destroyQueue.Clear(); scenes.Clear(); guiClicks.Clear(); Exceptions.Clear();
			uiHits = new GameObject[0];
			pendingLevel = -1; pendingOp = null; deferDepth = 0;
			frameTime = 1f / 60f;
			Time.Reset();
			Input.Reset();
			SetScreen(1080, 1920, 320f);
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Application.Reset();
			QualitySettings.vSyncCount = 1;
			UnityEngine.EventSystems.EventSystem.current = null;
			PlayerPrefs.Unload();
			Resources.cache.Clear();
			QuitRequested = false;
			LastOpenedURL = null;
		}

		/// <summary>What Application.LoadLevel(index) / LoadLevel(name) builds.</summary>
		public static void RegisterScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		/// <summary>Runs build with Awake/OnEnable held back until it returns (as a scene load does), so fields set
		/// right after AddComponent are in place before Awake.</summary>
		public static void Build(Action build)
		{
			deferDepth++;
			try { build(); }
			finally { deferDepth--; }
			if (deferDepth == 0)
				foreach (GameObject go in objects.ToArray()) RefreshSingle(go);
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		/// <summary>Steps until that many unscaled seconds have passed.</summary>
		public static void RunSeconds(float seconds)
		{
			Step(Math.Max(0, (int)Math.Ceiling(seconds / frameTime - 1e-4)));
		}

		/// <summary>The touches of the coming frames. After each frame Began/Moved become Stationary and
		/// Ended/Canceled touches are gone.</summary>
		public static void SetTouches(params Touch[] touches) { Input.touchList = (Touch[])touches.Clone(); }

		/// <summary>Mouse position and left-button state; Down/Up come from the change between frames.</summary>
		public static void SetMouse(Vector3 position, bool held) { Input.mousePos = position; Input.held = held; }

		/// <summary>The next GUI.Button with this text returns true (once).</summary>
		public static void ClickGUI(string label) { guiClicks.Add(label); }

		/// <summary>What EventSystem raycasts report under the pointer (UI is not laid out here); none by default.</summary>
		public static void SetPointerOverUI(params GameObject[] hits) { uiHits = (GameObject[])hits.Clone(); }

		public static void SetScreen(int width, int height, float dpi)
		{
			Screen.width = width; Screen.height = height; Screen.dpi = dpi;
		}

		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
		public static void SetSystemLanguage(SystemLanguage lang) { Application.systemLanguage = lang; }
		public static void SetPersistentDataPath(string dir) { Application.SetPersistentDataPath(dir); }

		// ---- frame loop ----

		static void Frame()
		{
			Time.Advance(frameTime);
			Input.BeginFrame();
			RunStarts();
			while (Time.fixedTimeD + frameTime <= Time.timeD + 1e-7)
			{
				Time.fixedTimeD += frameTime;
				Time.inFixed = true;
				try
				{
					Broadcast("FixedUpdate");
					foreach (Component c in components.ToArray())
						if (c is Rigidbody && !c.destroyed) ((Rigidbody)c).Simulate(frameTime);
				}
				finally { Time.inFixed = false; }
			}
			RunStarts();
			Broadcast("Update");
			Coroutine.Run(false);
			Broadcast("LateUpdate");
			foreach (AsyncOperation op in loading.ToArray())
			{
				op.frames++;
				op.progress = Math.Min(0.9f, op.frames * 0.3f);
				if (op.frames >= 3 && pendingLevel < 0)
				{
					loading.Remove(op);
					pendingLevel = op.level;
					pendingOp = op;
				}
			}
			Broadcast("OnGUI");
			Coroutine.Run(true);
			ProcessDestroys();
			ProcessLevelLoad();
			Input.EndFrame();
		}

		static void Broadcast(string method)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.isOn || !mb.started || mb.destroyed) continue;
				MethodInfo m = Lifecycle(mb.GetType(), method, 0);
				if (m != null) Invoke(mb, m, null);
			}
		}

		/// <summary>Start for every enabled, active behaviour that has not started yet.</summary>
		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in startQueue.ToArray())
				{
					if (mb.destroyed) { startQueue.Remove(mb); continue; }
					if (!mb.isOn) continue;
					startQueue.Remove(mb);
					mb.started = true;
					any = true;
					Call(mb, "Start");
				}
			}
		}

		// ---- lifecycle ----

		/// <summary>Brings the components of go and its children in line with their active state.</summary>
		internal static void Refresh(GameObject go)
		{
			RefreshSingle(go);
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		/// <summary>Awake (first time active), OnEnable/OnDisable as active and enabled change; coroutines stop when
		/// the object becomes inactive.</summary>
		internal static void RefreshSingle(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (go.activeInHierarchy)
				{
					if (!mb.awakened) { mb.awakened = true; Call(mb, "Awake"); }
					if (mb.enabledFlag && !mb.isOn && !mb.destroyed && go.activeInHierarchy) { mb.isOn = true; Call(mb, "OnEnable"); }
					else if (!mb.enabledFlag && mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
				}
				else
				{
					if (mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
					mb.StopAllCoroutines();
				}
			}
		}

		static void Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = Lifecycle(mb.GetType(), method, 0);
			if (m != null) Invoke(mb, m, null);
		}

		/// <summary>Invokes a script method as Unity does: exceptions are logged, an IEnumerator result is started
		/// as a coroutine.</summary>
		internal static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return; }
			if (result is IEnumerator && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine((IEnumerator)result);
		}

		internal static void Report(Exception e)
		{
			if (Exceptions.Count < 1000) Exceptions.Add(e);
			Debug.LogError(e.ToString());
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>Instance methods with that name, private or public, most derived class first.</summary>
		static MethodInfo[] Methods(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		static MethodInfo Lifecycle(Type type, string name, int args)
		{
			foreach (MethodInfo m in Methods(type, name))
				if (m.GetParameters().Length == args) return m;
			return null;
		}

		/// <summary>The method SendMessage / StartCoroutine(name) call: one taking the argument, else one taking none.</summary>
		internal static MethodInfo FindMessage(Type type, string name, object value, bool hasArg)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; continue; }
				Type pt = ps[0].ParameterType;
				bool fits = value == null ? !pt.IsValueType || !hasArg : pt.IsInstanceOfType(value);
				if (fits && one == null) one = m;
			}
			return hasArg ? one ?? none : none ?? one;
		}

		// ---- objects ----

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (Component c in components.ToArray())
				if (!c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) yield return c;
			if (type.IsAssignableFrom(typeof(GameObject)))
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.activeInHierarchy) yield return go;
		}

		internal static void QueueDestroy(Object o, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, double>(o, Time.timeD + delay));
		}

		static void ProcessDestroys()
		{
			for (int round = 0; round < 10; round++)
			{
				List<Object> due = new List<Object>();
				destroyQueue.RemoveAll(p => { if (p.Value > Time.timeD + 1e-6) return false; due.Add(p.Key); return true; });
				if (due.Count == 0) break;
				foreach (Object o in due) DestroyNow(o);
			}
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).isOn) { ((MonoBehaviour)c).isOn = false; Call((MonoBehaviour)c, "OnDisable"); }
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb == null) continue;
						mb.StopAllCoroutines();
						if (mb.awakened) Call(mb, "OnDestroy");
					}
				Transform parent = go.transform.parentT;
				if (parent != null) parent.children.Remove(go.transform);
				go.transform.parentT = null;
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
			}
			else if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
				{
					if (mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
					mb.StopAllCoroutines();
					if (mb.awakened) Call(mb, "OnDestroy");
				}
				comp.destroyed = true;
				if (comp.gameObject != null) comp.gameObject.components.Remove(comp);
			}
			else o.destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform c in go.transform.children) Collect(c.gameObject, into);
		}

		// ---- levels ----

		internal static int SceneIndex(string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes)
				if (s.Value.Key == name) return s.Key;
			return -1;
		}

		internal static bool HasScene(int index) { return scenes.ContainsKey(index); }

		internal static void RequestLevel(int index) { pendingLevel = index; pendingOp = null; }

		internal static AsyncOperation RequestLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation { level = index };
			loading.Add(op);
			return op;
		}

		/// <summary>End of frame: objects not kept by DontDestroyOnLoad are destroyed, the scene is built, then
		/// OnLevelWasLoaded(level) goes to the scripts of active objects. New scripts Start the next frame.</summary>
		static void ProcessLevelLoad()
		{
			if (pendingLevel < 0) return;
			int level = pendingLevel;
			AsyncOperation op = pendingOp;
			pendingLevel = -1; pendingOp = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.transform.parentT != null || Kept(go)) continue;
				DestroyNow(go);
			}
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			KeyValuePair<string, Action> scene = scenes[level];
			Application.loadedLevel = level;
			Application.loadedLevelName = scene.Key;
			if (scene.Value != null) Build(scene.Value);
			if (op != null) { op.isDone = true; op.progress = 1f; }
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || !mb.awakened || !mb.gameObject.activeInHierarchy) continue;
				MethodInfo m = Lifecycle(mb.GetType(), "OnLevelWasLoaded", 1);
				if (m != null) Invoke(mb, m, new object[] { level });
			}
		}

		static bool Kept(GameObject go)
		{
			if (go.keepOnLoad) return true;
			foreach (Transform c in go.transform.children)
				if (Kept(c.gameObject)) return true;
			return false;
		}
	}
}
