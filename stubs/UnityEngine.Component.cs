// Stand-in for Unity's Component and Behaviour (UnityEngine): a part of a GameObject; Behaviour adds `enabled`.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transformRef; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name
		{
			get { return owner == null ? base.name : owner.name; }
			set { if (owner == null) base.name = value; else owner.name = value; }
		}

		/// <summary>Unity 4 shortcuts.</summary>
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		// Lifecycle state: Awake has run; OnEnable has run without a later OnDisable (so: active, enabled, awake).
		[NonSerialized] internal bool awakened, isOn;

		/// <summary>Turning it on/off on an active object calls OnEnable/OnDisable (coroutines keep running).</summary>
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (owner != null && UnityHost.deferDepth == 0) UnityHost.RefreshSingle(owner);
			}
		}
	}
}
