// Stand-in for Unity's legacy Animation, AnimationState and Animator (UnityEngine): they keep what was asked of them
// (playing, state, trigger) and animate nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationState
	{
		public string name { get; internal set; }
		public float time { get; set; }
		/// <summary>Clip length in seconds (0: there are no clips here; a host may set it).</summary>
		public float length { get; set; }
		public float speed { get; set; } = 1f;
	}

	public sealed class Animation : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public bool isPlaying { get; private set; }
		/// <summary>Name given to the last Play(name) ("" for Play()).</summary>
		public string playingClip { get; private set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool Play() { return Play(string.Empty); }
		public bool Play(string animation) { isPlaying = true; playingClip = animation; return true; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class Animator : Behaviour
	{
		/// <summary>Last state given to Play, and the last trigger set.</summary>
		public string currentState { get; private set; }
		public int lastTrigger { get; private set; }

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { currentState = stateName; }
		public void SetTrigger(int id) { lastTrigger = id; }

		/// <summary>CRC-32 of the name, as Unity hashes state and parameter names.</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (char ch in name)
			{
				crc ^= (byte)ch;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}
	}
}
