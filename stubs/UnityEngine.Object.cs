// Stand-in for Unity's Object (UnityEngine): base of every engine object; destroyed objects compare equal to null;
// Destroy at the end of the frame, Instantiate cloning an object tree as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		/// <summary>Destroys obj at the end of the frame in which t seconds (scaled time) have passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj)) return;
			UnityHost.QueueDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			// Any object is marked, root or child, while Unity keeps only root GameObjects across
			// scene loads and warns when given a child.
			if (IsAlive(go)) go.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		/// <summary>The first component of type T on an active object.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Object o in UnityHost.FindAll(typeof(T))) return (T)o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in UnityHost.FindAll(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}

		internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = !IsAlive(x), yn = !IsAlive(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return IsAlive(o); }
		public override bool Equals(object o)
		{
			if (ReferenceEquals(this, o)) return true;
			Object other = o as Object;
			return (o == null || other != null) && this == other;
		}
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).gameObject;
			if (src == null)
			{
				// An object that is neither a GameObject nor a component gets a shallow copy here
				// that shares arrays and other references with the original, while Unity builds
				// the copy through its serializer.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			UnityHost.deferDepth++;
			try
			{
				clone = CloneTree(src, null, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				{
					if (pair.Key is Component && !(pair.Key is Transform))
						Serialization.CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
				Transform t = clone.transform;
				t.lp = placed ? position : src.transform.position;
				t.lr = placed ? rotation : src.transform.rotation;
				clone.name = src.name + "(Clone)";
			}
			finally { UnityHost.deferDepth--; }
			if (UnityHost.deferDepth == 0) UnityHost.Refresh(clone);
			return original is GameObject ? clone : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeFlag = src.activeFlag;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			if (st is RectTransform) ((RectTransform)t).size = ((RectTransform)st).size;
			if (parent != null)
			{
				t.parentT = parent.transform;
				parent.transform.children.Add(t);
			}
			foreach (Component c in src.components.ToArray())
			{
				if (c is Transform) continue;
				map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in st.children.ToArray()) CloneTree(child.gameObject, go, map);
			return go;
		}
	}

	/// <summary>What Unity's serializer does to component fields: fills new components, copies clones.</summary>
	internal static class Serialization
	{
		/// <summary>
		/// Nested serializable classes and collections stop being filled or copied at depth 7 here,
		/// while Unity's serializer stops at depth 10.
		/// </summary>
		const int MaxDepth = 7;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsEngine(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

		static bool IsBase(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(ValueType) || t == typeof(Object) || t == typeof(Component)
				|| t == typeof(Behaviour) || t == typeof(MonoBehaviour);
		}

		/// <summary>Serialized fields: public or [SerializeField], not static/readonly/[NonSerialized]. For engine
		/// types every non-[NonSerialized] field (they keep their state in private fields).</summary>
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; !IsBase(t); t = t.BaseType)
			{
				bool engine = IsEngine(t);
				foreach (FieldInfo f in t.GetFields(All))
				{
					if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
			}
		}

		/// <summary>Script code, not the framework's (whose [Serializable] types Unity does not serialize).</summary>
		static bool IsScript(Type t)
		{
			string a = t.Assembly.GetName().Name;
			return !(a.StartsWith("System") || a.StartsWith("Microsoft") || a == "netstandard" || a == "mscorlib" || a.StartsWith("Newtonsoft"));
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t)
				&& IsScript(t) && t.IsDefined(typeof(SerializableAttribute), false)
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		static Type ListElement(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		static object Create(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (Exception) { return null; }
		}

		/// <summary>Gives null fields of [Serializable] class types a new instance and null serialized arrays/lists an
		/// empty one, as Unity's serializer does for a new component.</summary>
		internal static void Fill(object target, int depth = 0)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (IsEngine(f.DeclaringType)) continue;
				Type ft = f.FieldType;
				object v = f.GetValue(target);
				if (IsSerializableClass(ft))
				{
					if (depth >= MaxDepth) continue;
					if (v == null) { v = Create(ft); f.SetValue(target, v); }
					if (v != null) Fill(v, depth + 1);
				}
				else if (v == null && (ft.IsArray || ListElement(ft) != null) && Stored(ft))
					f.SetValue(target, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Create(ft));
			}
		}

		internal static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			CopyInto(src, dst, map, 0);
			if (src is Behaviour) ((Behaviour)dst).enabledFlag = ((Behaviour)src).enabledFlag;
		}

		/// <summary>Types Unity's serializer stores: values, strings, Objects, [Serializable] classes, arrays and
		/// lists of them. Script fields of other types keep the clone's own initial value.</summary>
		static bool Stored(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			Type e = t.IsArray ? (t.GetArrayRank() == 1 ? t.GetElementType() : null) : ListElement(t);
			if (e != null) return !e.IsArray && ListElement(e) == null && Stored(e);
			return IsSerializableClass(t);
		}

		static void CopyInto(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
				if (IsEngine(f.DeclaringType) || Stored(f.FieldType)) f.SetValue(dst, Copy(f.GetValue(src), map, depth));
		}

		/// <summary>Objects inside the cloned tree map to their clones, other Objects stay; arrays, lists and
		/// [Serializable] classes/structs are copied; any other reference (engine internals) is kept.</summary>
		static object Copy(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object)
			{
				object m;
				return map.TryGetValue(v, out m) ? m : v;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || depth >= MaxDepth) return v;
			if (t.IsValueType)
			{
				if (IsEngine(t) || !IsScript(t) || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
				CopyInto(v, v, map, depth + 1);
				return v;
			}
			Array a = v as Array;
			if (a != null)
			{
				if (a.Rank != 1) return v;
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (ListElement(t) != null)
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(Copy(e, map, depth + 1));
				return nl;
			}
			if (IsSerializableClass(t))
			{
				object n = Create(t);
				if (n != null) CopyInto(v, n, map, depth + 1);
				return n ?? v;
			}
			return v;
		}
	}
}
