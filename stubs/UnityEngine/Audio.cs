// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener (Unity engine, not available here).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds; set by whoever creates the clip (no audio data is loaded here).
		public float length { get; set; }
	}

	// Nothing is heard. A source plays from Play() until Stop(), or until its clip has run its
	// length (scaled by pitch) when it does not loop.
	public class AudioSource : Behaviour
	{
		bool playing;
		float startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool ignoreListenerVolume { get; set; }

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || (Time.realtimeSinceStartup - startTime) * Mathf.Abs(pitch) < clip.length); }
		}

		public void Play()
		{
			playing = true;
			startTime = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			playing = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
