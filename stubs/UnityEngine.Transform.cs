// Stand-in for Unity's Transform and RectTransform (UnityEngine): parent/child hierarchy with sibling order, local and
// world position/rotation/scale. RectTransform's anchors are taken as the parent's centre with a centred pivot.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>World scale (parents' scales multiplied, rotation skew ignored).</summary>
		public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = lp + lr * Vector3.Scale(ls, p);
			return parentT == null ? local : parentT.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A child by name, or a descendant by path "a/b"; inactive ones included.</summary>
		public Transform Find(string name)
		{
			Transform cur = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in cur.children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			for (Transform t = parent; t != null; t = t.parentT)
				if (t == this) { Debug.LogError("Cannot make " + name + " a child of itself."); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = parent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (UnityHost.deferDepth == 0) UnityHost.Refresh(gameObject);
		}

		List<Transform> Siblings() { return parentT != null ? parentT.children : null; }

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public void SetSiblingIndex(int index)
		{
			List<Transform> s = Siblings();
			// A root transform has no sibling list here, so SetSiblingIndex and SetAsLastSibling
			// leave it where it is; Unity reorders root objects among the scene's roots.
			if (s == null) return;
			s.Remove(this);
			s.Insert(Mathf.Clamp(index, 0, s.Count), this);
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		/// <summary>AddComponent&lt;RectTransform&gt;: the object's Transform is replaced, keeping its place.</summary>
		internal void ReplaceWithRect()
		{
			RectTransform rt = new RectTransform { lp = lp, lr = lr, ls = ls, parentT = parentT, children = children, owner = owner };
			if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = rt;
			foreach (Transform c in children) c.parentT = rt;
			children = new List<Transform>();
			parentT = null;
			owner.components[owner.components.IndexOf(this)] = rt;
			UnityHost.components[UnityHost.components.IndexOf(this)] = rt;
			owner.transformRef = rt;
			destroyed = true;
		}
	}

	public sealed class RectTransform : Transform
	{
		internal Vector2 size = new Vector2(100f, 100f);

		/// <summary>The pivot's position relative to the anchor: here the local position.</summary>
		public Vector3 anchoredPosition3D { get { return lp; } set { lp = value; } }

		/// <summary>Upper-right corner relative to the anchors; setting it resizes, keeping the lower-left corner.</summary>
		public Vector2 offsetMax
		{
			get { return new Vector2(lp.x + size.x * 0.5f, lp.y + size.y * 0.5f); }
			set
			{
				Vector2 min = new Vector2(lp.x - size.x * 0.5f, lp.y - size.y * 0.5f);
				size = value - min;
				lp = new Vector3(min.x + size.x * 0.5f, min.y + size.y * 0.5f, lp.z);
			}
		}
	}
}
