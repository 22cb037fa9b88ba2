using System;
using UnityEngine;


/*
 * Cross class that associates a VideoEvent with a timestamp
 */
[Serializable]
public class CVideoEvent {
	public VideoEvent vEvent;
	public float timeStamp;
	
	public CVideoEvent(VideoEvent ve, float ts) {
		vEvent = ve;
		timeStamp = ts;
	}
}
