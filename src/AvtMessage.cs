/*
 * Serializable record of one message: text, icon, audio clip, duration, priority and warning
 * flags, plus a runtime played flag.
 */
using UnityEngine;

[System.Serializable]
public class AvtMessage {
	public enum Icon { AWACS, PILOT, BOEING, SOLDIER, CAPTAIN, CIVIL }
	public string msg;
	public Icon icon;
	public AudioClip audio;
	public float duration;
	public bool priorityMsg;
	public bool warningMsg;
	
	private bool played;
	
	public bool Played {
		set { played = value; }
		get { return played; }
	}
}
