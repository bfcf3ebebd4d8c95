// Stand-in of the Unity engine: AudioSource (play state on the game clock, nothing heard), AudioClip, AudioListener. Only what the game's scripts call.

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public partial class AudioClip : Object
	{
		// a blank clip is empty: length 0
		public float length { get; set; }
	}

	public partial class AudioSource : Behaviour
	{
		bool playing;
		bool paused;
		float startTime;
		float pausedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public float panLevel { get; set; } = 1f;
		public float spread { get; set; }
		public int priority { get; set; } = 128;

		float ClipLength { get { return clip != null ? clip.length : 0f; } }

		// plays until Stop, or for a clip that does not loop until its length has passed
		public bool isPlaying {
			get {
				if (playing && !loop && Time.time - startTime >= ClipLength) playing = false;
				return playing;
			}
		}

		public float time {
			get {
				if (paused) return pausedAt;
				if (!isPlaying) return 0f;
				float t = Time.time - startTime;
				if (t < 0f) return 0f;
				return loop && ClipLength > 0f ? t % ClipLength : t;
			}
			set {
				if (paused) pausedAt = value;
				else startTime = Time.time - value;
			}
		}

		public void Play() { PlayDelayed(0f); }

		public void PlayDelayed(float delay)
		{
			if (clip == null) return;
			startTime = Time.time + delay - (paused ? pausedAt : 0f);
			playing = true;
			paused = false;
		}

		public void Pause()
		{
			if (!isPlaying) return;
			pausedAt = time;
			paused = true;
			playing = false;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, clip != null ? clip.length : 0f);
		}
	}

	public partial class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }

		internal static void Reset()
		{
			volume = 1f;
			pause = false;
		}
	}
}
