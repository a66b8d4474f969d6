// Stand-in for Unity's Mathf and Random (UnityEngine): float math helpers and the shared random generator.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		/// <summary>A float in [min, max], both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (float)rng.NextDouble() * (max - min);
		}

		/// <summary>An int in [min, max), or min when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}
	}
}
