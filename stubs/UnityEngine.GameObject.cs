// Stand-in for Unity's GameObject (UnityEngine): name, tag, layer, active state, components, SendMessage, tag search.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform transformRef;
		internal bool activeFlag = true;
		internal bool keepOnLoad;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			transformRef = rect ? new RectTransform() : new Transform();
			Attach(transformRef);
			UnityHost.objects.Add(this);
		}

		public Transform transform { get { return transformRef; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return m_tag; } set { m_tag = value; } }
		/// <summary>
		/// Any int is kept here as the layer, while Unity accepts only layers 0 to 31 and reports
		/// an error for any other value.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformRef; t != null; t = t.parentT)
					if (!t.gameObject.activeFlag) return false;
				return !destroyed;
			}
		}

		/// <summary>Unity 4 shortcut for GetComponent&lt;Animation&gt;().</summary>
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			if (UnityHost.deferDepth == 0) UnityHost.Refresh(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds a component: required components first, serializable fields filled, then Awake and
		/// OnEnable when the object is active (else on its first activation). Start runs before its first Update.</summary>
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(transformRef is RectTransform)) transformRef.ReplaceWithRect();
				return transformRef;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type r in new[] { req.m_Type0, req.m_Type1 })
				{
					if (r != null && FindComponent(r) == null) AddComponent(r);
				}
			}
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Serialization.Fill(c);
			if (UnityHost.deferDepth == 0) UnityHost.RefreshSingle(this);
			return c;
		}

		internal Component FindComponent(Type t)
		{
			foreach (Component c in components)
				if (t.IsInstanceOfType(c)) return c;
			return null;
		}

		internal Component Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			UnityHost.components.Add(c);
			if (c is MonoBehaviour) UnityHost.startQueue.Add((MonoBehaviour)c);
			return c;
		}

		public void SendMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options); }

		/// <summary>Calls the method on every MonoBehaviour of this active object (disabled ones too), private
		/// methods included; a coroutine method is started as a coroutine.</summary>
		void Send(string methodName, object value, bool hasArg, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					MethodInfo m = UnityHost.FindMessage(mb.GetType(), methodName, value, hasArg);
					if (m == null) continue;
					received = true;
					object[] args = m.GetParameters().Length == 0 ? null
						: new[] { hasArg || !m.GetParameters()[0].ParameterType.IsValueType ? value : Activator.CreateInstance(m.GetParameters()[0].ParameterType) };
					UnityHost.Invoke(mb, m, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in UnityHost.objects)
				if (!go.destroyed && go.m_tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, whereas Unity throws a
		/// UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in UnityHost.objects)
				if (!go.destroyed && go.m_tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}
}
