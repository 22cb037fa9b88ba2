using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (GUITexture))]
[RequireComponent (typeof (AudioSource))]

/*
 * This class controls the playback of video clips during a level
 */
public class VideoPlayback : MonoBehaviour {
	// Queue that will contain the video requests, and their timestamps
	private List<CVideoEvent> videoQueue;
	//Static fields
	private static VideoPlayback instance;
	public CVideo videoIncomingMissile;
	public CVideo[] videosDamageRecieved;
	public CVideo[] videosTargetDestroyed;
	public CVideo videoOutsideMap;
	public CVideo videoTargetLockedMig23;
	public CVideo videoMissionAccomplished;
	public Texture2D staticPilotTex, windowFrame;
	
	bool isPlaying = false, readyToPlay = true, isPaused = false;
	public bool bAutoPlay = true;
	float startTime;
	
	string caption;
	
	//Used to delay notification that incoming missile
	float missileNotificationDelay = 0.0f;
	
	float hitNotificationDelay = 0.0f;

	// Positions of Gui Textures
	Rect msgPos, windosFramePos, captionPos;
	
	// Singleton design pattern
	public static VideoPlayback Instance {
		get { return instance; }
	}
	
	// Determine if playback is currently playing some video
	public bool IsPlaying {
		get { return isPlaying; }
	}
	
	// Missile notification delay property
	public float MissileNotificationDelay {
		get { return missileNotificationDelay; }
		set { missileNotificationDelay = value;	}
	}
	
	// Hit notification delay property
	public float HitNotificationDelay {
		get { return hitNotificationDelay; }
		set { hitNotificationDelay = value;	}
	}
	
	void Awake()
	{
		// Singleton control of this class
		if (instance != null) {
			Destroy(instance.gameObject);
		}
		instance = this;
		
		if (!StateKeeper.Instance.SoundOn)
			audio.mute = true;
	}
	
	// Use this for initialization
	void Start () {
		// Initialize queue to avoid NullExceptions
		videoQueue = new List<CVideoEvent>();
		
		// Build positions for GUI textures
		
		
		float msgWidth = (Screen.width/8);
		float msgHeight = msgWidth/4*3;
		float msgPosY = Screen.height/2 - msgHeight /1.2f;
		float msgPosX = Screen.width - msgWidth - 5;
		msgPos = new Rect(msgPosX, msgPosY, msgWidth, msgHeight);
		captionPos = new Rect(msgPosX, msgPosY + msgHeight, msgWidth + 30, 30);
		windosFramePos = new Rect(msgPosX - 10, msgPosY - 10, msgWidth + 20, msgHeight + 15);
	}
	
	void Update() {
		// Update notification variables
		if (missileNotificationDelay > 0) {
			missileNotificationDelay -= Time.deltaTime;
		}
		
		if (hitNotificationDelay > 0) {
			hitNotificationDelay -= Time.deltaTime;
		}
	}
	
	void OnGUI() {
		
		// Parchecar que nunca se intente reproducir sino hay video asignado o no se puede reproducir
		if (audio == null || !readyToPlay)
			return;
		
		if (audio.isPlaying){
			GUI.DrawTexture(msgPos, staticPilotTex);	
			GUI.Label(captionPos, caption);
			if(windowFrame != null)
				GUI.DrawTexture(windosFramePos, windowFrame);
		}
	}

	// Adds VideoEvent to the queue if the corresponding event has a successive appearance (but is not a repeated event)
	public void PlayVideo(VideoEvent ve) {
		
		if (!readyToPlay)
			return;
		if (videoQueue.Count == 0)
			videoQueue.Add(new CVideoEvent(ve, Time.time));
		else if (ve != videoQueue[videoQueue.Count-1].vEvent && 
				 videoQueue[videoQueue.Count-1].vEvent != VideoEvent.MISION_COMPLETE)
			videoQueue.Add(new CVideoEvent(ve, Time.time));
		
		if (isPlaying) return;

		isPlaying = true;
		StartCoroutine(PlayVideoQueue());
	}

	IEnumerator PlayVideoQueue() {
		// Play each video as necessary
		int lastVE = -1;
		for (int i = 0; i < videoQueue.Count; i++) {
			// If the video happened at least 5 seconds ago (and isn't waiting for MISSION_COMPLETE), discard it
			if (videoQueue[i].timeStamp >= Time.time - 5.0f || videoQueue[i].vEvent == VideoEvent.MISION_COMPLETE) {
				lastVE = (int)videoQueue[i].vEvent;
				PlayVideoItem (videoQueue[i].vEvent);
				// Block while playing or paused
				while(audio.isPlaying || isPaused) {
					yield return new WaitForEndOfFrame();
				}
			}
		}
		if (lastVE != -1 && lastVE != (int)videoQueue[videoQueue.Count-1].vEvent) {
			lastVE = (int)videoQueue[videoQueue.Count-1].vEvent;
			videoQueue.Clear();
			isPlaying = false;
			PlayVideo((VideoEvent)lastVE);
		}
		else {
			videoQueue.Clear();
			isPlaying = false;
		}
	}
	
	/* 
	 * Chooses which video to play according to VideoEvent ve
	 */
	void PlayVideoItem(VideoEvent ve) {
	
		// Check for video assignment and audio availability
		if (audio.clip != null) {
			audio.Stop();
		}
		
		// Choose appropriate video and caption, depending on event
		switch (ve) {
			
		case VideoEvent.INCOMING_MISSILE:
			// Assign videos and audio sources according to video type
			audio.clip = videoIncomingMissile.caudio;
			caption = "Incoming missile!";
			break;
		
		case VideoEvent.PLANE_HIT:
			if (AirplaneMotion.Instance.Life >= 90)
			{
				audio.clip = videosDamageRecieved[0].caudio;
			}
			else if (AirplaneMotion.Instance.Life >= 60)
			{
				audio.clip = videosDamageRecieved[1].caudio;
			}
			else
			{
				audio.clip = videosDamageRecieved[2].caudio;
			}
			caption = "We got hit!";
			break;
		
		case VideoEvent.PLAYER_OUTSIDE_MAP:
			audio.clip = videoOutsideMap.caudio;
			caption = "Heading away! Turn back!";
			break;
			
		case VideoEvent.TARGET_DESTROYED:
			int destroyMsgIndex = Random.Range(0, videosTargetDestroyed.Length);
			audio.clip = videosTargetDestroyed[destroyMsgIndex].caudio;
			caption = "Target Destroyed!";
			break;	
		
		case VideoEvent.MISION_COMPLETE:
			audio.clip = videoMissionAccomplished.caudio;
			caption = "Mission Accomplished!!";
			break;	
			
		default:
			break;
		}

		audio.Play();
	}
	
	/*
	 * Video Treatment methods
	 */
	
	public void PauseVideo () {
		isPaused = true;
		if (audio.isPlaying)
			audio.Pause();
	}
	
	public void UnpauseVideo() {
		isPaused = false;
		if (isPlaying)
			if (audio != null) {
				audio.Play();
			}
	}
	
	public void StopVideo() {
		if (audio.isPlaying)
			audio.Stop();		
	}
	
	public void AbortVideo() {
		readyToPlay = false;
		isPlaying = false;
		videoQueue.Clear();
		StopAllCoroutines();
		StopVideo();
	}
}
