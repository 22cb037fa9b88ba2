/*
 * The scene's music, played through its AudioSource while music is on. Play loops the track
 * StateKeeper.currentMusic picks from tracks, Stop ends it, and MusicPlay and MusicStop do the
 * same for callers that reach it by message. MissionEnded stops the track and plays the success
 * or failure cue once.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
	static MusicController instance;
	public static MusicController Instance { get { return instance; } }

	public AudioClip[] tracks;
	public AudioClip successCue;
	public AudioClip failureCue;

	AudioSource source;

	void Awake()
	{
		instance = this;

		source = GetComponent<AudioSource>();
		if (source == null)
			source = gameObject.AddComponent<AudioSource>();
	}

	void Start()
	{
		Play();
	}

	public void Play()
	{
		if (!StateKeeper.Instance.MusicOn || source.isPlaying)
			return;

		if (tracks != null && tracks.Length > 0)
			source.clip = tracks[StateKeeper.Instance.currentMusic % tracks.Length];
		source.loop = true;
		source.Play();
	}

	public void Stop()
	{
		source.Stop();
	}

	void MusicPlay()
	{
		Play();
	}

	void MusicStop()
	{
		Stop();
	}

	public void MissionEnded(bool success)
	{
		source.Stop();

		AudioClip cue = success ? successCue : failureCue;
		if (cue == null || !StateKeeper.Instance.MusicOn)
			return;

		source.clip = cue;
		source.loop = false;
		source.Play();
	}
}
