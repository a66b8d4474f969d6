// Stand-in for Unity's AnimationCurve and Keyframe (UnityEngine): keys with tangents, evaluated with Unity's cubic
// Hermite between keys and clamped to the end values outside them.
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}

		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
	}

	[Serializable]
	public sealed class AnimationCurve
	{
		Keyframe[] m_keys;

		public AnimationCurve() : this(new Keyframe[0]) { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys
		{
			get { return (Keyframe[])m_keys.Clone(); }
			set
			{
				m_keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(m_keys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public int length { get { return m_keys.Length; } }

		/// <summary>A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).</summary>
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			// Equal start and end times give two flat keys here, where Unity returns a curve with
			// a single key at (timeStart, valueStart).
			float s = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, s), new Keyframe(timeEnd, valueEnd, s, 0f));
		}

		public float Evaluate(float time)
		{
			int n = m_keys.Length;
			if (n == 0) return 0f;
			if (time <= m_keys[0].time) return m_keys[0].value;
			if (time >= m_keys[n - 1].time) return m_keys[n - 1].value;
			int i = 0;
			while (time > m_keys[i + 1].time) i++;
			Keyframe a = m_keys[i], b = m_keys[i + 1];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * a.outTangent * dt
				+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * b.inTangent * dt;
		}
	}
}
