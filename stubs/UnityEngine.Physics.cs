// Stand-in for Unity's Physics queries (UnityEngine): Ray, RaycastHit, LayerMask and Physics.RaycastAll against the
// world bounds of active colliders. No collision detection: drivers send OnCollisionEnter themselves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_origin, m_direction;

		public Ray(Vector3 origin, Vector3 direction) { m_origin = origin; m_direction = direction.normalized; }
		public Vector3 origin { get { return m_origin; } }
		public Vector3 direction { get { return m_direction; } }
		public Vector3 GetPoint(float distance) { return m_origin + m_direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		/// <summary>The hit collider's Rigidbody's transform (searched upwards), else the collider's.</summary>
		public Transform transform
		{
			get
			{
				if (collider == null) return null;
				for (Transform t = collider.transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t;
				return collider.transform;
			}
		}
	}

	[Serializable]
	public struct LayerMask
	{
		[SerializeField] int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.m_Mask = intVal; return m; }
	}

	public static class Physics
	{
		/// <summary>Every active collider on a layer in layerMask whose world bounds the ray enters within
		/// maxDistance, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in UnityHost.FindAll(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min, max;
				c.WorldBounds(out min, out max);
				float d;
				if (Enter(ray, min, max, out d) && d <= maxDistance)
					hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
			}
			// Hits come back nearest first here, while Unity leaves the order of RaycastAll
			// results undefined.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static bool Enter(Ray ray, Vector3 min, Vector3 max, out float dist)
		{
			// The test uses axis-aligned world bounds, not the collider's shape, and because tmin
			// starts at 0 a ray starting inside a box hits it at distance 0, while Unity skips
			// colliders that contain the ray's origin.
			double tmin = 0, tmax = double.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			dist = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				double t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { double s = t1; t1 = t2; t2 = s; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			dist = (float)tmin;
			return true;
		}
	}
}
