/*
 * Drives a timed mission with its own enemy spawning and pause menu. Update counts the mission
 * timer down, blinks the displayed time in the last 30 seconds, ends the mission at zero, and
 * spawns air enemies at a fixed interval while waves remain. Pausing freezes time, hides the radar
 * and screen input, blurs the active camera, pauses video and suspends playing audio. OnGUI then
 * draws an IMGUI pause window that the mouse or the arrow keys and Return can drive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameControllerBkp : MonoBehaviour 
{
	static GameControllerBkp instance;
	public static GameControllerBkp Instance
	{ get { return instance; } }
	
	int score = 0;
	
	bool paused = false;
	public bool IsPaused
	{
		get { return paused; }
	}
	
	List<AudioSource> nowPlayingAudios;
	
	public float missionTime;
	float timer;
	float timerBlinker;
	bool timerShow = true;
	
	bool timesUp = false;
	public bool TimesUp
	{ get { return timesUp; } } 
	
	public string TimeLeft
	{ 
		get 
		{ 
			return (timerShow?StaticMethods.TimeFormatter(timer):string.Empty); 
		} 
	}
	
	public int Score
	{ get { return score; } }

	int buttonId = 0;
	
	float spawnTimer = 0f;
	
	int waves = 0;
	
	public int Waves
	{ get { return waves; } }
	
	bool isMobile = false;
	
	public bool IsMobile
	{ get { return isMobile; } }
	
	Rect pauseArea;
	Vector2 size;
	
	public Transform[] airSpawners;
	public Transform[] airEnemies;
	
	public Transform[] groundSpawners;
	public Transform[] groundEnemies;
	public Transform[] groundPackages;
	
	/// <summary>
	/// The previous instance's GameObject is destroyed. isMobile is true only on the Android and
	/// iPhone players.
	/// </summary>
	void Awake()
	{
		if (instance != null)
			Destroy(instance.gameObject);
		instance = this;
		
		waves = Player.Instance.MissionsCompleted + 1;

		isMobile = Application.platform == RuntimePlatform.Android
				|| Application.platform == RuntimePlatform.IPhonePlayer;
	}
	
	GameObject radarCameraObj;
	GameObject screenInputObj;
	
	void Start () 
	{
		radarCameraObj = GameObject.Find("RadarCamera");
		screenInputObj = GameObject.Find("ScreenInput");
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		timer = missionTime;
		
		// The first wave arrives 5 s after start and later waves every 30 s.
		spawnTimer = 5.0f;
		
		Player.Instance.NewMission();
		
		if (Player.Instance.ammo != null && Player.Instance.ammo.Count > 0)
		{
			for (int i = 0; i < AirplaneCombat.Instance.missiles.Length; i++)
			{
				foreach (CAmmoContainer container in Player.Instance.ammo)
				{
					if (AirplaneCombat.Instance.missiles[i].aName.Equals(container.aName))
					{
						AirplaneCombat.Instance.missiles[i].amount += container.amount;
						break;
					}
				}
			}
		}
	}
	
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P))
		{
			paused = !paused;
			if (paused)
			{
				Pause();
			}
			else
			{
				Unpause();
			}
		}
		
		// Once time is up, the countdown, spawning and arrow-key menu navigation below no longer
		// run.
		if (timesUp)
			return;
		
		// deltaTime is zero while paused, so the timer holds still.
		timer -= Time.deltaTime;
		
		if (timer < 30)
		{
			// Below 30 s timerShow flips every 0.25 s, so TimeLeft switches between the formatted
			// time and an empty string.
			if(timerBlinker <= 0)
			{
				timerBlinker = 0.25f;
				timerShow = !timerShow;
			}
			timerBlinker -= Time.deltaTime;
		}
		
		if (timer <= 0)
		{
			timer = 0;
			timesUp = true;
			SwitchCamera.Instance.cameraList[SwitchCamera.Instance.cam].AddComponent<BlurEffect>();
			StartCoroutine(StaticMethods.Die(3, false));
		}
		
		spawnTimer -= Time.deltaTime;
		
		if (spawnTimer <= 0)
		{
			spawnTimer = 30;
			
			// waves drops on every tick even when nothing spawns, e.g. a start of 3 spawns at 5,
			// 35 and 65 s.
			if (waves > 0)
			{
				SpawnEnemyA();
				SpawnEnemyT();
			}
			
			waves--;
		}
		
		if (!paused)
			return;
		
		// buttonId wraps between the two menu buttons: 0 is resume and 1 is quit.
		if (Input.GetKeyUp(KeyCode.DownArrow))
		{
			buttonId++;
			if (buttonId > 1)
				buttonId = 0;
		}
		if (Input.GetKeyUp(KeyCode.UpArrow))
		{
			buttonId--;
			if (buttonId < 0)
				buttonId = 1;
		}
			
	}
	
	bool confirmExit = false;
	private void OnGUI()
	{
		if (!paused)
			return;

		// The pause window is 300 by 300 and centered on the screen.
		GUI.Window(0, new Rect(Screen.width * 0.5f - 150, Screen.height * 0.5f - 150, 300, 300), PauseWindow, "Game paused");
	}
	
	private void PauseWindow(int windowId)
	{
		// Quit asks for confirmation first; no returns to the two-button menu.
		if (confirmExit)
		{
			GUI.Label(new Rect(110, 45, 100, 20), "Are you sure?");
			
			if (GUI.Button(new Rect(30, 100, 100, 100),"YES"))
			{
				QuitGame();
			}
			else if (GUI.Button(new Rect(160, 100, 100, 100),"NO"))
			{
				confirmExit = false;
			}
		}
		else
		{
			GUI.SetNextControlName("button0");
			if (GUI.Button(new Rect(5, 20, 290, 130), "RESUME GAME"))
			{
				paused = false;
				Unpause();
			}
			
			GUI.SetNextControlName("button1");
			if (GUI.Button(new Rect(5, 165, 290, 130), "QUIT"))
			{
				confirmExit = true;
			}
			
			// Return activates whichever button has keyboard focus, and focus is set from buttonId
			// on every GUI pass.
			if (Input.GetKeyUp(KeyCode.Return))
			{
				if (GUI.GetNameOfFocusedControl() == "button0")
				{
					paused = false;
					Unpause();
				}
				if (GUI.GetNameOfFocusedControl() == "button1")
				{
					QuitGame();
				}
			}
			
			
			GUI.FocusControl("button" + buttonId);
		}
	}
	
	public void TogglePause()
	{
		paused = !paused;
		if (paused)
		{
			Pause();
		}
		else
		{
			Unpause();
		}
	}
	
	void Pause()
	{
		if(radarCameraObj)
		{
			radarCameraObj.SetActive(false);
		}
		
		if(screenInputObj)
		{
			screenInputObj.SetActive(false);
		}
		
		Screen.showCursor = true;
		Time.timeScale = 0;
		
		// The blur is added here and removed in Unpause; running out of time adds one too.
		SwitchCamera.Instance.cameraList[SwitchCamera.Instance.cam].AddComponent<BlurEffect>();
		
		VideoPlayback.Instance.PauseVideo();
		
		//Audios
		AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		nowPlayingAudios = new List<AudioSource>();
		
		foreach (AudioSource audio in audios)
		{
			if (audio.isPlaying)
			{
				nowPlayingAudios.Add(audio);
			}
		}
		
		foreach(AudioSource audio in nowPlayingAudios)
		{
			audio.Pause();
		}
	}
	
	void Unpause()
	{
		// Clears the quit confirmation so the menu reopens on its two buttons.
		confirmExit = false;
		
		if(radarCameraObj)
		{
			radarCameraObj.SetActive(true);
		}
		
		if(screenInputObj)
		{
			screenInputObj.SetActive(true);
		}
		
		Time.timeScale = 1;
		
		Destroy(SwitchCamera.Instance.cameraList[SwitchCamera.Instance.cam].GetComponent<BlurEffect>());
		
		VideoPlayback.Instance.UnpauseVideo();
		
		//Audios
		foreach(AudioSource audio in nowPlayingAudios)
		{
			if (audio)
			{
				audio.Play();
			}
		}
	}
	
	void QuitGame()
	{
		AudioListener listener = FindObjectOfType(typeof(AudioListener)) as AudioListener;
		listener.enabled = false;
		
		// Quitting happens from the paused state, where the time scale is zero, so it is reset
		// before loading.
		Time.timeScale = 1;
		
		Application.LoadLevel("TitleScreen");
	}
	
	void SpawnEnemyA()
	{
		for (int i = 0; i < airSpawners.Length; i++) 
		{
			// Only spawners more than 500 units from the player spawn, one random air enemy each.
			// Integer Random.Range excludes its upper bound, so every index is in range.
			float distance = Vector3.Distance(airSpawners[i].position, AirplaneMotion.Instance.transform.position);
			
			if (distance > 500)
			{
				int rand = Random.Range(0, airEnemies.Length);
				Instantiate(airEnemies[rand], airSpawners[i].position, Quaternion.identity);
			} 
		}
	}
	
	void SpawnEnemyT()
	{
	}
	
	public void SetPlayerAmmo ()
	{
		for (int i = 0; i < AirplaneCombat.Instance.missiles.Length; i++)
		{
			foreach (CAmmoContainer container in Player.Instance.ammo)
			{
				if (AirplaneCombat.Instance.missiles[i].aName.Equals(container.aName))
				{
					container.amount = AirplaneCombat.Instance.missiles[i].amount;
					break;
				}
			}
		}
	}
	
	IEnumerator Dead()
	{
		Debug.Log("Started Dead em GameController");
		// Marks the mission failed, then loads the GameOver scene after 3 s.
		Player.Instance.currentMission.success = false;
		
		yield return new WaitForSeconds(3);
		Application.LoadLevel("GameOver");
	}
}
