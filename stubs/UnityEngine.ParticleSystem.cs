// Stand-in for Unity's ParticleSystem (UnityEngine): play state only; nothing is emitted.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}
}
