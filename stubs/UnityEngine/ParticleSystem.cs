// Stand-in for UnityEngine.ParticleSystem (Unity engine, not available here).
namespace UnityEngine
{
	// No particles exist; the emission settings and the play state are kept.
	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public float emissionRate { get; set; } = 10f;
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Clear()
		{
		}

		public void Emit(int count)
		{
		}
	}
}
