/*
 * LockTargetBomb is an empty component. The file also defines MovieTexture, a Texture subclass
 * that only keeps loop and play flags. Play sets isPlaying, Stop and Pause both clear it, and
 * isReadyToPlay always reports true.
 */
using UnityEngine;
using System;

public class LockTargetBomb : MonoBehaviour
{

	void Start () 
	{
	}
	
	void Update () 
	{
	}
}

[System.Serializable]
public class MovieTexture: Texture {
    private AudioClip clip;
    private bool looping;
    private bool playing;

    public MovieTexture() {
    }

    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
    /// <summary>
    /// Pause does the same as Stop; no playback position is kept.
    /// </summary>
    public void Pause() { isPlaying = false; }

    public AudioClip audioClip {
        get {
            return this.clip;
        }
    }

    public bool loop {
        get {
            return this.looping;
        }
        set {
            this.looping = value;
        }
    }

    public bool isPlaying {
        get {
            return this.playing;
        }
        set {
            this.playing = value;
        }
    }

    public bool isReadyToPlay {
        get {
            return true;
        }
    }
}
