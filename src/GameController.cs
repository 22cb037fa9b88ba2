/*
 * Runs one mission scene as a singleton. On start it merges the player's stored ammo into the
 * airplane's missile slots, may open the accelerometer adjuster, and starts the mission. During
 * play it toggles a pause that freezes time, hides the gameplay UI and suspends playing audio.
 * Mission outcome calls set a one-shot ended flag, record success on the player's current mission
 * and start StaticMethods.Die. QuitGame and Load show a loading label and load the level named in
 * loadLevel asynchronously, keeping this object alive until that load finishes, while ClearMemory
 * tears the scene down in timed stages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour 
{
	static GameController instance;
	public static GameController Instance
	{ get { return instance; } }
	public float missionTime;
	
	bool paused = false;
	public bool IsPaused
	{
		get { return paused; }
	}
	
	bool missionEnded = false;
	
	List<AudioSource> nowPlayingAudios;
	
	float timer;
	float timerBlinker;
	int waves = 0;	
	public int Waves
	{ get { return waves; } }
	
	Rect pauseArea;
	Vector2 size;
	
	string loadLevel = "";
	
	public ConfirmDialog confirmDial;
	public MusicController music;
	
	public AdjustAccelerometer adjustAccel;
	
	/// <summary>
	/// A newer controller replaces an older one: the previous instance's GameObject is destroyed,
	/// not this one. waves starts at one more than the completed missions, e.g. 2 completed gives
	/// 3.
	/// </summary>
	void Awake()
	{
		if (instance != null)
		{
			Destroy(instance.gameObject);
		}
		instance = this;
		
		waves = Player.Instance.MissionsCompleted + 1;
	}
	
	GameObject radarCameraObj;
	GameObject screenInputObj;
	
	void Start () 
	{
		radarCameraObj = GameObject.Find("RadarCamera");
		screenInputObj = GameObject.Find("ScreenInput");
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		timer = missionTime;
		
		Player.Instance.NewMission();
		
		// Each missile slot gets the amount of the first stored container with the same name added
		// to it, e.g. a slot holding 2 plus a stored 5 becomes 7; SetPlayerAmmo copies the amounts
		// back the other way.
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
		
		// Configurar acelerometro
		if (StateKeeper.Instance.MMControl == MovementControl.Accelerometer 
			&& !Application.isEditor)
		{
			// Skipped in the editor, where GameInput forces gamepad control anyway.
			StartCoroutine("ConfigAccel");
		}
		
		MissionManager.Instance.StartMission();
	}
	
	void Update () 
	{
		// F12 and F11 end the mission at once as completed or failed.
		if (Input.GetKeyDown(KeyCode.F12))
		{
			MissionCompleted();
		}
		
		if (Input.GetKeyDown(KeyCode.F11))
		{
			MissionFailed();
		}
		
		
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
				// Closing the pause with a key also hides the leave-mission dialog that Pause
				// opened.
				confirmDial.enabled = false;
			}
		}
	}
	
	void BackFromAd()
	{
		Unpause();
	}
	
	public void ScoreEnemy(EnemyAI enemy)
	{
		ScoreManager.Instance.Scored(enemy.reward);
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
		// Yes quits to the title screen; no calls TogglePause, which flips paused back and
		// unpauses.
		confirmDial.Confirm("Are you sure you want to leave mission? Deserters lose all equipment.",
			QuitGame, TogglePause);
		
		PauseElements();
	}
	
	/// <summary>
	/// ConfigAccel also calls this without touching the paused flag. Only sources playing at this
	/// moment are recorded, so Unpause restarts just those and leaves the stopped ones silent.
	/// </summary>
	void PauseElements()
	{
		if (radarCameraObj)
		{
			radarCameraObj.SetActive(false);
		}
		
		MinimapCamera.Instance.OnPause();
		
		UIManager.Instance.screenInput.gameObject.SetActive(false);
		UIManager.Instance.uiGameplay.gameObject.SetActive(false);
		UIManager.Instance.uiText.gameObject.SetActive(false);
		UIManager.Instance.uiHangarEnd.gameObject.SetActive(false);
		RadarCamera.Instance.gameObject.SetActive(false);
		
		ScreenInput.Instance.OnPause();
			
		Screen.showCursor = true;
		// A time scale of zero also makes Time.deltaTime zero, which freezes scaled movement and
		// timers.
		Time.timeScale = 0;
			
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
	
	/// <summary>
	/// Needs nowPlayingAudios from an earlier PauseElements call.
	/// </summary>
	void Unpause()
	{
		if(radarCameraObj)
		{
			radarCameraObj.SetActive(true);
		}
		
		MinimapCamera.Instance.OnUnpause();
		
		UIManager.Instance.screenInput.gameObject.SetActive(true);
		UIManager.Instance.uiGameplay.gameObject.SetActive(true);
		UIManager.Instance.uiText.gameObject.SetActive(true);
		UIManager.Instance.uiHangarEnd.gameObject.SetActive(true);
		RadarCamera.Instance.gameObject.SetActive(true);
		
		ScreenInput.Instance.OnUnpause();
			
		Time.timeScale = 1;
			
		//Audios
		foreach(AudioSource audio in nowPlayingAudios)
		{
			// Skips sources destroyed while the game was paused.
			if (audio)
			{
				audio.Play();
			}
		}
	}
	
	/// <summary>
	/// The loading label is drawn on uiText, which pausing had hidden, so it is shown again before
	/// Load adds the text; Load(true) also slows time to 0.01 during the load.
	/// </summary>
	void QuitGame()
	{
		loadLevel = "TitleScreen";
		UIManager.Instance.uiText.gameObject.SetActive(true);
		
		Load (true);
	}

	public void EndStage()
	{
		ClearMemory();
		EndMission.Instance.MissionEnded();
	}
	
	public void ClearMemory()
	{
		// Objects with these three tags are destroyed at once; particles, enemies, the enemy
		// camera's target and pooled bullets follow in the coroutine, one second apart.
		GameObject[] generalt = GameObject.FindGameObjectsWithTag("tiro");
		for (int i = 0; i < generalt.Length; i++) 
		{
			Destroy(generalt[i]);
		}
		
		GameObject[] waternt = GameObject.FindGameObjectsWithTag("water");
		for (int i = 0; i < waternt.Length; i++)	
		{
			Destroy(waternt[i]);
		}
		
		
		GameObject[] gt = GameObject.FindGameObjectsWithTag("Terrain");
		for (int i = 0; i < gt.Length; i++)
		{
			Destroy(gt[i]);
		}
		
		StartCoroutine("ClearingMemory");
	}
	
	IEnumerator ClearingMemory()
	{
		GameObject[] pt = GameObject.FindGameObjectsWithTag("Particle");
		for (int i = 0; i < pt.Length; i++)
		{
			Destroy(pt[i]);
		}

		// WaitForSeconds counts scaled time, so these waits stretch while the time scale is low.
		yield return new WaitForSeconds(1.0f);
		
		MissionManager.Instance.CurrentMission.DestroyEnemies();
		
		GameObject[] et = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < et.Length;i++)
		{
			Destroy(et[i]);
		}

		yield return new WaitForSeconds(1.0f);
		
		Destroy (EnemyCameraControl.Instance.current);
		
		yield return new WaitForSeconds(1.0f);
		
		AmmoPool.Instance.DestroyBullets();
	}
	
	public void Load(bool lockTime)
	{
		UIToolkit toolkit = UIManager.Instance.uiText;	
		UIText text = new UIText(toolkit, "Arimo", "Arimo_0.png");
		UITextInstance instance = text.addTextInstance("Loading...", 0, 0);
		
		// Text size follows screen height, e.g. 720 pixels gives 1.44.
		instance.textScale = 0.002f*Screen.height;
		
		instance.positionFromBottomLeft(0.05f, 0.05f);
		
		StartCoroutine("Loading", lockTime);
		
		StateKeeper.Instance.currentMusic++;
	}
	
	IEnumerator Loading(bool lockTime)
	{
		if (lockTime)
			Time.timeScale = 0.01f;
		
		Destroy(music.gameObject);
		// Keeps this object through the level change so the coroutine can finish, reset the time
		// scale and then destroy it.
		DontDestroyOnLoad(this);
		
		yield return Application.LoadLevelAsync(loadLevel);
		
		Time.timeScale = 1;
		
		Destroy(this.gameObject);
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
	
	public void EnemyKilled()
	{
		MissionManager.Instance.EnemyKilled();
	}
	
	public void MissionCompleted()
	{
		// Only the first outcome call per mission takes effect, and later ones return early. The
		// three outcome methods differ only in the success flag and the first argument passed to
		// Die.
		if (missionEnded)
			return;
		
		missionEnded = true;
		
		if (TimeCountDown.Instance)
		{
			TimeCountDown.Instance.Disable();
		}
		
		loadLevel = "MissionScreen";
		Player.Instance.currentMission.success = true;
		
		StartCoroutine(StaticMethods.Die(8, true));
	}
	
	public void MissionFailed()
	{
		if (missionEnded)
			return;
		
		missionEnded = true;
		
		if (TimeCountDown.Instance)
		{
			TimeCountDown.Instance.Disable();
		}
		
		
		loadLevel = "MissionScreen";
		Player.Instance.currentMission.success = false;
		
		StartCoroutine(StaticMethods.Die(3, false));
	}
	
	public void MissionInstantFailed()
	{
		if (missionEnded)
			return;
		
		missionEnded = true;
		
		if (TimeCountDown.Instance)
		{
			TimeCountDown.Instance.Disable();
		}
		
		loadLevel = "MissionScreen";
		Player.Instance.currentMission.success = false;
		
		StartCoroutine(StaticMethods.Die(0, false));
	}
	
	public void Dead()
	{
		// The lost airplane is always recorded. A mission already marked successful stays that
		// way; otherwise it fails.
		Player.Instance.currentMission.lostAirplane = true;

		if (Player.Instance.currentMission.success)
		{
			return;
		}
		
		MissionFailed();
	}
	
	IEnumerator ConfigAccel()
	{
		// After 0.05 s it pauses the scene elements and shows the adjuster, which calls
		// AccelAdjusted when done.
		yield return new WaitForSeconds(0.05f);
		
		PauseElements();
		
		adjustAccel.Show(AccelAdjusted);
	}
	
	/// <summary>
	/// Removes the adjuster and restores what PauseElements hid.
	/// </summary>
	void AccelAdjusted()
	{
		Destroy(adjustAccel.gameObject);
		
		Unpause();
	}
	
}
