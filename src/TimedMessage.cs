/*
 * Waits time seconds after Start, hands message to the AvatarPlayback singleton, then destroys its
 * own game object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimedMessage : MonoBehaviour
{
	public AvtMessage message;
	public float time;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine("WaitToPlay");
	}
	
	IEnumerator WaitToPlay()
	{
		yield return new WaitForSeconds(time);
		AvatarPlayback.Instance.Play(message);
		Destroy(this.gameObject);
	}
	
}
