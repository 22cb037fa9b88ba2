/*
 * Turns the chosen movement control into horizontal and vertical values each frame, and for
 * gamepads binds named buttons to game actions. Setup picks an AxisMethod from the stored setting,
 * and the editor always uses the gamepad. Update then polls that axis and copies its x and y into
 * the public fields. GameAction pairs a button name with optional press and release callbacks.
 */
using UnityEngine;

public class GameAction
{
	public delegate void Action();
	
	public Action onEnter;
	public Action onExit;
	
	public string btnName;
	
	public void OnEnter()
	{
		if (onEnter != null)
			onEnter();
	}
	
	public void OnExit()
	{
		if (onExit != null)
			onExit();
	}
}
	
public class GameInput : MonoBehaviour 
{
	static GameInput instance;
	public static GameInput Instance
	{ get { return instance; } }

	InputMethod currentMethod;
	AxisMethod currentAxis;
	
	GameAction fire;
	GameAction boost;
	GameAction nextWeapon;
	GameAction prevWeapon;
	GameAction machineGun;
	GameAction pause;
	
	GameAction cam;
	GameAction minimap;
	
	[HideInInspector]
	public float horizontal;
	
	[HideInInspector]
	public float vertical;
	
	/// <summary>
	/// Unlike GameController, here a second instance destroys itself and the first one stays.
	/// </summary>
	void Awake()
	{
		if (instance != null)
		{
			Destroy(this.gameObject);
			return;
		}
		
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		Setup();
	}
	
	public void Setup()
	{
		MovementControl control = StateKeeper.Instance.MMControl;
		
		if (Application.isEditor)
			control = MovementControl.GamePad;
		
		switch (control)
		{
			case MovementControl.Accelerometer:
				currentAxis = new Acelerometer();
				currentAxis.Setup();
				break;
			case MovementControl.TouchPad:
				// Touch pad control needs no axis polling, so the component is disabled and Update
				// never runs.
				enabled = false;
				break;
			case MovementControl.GamePad:
				SetGamePadActions();
				GamePad pad = new GamePad();
				pad.Setup();
				
				// GamePad checks these buttons every frame in the order they are added.
				pad.actions.Add(machineGun);
				pad.actions.Add(pause);
				pad.actions.Add(boost);
				pad.actions.Add(fire);
				pad.actions.Add(prevWeapon);
				pad.actions.Add(nextWeapon);
				pad.actions.Add(cam);
				pad.actions.Add(minimap);
				
				currentAxis = pad;
				break;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		currentAxis.Update();
		horizontal = currentAxis.x;
		vertical = currentAxis.y;
	}
	
	public void CalibrateAccelerometer()
	{
		try
		{
			// If the axis is not an accelerometer this cast throws, and the exception is only
			// logged.
			Acelerometer acc = (Acelerometer)currentAxis;
			
			if (acc != null)
			{
				acc.CalibrateAccelerometer();
				acc.SaveCalibrationMatrix();
				
				// Refreshes the axis at once so the new calibration shows without waiting a frame.
				currentAxis.Update();
				horizontal = currentAxis.x;
				vertical   = currentAxis.y;
			}
		}
		catch (System.Exception e)
		{
			Debug.LogError(e);
		}
	}
	
	void SetGamePadActions()
	{
		GameObject player = GameObject.Find("Player");
		
		// With no Player object no actions can be bound, so input is turned off.
		if (!player)
		{
			enabled = false;
			return;
		}
		
		MachineGun machineGunScr = player.GetComponent<MachineGun>();
		
		machineGun = new GameAction();
		machineGun.onEnter = machineGunScr.StartShooting;
		machineGun.onExit = machineGunScr.StopShooting;
		machineGun.btnName = "Canon";
		
		pause = new GameAction();
		// Pause toggles when its button is released; missile and camera act only on press.
		pause.onExit = GameController.Instance.TogglePause;
		pause.btnName = "Pause";
		
		boost = new GameAction();
		boost.onEnter = MoverController.Instance.StartBoost;
		boost.onExit = MoverController.Instance.StopBoost;
		boost.btnName = "Boost";
		
		fire = new GameAction();
		fire.onEnter = AirplaneCombat.Instance.Shoot;
		fire.btnName = "Missile";
		
		prevWeapon = new GameAction();
		prevWeapon.onEnter = AirplaneCombat.Instance.PrevAmmo;
		prevWeapon.onExit = ScreenInput.Instance.PrevWeapon;
		prevWeapon.btnName = "PrevWeapon";
		
		nextWeapon = new GameAction();
		nextWeapon.onEnter = AirplaneCombat.Instance.NextAmmo;
		nextWeapon.onExit = ScreenInput.Instance.NextWeapon;
		nextWeapon.btnName = "NextWeapon";
		
		cam = new GameAction();
		cam.onEnter = SwitchCamera.Instance.SwitchCam;
		cam.btnName = "Camera";
		
		minimap = new GameAction();
		minimap.onEnter = ScreenInput.Instance.ShowMinimap;
		minimap.onExit = ScreenInput.Instance.HideMinimap;
		minimap.btnName = "Map";
	}
}
