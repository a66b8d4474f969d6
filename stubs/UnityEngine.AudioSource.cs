// Stand-in for Unity's AudioSource and AudioClip (UnityEngine): play state and settings only; no sound is made.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		/// <summary>Length in seconds (a host or test sets it; there are no sound files here).</summary>
		public float length { get; set; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
