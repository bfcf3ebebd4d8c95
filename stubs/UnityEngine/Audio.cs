// Stand-in of the Unity engine: AudioSource (play state on the game clock, nothing heard), AudioClip, AudioListener. Only what the game's scripts call.

namespace UnityEngine
{
	public partial class AudioClip : Object
	{
		// a blank clip is empty: length 0
		public float length { get; set; }
	}

	public partial class AudioSource : Behaviour
	{
		bool playing;
		float startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		float ClipLength { get { return clip != null ? clip.length : 0f; } }

		// plays until Stop, or for a clip that does not loop until its length has passed
		public bool isPlaying {
			get {
				if (playing && !loop && Time.time - startTime >= ClipLength) playing = false;
				return playing;
			}
		}

		public void Play()
		{
			if (clip == null) return;
			startTime = Time.time;
			playing = true;
		}

		public void Stop()
		{
			playing = false;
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
