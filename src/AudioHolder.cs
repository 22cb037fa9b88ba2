/*
 * Plays the menu sounds (click, confirm, cancel, denied and cash) through its AudioSource, while
 * sound is on. The first one made keeps living across scene loads and is the only one: a later
 * copy, such as the one in a reloaded title scene, removes itself.
 */
using UnityEngine;

public class AudioHolder : MonoBehaviour
{
	static AudioHolder instance;
	public static AudioHolder Instance { get { return instance; } }

	public AudioClip click;
	public AudioClip confirm;
	public AudioClip cancel;
	public AudioClip denied;
	public AudioClip cash;

	AudioSource source;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

		source = GetComponent<AudioSource>();
		if (source == null)
			source = gameObject.AddComponent<AudioSource>();
	}

	public void Click()
	{
		PlaySound(click);
	}

	public void Confirm()
	{
		PlaySound(confirm);
	}

	public void Cancel()
	{
		PlaySound(cancel);
	}

	public void Denied()
	{
		PlaySound(denied);
	}

	public void Cash()
	{
		PlaySound(cash);
	}

	void PlaySound(AudioClip clip)
	{
		if (clip == null || !StateKeeper.Instance.SoundOn)
			return;
		source.PlayOneShot(clip);
	}

	// InputMenu sends the music messages to the object of the first AudioSource it finds, which
	// can be this one; they are passed on to the music.
	void MusicPlay()
	{
		if (MusicController.Instance)
			MusicController.Instance.Play();
	}

	void MusicStop()
	{
		if (MusicController.Instance)
			MusicController.Instance.Stop();
	}
}
