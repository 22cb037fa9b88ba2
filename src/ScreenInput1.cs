/*
 * Builds and runs the in-flight touch controls. Start scales inspector rects from a 1024x768
 * layout to the current screen, creates a TouchButton for each control wired to gameplay
 * singletons, and collects them in buttons. Update passes every touch to every button. OnGUI draws
 * each button's current texture plus the missile count, colored by ammo level. The next and
 * previous buttons cycle weapons_btn through five normal/pressed texture pairs.
 */
using UnityEngine;

public class ScreenInput1 : MonoBehaviour {
	static ScreenInput  instance;
	public static ScreenInput  Instance
	{
		get
		{
			return instance;
		}
	}
	public bool showDebug = false;
	public Texture agm65,agm65Pressed;
	public Texture boost,boostPressed;
	public Texture bomb, bombPressed;
	public Texture camerat, cameratPressed;
	public Texture guidedMissiles, guidedMissilesPressed;
	public Texture machinegun,machinegunPressed;
	public Texture multiMissiles, multiMissilesPressed;
	public Texture nuclearMissile, nuclearMissilePressed;
	public Texture nextWeapon, nextWeaponPressed;
	public Texture prevWeapon, prevWeaponPressed;
	public Texture pause, pausePressed;
	public Texture radar, radarSweep;

	public Rect boostPos, cameraPos, machinegunPos, weaponsPos, nextWeaponPos, prevWeaponPos, pausePos, radarPos, ammoPos;
	public GUIStyle ammoStyle;
	private AirplaneCombat airplaneCombat;
	/// <summary>
	/// Five rows, each holding a weapon's normal texture at column 0 and its pressed texture at
	/// column 1.
	/// </summary>
	private Texture[,] weapons;
	/// <summary>
	/// Current row in weapons, wrapped at both ends.
	/// </summary>
	private int weaponIndex;
	private TouchButton[] buttons;
	public GUIText degubTxt;

	TouchButton boost_btn, camera_btn, machinegun_btn, weapons_btn, nextweapon_btn, prevweapon_btn, pause_btn;

	// Use this for initialization
	void Start () {
	
		weapons = new Texture[5,2];
		weapons[0,0] = guidedMissiles;
		weapons[0,1] = guidedMissilesPressed;
		
		weapons[1,0] = multiMissiles;
		weapons[1,1] = multiMissilesPressed;
		
		weapons[2,0] = bomb;
		weapons[2,1] = bombPressed;
		
		weapons[3,0] = agm65;
		weapons[3,1] = agm65Pressed;
		
		weapons[4,0] = nuclearMissile;
		weapons[4,1] = nuclearMissilePressed;
		weaponIndex = 0;
		
		// Rects must be scaled before the buttons are built, since TouchButton copies its rect
		// into a bottom-origin area at construction.
		ResizeRects();
		
		// Derived from the already-scaled weaponsPos, so it is not scaled again: weaponsPos (100,
		// 600, 100, 100) gives (160, 600, 30, 30), the top-right corner of the weapon button.
		ammoPos = new Rect(weaponsPos.x + weaponsPos.width * 0.6f, weaponsPos.y, weaponsPos.width * 0.3f, weaponsPos.height * 0.3f);
		
		// The radar gets the width and height scale factors alongside its scaled rect.
		RadarCamera.Instance.ResizeRadar(radarPos, ScreenResizeProportion());
		
		
		boost_btn = new TouchButton(boostPos, boost, boostPressed);
		boost_btn.onEnter = BoostEnter;
		boost_btn.onExit = BoostExit;
		
		camera_btn = new TouchButton(cameraPos, camerat, cameratPressed);
		camera_btn.onEnter = CameraEnter;
		// The camera switches on release, not on press.
		camera_btn.onExit = SwitchCamera.Instance.SwitchCam;
		
		machinegun_btn = new TouchButton(machinegunPos, machinegun, machinegunPressed);
		GameObject player = GameObject.Find("Player");
		// Machine gun callbacks are wired only when an object named Player exists.
		if (player)
		{
			MachineGun mg = player.GetComponent<MachineGun>();
			machinegun_btn.onEnter = mg.StartShooting;
			machinegun_btn.onExit = mg.StopShooting;
		}
		
		weapons_btn = new TouchButton(weaponsPos, weapons[0,0], weapons[0,1]);
		weapons_btn.onEnter = AirplaneCombat.Instance.Shoot;
		weapons_btn.onExit = WeaponExit;
		
		nextweapon_btn = new TouchButton(nextWeaponPos, nextWeapon, nextWeaponPressed);
		nextweapon_btn.onEnter = AirplaneCombat.Instance.NextAmmo;
		nextweapon_btn.onExit = NextWeaponExit;
		
		prevweapon_btn = new TouchButton(prevWeaponPos, prevWeapon, prevWeaponPressed);
		prevweapon_btn.onEnter = AirplaneCombat.Instance.PrevAmmo;
		prevweapon_btn.onExit = PrevWeaponExit;
		
		pause_btn = new TouchButton(pausePos, pause, pausePressed);
		// Pause fires on release only.
		pause_btn.onExit = GameController.Instance.TogglePause;
		
		buttons = new TouchButton[7];
		buttons[0] = boost_btn;
		buttons[1] = camera_btn;
		buttons[2] = machinegun_btn;
		buttons[3] = weapons_btn;
		buttons[4] = nextweapon_btn;
		buttons[5] = prevweapon_btn;
		buttons[6] = pause_btn;
		degubTxt.gameObject.SetActive(showDebug);
		// OnGUI reads ammo from this component, found by the Player tag.
		airplaneCombat = GameObject.FindGameObjectWithTag("Player").GetComponent<AirplaneCombat>();
	}
	
	// Update is called once per frame
	void Update () {
		// Each TouchButton remembers one finger, so every touch is offered to every button.
		if (Input.touches.Length > 0)
		{
			foreach (Touch t in Input.touches)
			{
				foreach (TouchButton b in buttons)
					b.CheckTouch(t);
			}
		}
		// Releasing comma cycles to the next weapon texture, just like releasing the next button.
		if (Input.GetKeyUp(KeyCode.Comma))
		{
			NextWeaponExit();
		}
	}
	
	void OnGUI()
	{
		// Drawing only on Repaint avoids drawing once per GUI event.
		if (Event.current.type == EventType.Repaint)
		{					
			GUI.DrawTexture(boostPos, boost_btn.texture);
			GUI.DrawTexture(cameraPos, camera_btn.texture);
			GUI.DrawTexture(machinegunPos, machinegun_btn.texture);
			GUI.DrawTexture(nextWeaponPos, nextweapon_btn.texture);
			GUI.DrawTexture(prevWeaponPos, prevweapon_btn.texture);
			GUI.DrawTexture(pausePos, pause_btn.texture);
			GUI.DrawTexture(weaponsPos, weapons_btn.texture);
			// Green takes precedence over yellow, then red; the color is reset to white after the
			// label so later GUI is not tinted.
			if (airplaneCombat.CurrentMissile.IsAmmoEnough)
			{
				GUI.color = Color.green;
			}
			else if (airplaneCombat.CurrentMissile.IsAmmoExhausing)
			{
				GUI.color = Color.yellow;
			}
			else
			{
				GUI.color = Color.red;
			}
			GUI.Label(ammoPos, airplaneCombat.CurrentMissile.amount.ToString(), ammoStyle);
			GUI.color = Color.white;
		}
	}
	
	void PausePressed()
	{
		degubTxt.text = "Pause Pressed";
	}
	
	void BoostEnter()
	{
		degubTxt.text = "Boost Pressed";
		MoverController.Instance.Boost();
	}
	void BoostExit()
	{
		degubTxt.text = "Boost Released";
	}
	
	void CameraEnter()
	{
		degubTxt.text = "Camera Pressed";
	}
	
	void CameraExit()
	{
		degubTxt.text = "Camera Released";
		
	}
	
	void MachineGunEnter()
	{
		degubTxt.text = "MachineGun Pressed";
	}
	void MachineGunExit()
	{
		degubTxt.text = "MachineGun Released";
	}
	
	void WeaponEnter()
	{
		degubTxt.text = "Weapon Pressed";
	}
	void WeaponExit()
	{
		degubTxt.text = "Weapon Released";
	}
	
	void NextWeaponEnter()
	{
		degubTxt.text = "NExt Weapon Pressed";
	}
	void NextWeaponExit()
	{
		degubTxt.text = "Next Weapon Released";
		// Wraps forward: index 4 goes back to 0.
		if (weaponIndex < weapons.GetLength(0) - 1)
		{
			weaponIndex ++;
		}
		else
		{
			weaponIndex = 0;
		}
		weapons_btn.onNormal = weapons[weaponIndex,0];
		weapons_btn.onPressed = weapons[weaponIndex,1];
		// Reset shows the new normal texture at once.
		weapons_btn.Reset();
	}
	
	void PrevWeaponEnter()
	{
		degubTxt.text = "Prev Weapon Pressed";
	}
	void PrevWeaponExit()
	{
		degubTxt.text = "Prev Weapon Released";
		degubTxt.text = "Next Weapon Released";
		// Wraps backward: index 0 goes to 4, the last row.
		if (weaponIndex > 0)
		{
			weaponIndex --;
		}
		else
		{
			weaponIndex = weapons.GetLength(0) - 1;
		}
		Debug.Log("weaponIndex: " + weaponIndex);
		weapons_btn.onNormal = weapons[weaponIndex,0];
		weapons_btn.onPressed = weapons[weaponIndex,1];
		weapons_btn.Reset();
	}
	
	/// <summary>
	/// Position scales per axis, but width and height both use the height ratio to keep the aspect:
	/// on 1920x1080, (100, 100, 64, 64) becomes (187.5, 140.6, 90, 90).
	/// </summary>
	Rect ResizeRect(Rect orig)
	{
		Rect result;
		float rHeight, rWidth;
		float cHeight = Screen.height;
		float cWidth = Screen.width;
		
		rHeight = cHeight / 768f;rWidth = cWidth / 1024f;
		result = new Rect(orig.x * rWidth, orig.y * rHeight, orig.width * rHeight, orig.height * rHeight);
		return result;
	}
	/// <summary>
	/// Unlike ResizeRect, width follows the width ratio, so the rect stretches with the screen.
	/// </summary>
	Rect ResizeRectProp(Rect orig)
	{
		Rect result;
		float rHeight, rWidth;
		float cHeight = Screen.height;
		float cWidth = Screen.width;
		
		rHeight = cHeight / 768f;rWidth = cWidth / 1024f;
		result = new Rect(orig.x * rWidth, orig.y * rHeight, orig.width * rWidth, orig.height * rHeight);
		return result;
	}	
	/// <summary>
	/// Returns (width / 1024, height / 768), the factors passed to the radar.
	/// </summary>
	static Vector2 ScreenResizeProportion()
	{
		float rHeight, rWidth;
		float cHeight = Screen.height;
		float cWidth = Screen.width;
		
		rHeight = cHeight / 768f;
		rWidth = cWidth / 1024f;

		return new Vector2(rWidth,rHeight);
	}
	
	void ResizeRects()
	{
		boostPos = ResizeRect(boostPos);
		cameraPos = ResizeRect(cameraPos);
		machinegunPos = ResizeRect(machinegunPos);
		weaponsPos = ResizeRect(weaponsPos);
		nextWeaponPos = ResizeRect(nextWeaponPos);
		prevWeaponPos = ResizeRect(prevWeaponPos);
		pausePos = ResizeRect(pausePos);
		// radarPos is scaled here too; ammoPos is derived afterwards from the scaled weaponsPos.
		radarPos = ResizeRect(radarPos);
		
	}
}
