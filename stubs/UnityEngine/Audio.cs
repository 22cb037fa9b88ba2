// Stand-in for Unity's audio: clips are named placeholders with a length; a source plays for
// the clip's length (or until stopped, when looping) and each audible play is an output line.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float lengthField;
		public float length { get { return lengthField; } }
	}

	public class AudioListener : Behaviour
	{
		static float volumeField = 1f;
		public static float volume { get { return volumeField; } set { volumeField = value; } }
	}

	public class AudioSource : Behaviour
	{
		float endsAt;
		bool playing;

		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public bool loop { get; set; }
		public float volume = 1f;
		public float pitch = 1f;

		public bool isPlaying
		{
			get { return playing && (loop || Time.realtimeSinceStartup < endsAt); }
		}

		public void Play()
		{
			if (ReferenceEquals(clip, null)) return;
			playing = true;
			endsAt = Time.realtimeSinceStartup + clip.length;
			Announce(clip);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (!ReferenceEquals(oneShot, null)) Announce(oneShot);
		}

		void Announce(AudioClip played)
		{
			if (!mute && volume > 0f && AudioListener.volume > 0f) EngineHost.Print("audio: play " + played.name);
		}

		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}
}
