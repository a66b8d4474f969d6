// Stand-in for Unity's colliders (UnityEngine): Collider, BoxCollider, SphereCollider, CapsuleCollider as shapes whose
// world bounds Physics.RaycastAll tests; they detect no collisions.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

		/// <summary>Half extents of the shape's local box around center.</summary>
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Extents { get { return Vector3.one * 0.5f; } }

		/// <summary>The axis-aligned world box around the shape's local box.</summary>
		internal void WorldBounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			Vector3 c = Center, e = Extents;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(new Vector3(
					c.x + ((i & 1) == 0 ? -e.x : e.x), c.y + ((i & 2) == 0 ? -e.y : e.y), c.z + ((i & 4) == 0 ? -e.z : e.z)));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Extents { get { return size * 0.5f; } }
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Extents { get { return Vector3.one * radius; } }
	}

	/// <summary>direction: 0 = x, 1 = y (default), 2 = z axis.</summary>
	public sealed class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Extents
		{
			get
			{
				float h = Math.Max(height * 0.5f, radius);
				return new Vector3(direction == 0 ? h : radius, direction == 1 ? h : radius, direction == 2 ? h : radius);
			}
		}
	}
}
