/*
 * Builds and drives the in-flight touch HUD on UIToolkit: boost, camera, machine gun, weapon fire
 * with next and previous selection, pause, an ammo counter, and a radar with a compass that swaps
 * to a minimap. Start scales the radar rectangle from a 1024x768 layout and hands it to
 * RadarCamera. It then creates and places the buttons and binds the fire and ammo delegates to the
 * player's MachineGun and to AirplaneCombat. Touch handlers forward to other singletons, then
 * refresh the weapon icon and ammo text from AirplaneCombat's current missile. Other game code
 * calls the public methods for boost feedback, missile cooldown, pause and hiding the HUD.
 */
using UnityEngine;

public class ScreenInput : MonoBehaviour {

    private static ScreenInput instance;
    public bool showDebug; 

    public UIToolkit uiToolkitText;

    public UIToolkit uiIcons;
    public UIToolkit uiGameplay;

    UIText uiText;

    public UIScreenPosition boostPos;
    public UIScreenPosition cameraPos;
    public UIScreenPosition machinegunPos;
    public UIScreenPosition weaponsPos;
    public UIScreenPosition nextWeaponPos;
    public UIScreenPosition prevWeaponPos;
    public UIScreenPosition pausePos;
    public UIScreenPosition ammoPos;
    public Rect radarPos;
    Rect minimapPos;

    public Color boostFadingColor;

    AirplaneCombat airplaneCombat;

    /// <summary>
    /// Rows follow AirplaneCombat's missile IDs, with column 0 holding the normal sprite and column
    /// 1 the pressed one, so the row order must match those IDs.
    /// </summary>
    string[,] weapons;
    int weaponIndex;
  
    public GUIText degubTxt;

    #region Delegates
	/// <summary>
	/// Bound in SetDelegadesActions; the touch handlers call them directly, so that method must
	/// have run before any button is touched.
	/// </summary>
	delegate void    Actions();
    Actions machineOn;
    Actions machineOff;
    Actions weaponsOn;
    Actions nextAmmo;
    Actions prevAmmo;
    #endregion

    #region GameObjects
    UIButton boost_btn; 
    UIButton camera_btn; 
    UIButton machinegun_btn; 
    UIButton weapons_btn;
    UIButton nextweapon_btn;
    UIButton prevweapon_btn;
    UIButton pause_btn;
    UIButton minimap_btn;
    UIButton minimapSpt_btn;

    UITextInstance ammoAmnt; 
    UISprite compass;

    Vector3 boostStartScale;
    #endregion

    public static ScreenInput Instance{
        get{
            return instance; 
        }
    }

    public UISprite CompassSpt
    {
        get{
            return compass;
        }
    }

    void Awake(){
        if (instance == null){
            instance = this;
        }
    }

	void Start () {

        uiText = new UIText(uiToolkitText, "Arimo", "Arimo_0.png");

        weapons = new string[,] {
            {"Guided_Missiles.png",         "Guided_MissilesPRESSED.png"},
            {"Multi-Missiles.png",             "Multi-MissilesPRESSED.png"},
            {"Bomb.png",                        "BombPRESSED.png"}, 
            {"AGM-65.png",                      "AGM-65_PRESSED.png"},
            {"UnguidedRocketsHUDicon.png",      "UnguidedRocketsHUDiconPRESSED.png"}
         
        };

        weaponIndex = 0; 

        // ResizeRects turns radarPos into pixels before RadarCamera gets it, so the camera
        // viewport and the button below share one pixel rectangle.
        ResizeRects();
        RadarCamera.Instance.ResizeRadar(radarPos, ScreenResizeProportion()); 

        // The button and compass are drawn 10% larger than the camera viewport and centered on it,
        // so their frame surrounds the radar image: a 200-wide radar becomes 220 wide, shifted 10
        // left and 10 up.
        float resize = radarPos.width * 0.1f;
        radarPos.width += resize; 
        radarPos.height += resize;
        radarPos.x -=  resize * 0.5f; 
        radarPos.y -= resize * 0.5f; 

        minimap_btn = UIButton.create(uiGameplay, "Radar.png", "Radar.png", (int)radarPos.x, (int)radarPos.y);
        minimap_btn.setSize(radarPos.width, radarPos.height);
        minimap_btn.onTouchUpInside += MinimapEnter;

        // Applies the same 10% enlargement around the minimap camera's area for the button that
        // closes the minimap, which starts hidden.
        resize = minimapPos.width * 0.1f;
        minimapPos.width += resize;
        minimapPos.height += resize;
        minimapPos.x -= resize * 0.5f; 
        minimapPos.y -= resize * 0.5f; 

        minimapSpt_btn = UIButton.create(UIManager.Instance.uiHangarEnd, "pilots_camera.png", "pilots_camera.png", (int)minimapPos.x, (int)minimapPos.y);
        minimapSpt_btn.setSize(minimapPos.width, minimapPos.height);
        minimapSpt_btn.onTouchUpInside += MinimapExit;
        minimapSpt_btn.hidden = true; 

        // Drawn over the radar at the same enlarged size and turned 90 degrees; it is exposed
        // through CompassSpt and hidden while the minimap is shown.
        compass = uiGameplay.addSprite("compass.png", (int)radarPos.x, (int)radarPos.y);
        compass.setSize(radarPos.width, radarPos.height);
        compass.centerize();
        compass.eulerAngles = Vector3.forward * 90; 
        compass.zIndex = -1; 


        boost_btn = UIButton.create(uiIcons, "Afterburner_Boost.png", "Afterburner_BoostPRESSED.png",0,0);
        boost_btn.onTouchDown += BoostEnter;
        boost_btn.onTouchUp += BoostExit;
        boost_btn.centerize();
        boost_btn.autoRefreshPositionOnScaling = false; 

        // Saved once so ShrinkBoost can return to the original scale after GrowBoost enlarged it.
        boostStartScale = boost_btn.scale;

        camera_btn = UIButton.create(uiIcons, "Camera.png", "CameraPRESSED.png",0,0);
        camera_btn.onTouchDown += CameraEnter;
        camera_btn.onTouchUp += CameraExit;

        machinegun_btn = UIButton.create(uiIcons, "Machinegun.png", "MachinegunPRESSED.png",0,0);
        machinegun_btn.onTouchDown += MachineGunEnter;
        machinegun_btn.onTouchUp += MachineGunExit;

        weapons_btn = UIButton.create(uiIcons, "Guided_Missiles.png", "Guided_MissilesPRESSED.png",0,0);
        weapons_btn.onTouchDown += WeaponEnter;
        weapons_btn.onTouchUp += WeaponExit;

        nextweapon_btn = UIButton.create(uiIcons, "Next_weapon.png", "Next_weaponPRESSED.png",0,0);
        nextweapon_btn.onTouchDown += NextWeaponEnter;
        nextweapon_btn.onTouchUp += NextWeaponExit;

        prevweapon_btn = UIButton.create(uiIcons, "Previous_weapon.png", "Previous_weaponPRESSED.png",0,0);
        prevweapon_btn.onTouchDown += PrevWeaponEnter;
        prevweapon_btn.onTouchUp += PrevWeaponExit;

        pause_btn = UIButton.create(uiIcons, "Pause.png", "PausePRESSED.png",0,0);
        pausePos.SetSizeAndPosition(pause_btn);       
        pause_btn.onTouchUp += PausePressed;

        // Parented to the weapon button and placed by ammoPos in SetPosition.
        ammoAmnt = uiText.addTextInstance("00", 0.0f, 0.0f, 0.0f, -1, Color.white, UITextAlignMode.Center, UITextVerticalAlignMode.Middle);
        ammoAmnt.parentUIObject = weapons_btn;

        // With left-stick movement, the virtual joystick region is paused and switched off for the
        // whole flight; the pause methods below touch it only in touch-pad mode.
        if (StateKeeper.Instance.MMControl == MovementControl.LeftStick)
        {
            GetComponent<VirtualJoystickRegion>().OnPause();
            GetComponent<VirtualJoystickRegion>().enabled = false;
        }
        SetPosition();
        SetDelegadesActions();

        // Set after SetPosition, which sizes the weapon button, so the text scales with it: a
        // 100-wide button gives scale 0.7.
        ammoAmnt.textScale = weapons_btn.width * 0.007f;
    }

    void SetPosition(){
        boostPos.SetSizeAndPosition(boost_btn);
        cameraPos.SetSizeAndPosition(camera_btn);
        machinegunPos.SetSizeAndPosition(machinegun_btn);
        weaponsPos.SetSizeAndPosition(weapons_btn);
        nextWeaponPos.SetSizeAndPosition(nextweapon_btn);
        prevWeaponPos.SetSizeAndPosition(prevweapon_btn);

        ammoPos.SetPosition(ammoAmnt);
    }

    private void PausePressed(UIButton btn){
        
        GameController.Instance.TogglePause();
    }

    private void MinimapEnter(UIButton btn)
    {
        Debug.Log ("minimap enter");
        ShowMinimap(); 
    }

    /// <summary>
    /// ShowMinimap and HideMinimap both call ToggleCamera; each also disables or re-enables the
    /// radar camera and swaps which of the radar and minimap buttons is visible.
    /// </summary>
    public void ShowMinimap()
    {
        RadarCamera.Instance.targetCam.enabled = false; 
        MinimapCamera.Instance.ToggleCamera(); 

        minimapSpt_btn.hidden = false;
        minimap_btn.hidden = true; 

        compass.hidden = true; 
    }

    private void MinimapExit(UIButton btn)
    {
        Debug.Log ("minimap exit");
        HideMinimap(); 
    }

    public void HideMinimap()
    {
        RadarCamera.Instance.targetCam.enabled = true; 
        MinimapCamera.Instance.ToggleCamera(); 

        minimapSpt_btn.hidden = true;
        minimap_btn.hidden = false; 

        compass.hidden = false; 
    }

    private void BoostEnter(UIButton btn){
        MoverController.Instance.StartBoost();
    }

    private void BoostExit(UIButton btn){
        MoverController.Instance.StopBoost();
    }

    /// <summary>
    /// Grows to 1.5 times its size and turns red over time seconds; ShrinkBoost reverses both, back
    /// to boostStartScale and white.
    /// </summary>
    public void GrowBoost(float time)
    {
        boost_btn.scaleTo(time, new Vector3(1.5f, 1.5f, 1.5f),  Easing.Linear.easeIn);
        boost_btn.colorTo(time, Color.red, Easing.Linear.easeIn);
    }

    public void ShrinkBoost(float time)
    {
        boost_btn.scaleTo(time, boostStartScale,  Easing.Linear.easeIn);
        boost_btn.colorTo(time, Color.white, Easing.Linear.easeIn);
    }

    public void BoostReady(bool ready)
    {
        boost_btn.color = ready ? Color.white : Color.red;
    }

    /// <summary>
    /// Flashes the weapon button red and fades it back to white over t seconds.
    /// </summary>
    public void MissileCooldowm(float t)
    {
        weapons_btn.colorFromTo(t, Color.red, Color.white, Easing.Linear.easeIn); 
    }

    public void BoostFading(){
        boost_btn.color = boostFadingColor;
    }

    private void CameraEnter(UIButton btn){
    }

    private void CameraExit(UIButton btn){
        FollowAirplane.Instance.Switch();
    }

    private void MachineGunEnter(UIButton btn){
        machineOn();
    }

    private void MachineGunExit(UIButton btn){
        machineOff();
    }

    /// <summary>
    /// Fires first, then refreshes the counter from the current missile.
    /// </summary>
    private void WeaponEnter(UIButton btn){

        weaponsOn();
        SetAmmoText();

    }

    /// <summary>
    /// Resets the weapon button's sprites to those of the selected weapon.
    /// </summary>
    private void WeaponExit(UIButton btn){

        weapons_btn.uvFrame = uiIcons.uvRectForFilename(weapons[weaponIndex,0]);
        weapons_btn.highlightedUVframe = uiIcons.uvRectForFilename(weapons[weaponIndex,1]);
    }

    /// <summary>
    /// Touch-down asks AirplaneCombat to change ammo; the touch-up handler then reads the new
    /// CurrentMissileID to update the icon and counter.
    /// </summary>
    private void NextWeaponEnter(UIButton btn){
        nextAmmo();
    }

    private void NextWeaponExit(UIButton btn){

        NextWeapon();
    }

    public void NextWeapon()
    {
        // The ID indexes the weapons table, so it must stay between 0 and 4.
        weaponIndex = AirplaneCombat.Instance.CurrentMissileID;

        weapons_btn.uvFrame = uiIcons.uvRectForFilename(weapons[weaponIndex,0]);
        weapons_btn.highlightedUVframe = uiIcons.uvRectForFilename(weapons[weaponIndex,1]);

        SetAmmoText();
    }

    private void PrevWeaponEnter(UIButton btn){
        prevAmmo();
    }

    private void PrevWeaponExit(UIButton btn){
        PrevWeapon();
    }

    public void PrevWeapon()
    {
        weaponIndex = AirplaneCombat.Instance.CurrentMissileID;

        weapons_btn.uvFrame = uiIcons.uvRectForFilename(weapons[weaponIndex,0]);
        weapons_btn.highlightedUVframe = uiIcons.uvRectForFilename(weapons[weaponIndex,1]);

        SetAmmoText();
    }

    /// <summary>
    /// Exhausting ammo shows yellow, otherwise enough ammo shows green, and anything else red. The
    /// amount is padded to two digits, so 7 shows as 07 while 123 stays 123.
    /// </summary>
    void SetAmmoText()
    {
        if(airplaneCombat.CurrentMissile.IsAmmoExhausing)
        {
            ammoAmnt.color = Color.yellow; 
        }else if (airplaneCombat.CurrentMissile.IsAmmoEnough){
            ammoAmnt.color = Color.green; 
        }else{
            ammoAmnt.color = Color.red; 
        }
        ammoAmnt.text = airplaneCombat.CurrentMissile.amount.ToString("00");
    }

    void SetDelegadesActions(){
        GameObject player = GameObject.Find ("Player");
        // Without a "Player" object, the machine gun delegates stay unassigned.
        if (player)
        {
            MachineGun mg = player.GetComponent<MachineGun>();
            machineOn = new Actions (mg.StartShooting);
            machineOff = new Actions(mg.StopShooting);
        }

        airplaneCombat = AirplaneCombat.Instance;
        weaponsOn = new Actions (airplaneCombat.Shoot);
        nextAmmo = new Actions (airplaneCombat.NextAmmo);
        prevAmmo = new Actions (airplaneCombat.PrevAmmo);

        SetAmmoText();
    }

    public void OnPause()
    {
        // Blanks the counter while paused; OnUnpause writes it again.
        ammoAmnt.text = " "; 

        if (StateKeeper.Instance.MMControl == MovementControl.TouchPad)
        {
            GetComponent<VirtualJoystickRegion>().OnPause();
        }
    }

    public void OnUnpause()
    {
        SetAmmoText();

        if (StateKeeper.Instance.MMControl == MovementControl.TouchPad)
        {
            GetComponent<VirtualJoystickRegion>().OnUnpause();
        }
    }

    public void Deactivate()
    {
        if (StateKeeper.Instance.MMControl == MovementControl.TouchPad)
        {
            GetComponent<VirtualJoystickRegion>().OnPause();
        }
        boost_btn.hidden = true;
        camera_btn.hidden = true;
        machinegun_btn.hidden  = true;
        weapons_btn.hidden   = true;
        nextweapon_btn.hidden = true;
        prevweapon_btn.hidden = true;
        pause_btn.hidden = true;
        minimap_btn.hidden     = true;
        minimapSpt_btn.hidden = true; 

        ammoAmnt.hidden      = true;

        compass.hidden = true; 
    }


    /// <summary>
    /// Width and height both scale by the height ratio, so the rectangle keeps its shape, while x
    /// follows the width ratio. On 1366x768, (100, 50, 200, 200) becomes about (133, 50, 200, 200).
    /// </summary>
    Rect ResizeRect(Rect orig)
    {
        Rect resized;
        float prop, propc; 

        float height = Screen.height;
        float width= Screen.width;

        prop = height / 768.0f;
        propc = width / 1024.0f;

        resized = new Rect (orig.x * propc, orig.y * prop, 
                            orig.width * prop, orig.height * prop);

        return resized; 
    }

    /// <summary>
    /// Unlike ResizeRect, width follows the width ratio, so the shape stretches with the screen's
    /// aspect.
    /// </summary>
    Rect ResizeRectProp(Rect orig)
    {
        Rect resized;
        float prop, propc; 

        float height = Screen.height;
        float width= Screen.width;

        prop = height / 768.0f;
        propc = width / 1024.0f;

        resized = new Rect (orig.x * propc, orig.y * prop, 
                            orig.width * propc, orig.height * prop);

        return resized; 
    }

    /// <summary>
    /// Returns the width and height ratios against the 1024x768 layout, as (x, y).
    /// </summary>
    static Vector2 ScreenResizeProportion()
    {
        float prop, propc; 

        float height = Screen.height;
        float width= Screen.width;

        prop = height / 768.0f;
        propc = width / 1024.0f;

        return new Vector2 (propc, prop); 
    }

    void ResizeRects()
    {
        radarPos = ResizeRect (radarPos);
        // Right-aligns the radar with a gap of 10% of its width: on a 1024-wide screen, a 200-wide
        // radar sits at x 804.
        radarPos.x = Screen.width - radarPos.width - .1f * radarPos.width; 
        minimapPos = MinimapCamera.Instance.Cam.pixelRect;
        // The camera rectangle counts y from the bottom; this flips it to the top-origin y used
        // for the GUI button.
        minimapPos.y = Screen.height - minimapPos.y - minimapPos.height; 
    }
}
