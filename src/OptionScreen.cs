/*
 * Draws and runs the options menu with immediate-mode GUI. Start lays out touch buttons from
 * proportional rects and binds each release to a handler. OnGUI draws the buttons, marks the
 * active choice of each setting and binds the sensitivity slider. Handlers write settings to
 * StateKeeper and apply them at once to audio, music or input, and Back saves them and returns to
 * the title screen. Choosing the accelerometer first passes through a calibration screen, and
 * profile reset waits on a confirmation dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionScreen : MonoBehaviour {
public TitleScreen titleScreen;

public FadeInOut fade;
public ConfirmDialog confirmDiag;
public AdjustAccelerometer adjustAccel;

	//StyleProporties---------------------------------
public GUIStyle sliderStl,thumbStl,labelStl;
public Texture background,selectedTex,contrSensBG;

public  TouchButton sndOnBtn,sndOffBtn;
public  TouchButton musicOnBtn,musicOffBtn;
public  TouchButton invertCtrBtn;
public  TouchButton resetProfBtn;
public  TouchButton atmOnBtn,atmOffBtn;
public  TouchButton touchScrnBtn,accellBtn;
public  TouchButton backBtn;

public Rect sndOnProp,sndOffProp;
public Rect musicOnProp,musicOffProp;
public Rect touchScrProp,accelProp;
public Rect atmOnProp,atmOffProp;
public Rect inverCtrProp;
public Rect resetProfProp;
public Rect contrSensBGProp,controlSliderProp;
public Rect backProp;
	//--------------------------------------------------
	
private Rect bgRct,controlSensBGRct,controlSliderRct;

	//OptionManagement-------------------------------
private bool waitingConfirm,loading;
private List<TouchButton> buttons;
	//-----------------------------------------------

	//Version----------------------------------------
public int r_major;
public int r_minor;
public int r_build;
public int r_fix;
public int beta;
	//-----------------------------------------------

	//Cheat puposes
private int cloudTouchCount,cloudTouchCount2;
private float elapsedTime;

/// <summary>
/// Starting from string.Empty makes every + a string concatenation, so the char '.' is appended
/// rather than added to r_major as a number. Versions 1, 2, 3 with fix 0 give 1.2.3, and with fix 4
/// give 1.2.3.4.
/// </summary>
public string Version{
  get{
    return string.Empty
           +r_major+'.'
           +r_minor+'.'
           +r_build
           +(r_fix==0?string.Empty:"."+(r_fix));
  }
}

void Start () {
  // Layout and handlers are set on the button fields directly; the list built next only fixes the
  // order in which OnGUI checks and draws them.
  SetupButtons();

  buttons = new List<TouchButton>();
  buttons.Add(sndOnBtn);
  buttons.Add(sndOffBtn);
  buttons.Add(musicOnBtn);
  buttons.Add(musicOffBtn);   
  buttons.Add(invertCtrBtn);
  buttons.Add(atmOnBtn);
  buttons.Add(atmOffBtn);
  buttons.Add(resetProfBtn);
  buttons.Add(touchScrnBtn);
  buttons.Add(accellBtn);
  buttons.Add(backBtn);

  // Fill background and state rect
  bgRct = new Rect(0,0,Screen.width,Screen.height);
}

void SetupButtons(){
  // Buttons get screen rects from proportional rects through PropToRectHSqr, while the two
  // sensitivity rects below use PropToRect.
  sndOnBtn.SetRectAndArea(RectUtility.PropToRectHSqr(sndOnProp));
  sndOffBtn.SetRectAndArea(RectUtility.PropToRectHSqr(sndOffProp));
  
  musicOnBtn.SetRectAndArea(RectUtility.PropToRectHSqr(musicOnProp));
  musicOffBtn.SetRectAndArea(RectUtility.PropToRectHSqr(musicOffProp));  
  
  invertCtrBtn.SetRectAndArea(RectUtility.PropToRectHSqr(inverCtrProp));
  
  atmOnBtn.SetRectAndArea(RectUtility.PropToRectHSqr(atmOnProp));
  atmOffBtn.SetRectAndArea(RectUtility.PropToRectHSqr(atmOffProp));
  
  resetProfBtn.SetRectAndArea(RectUtility.PropToRectHSqr(resetProfProp));

  touchScrnBtn.SetRectAndArea(RectUtility.PropToRectHSqr(touchScrProp));
  accellBtn.SetRectAndArea(RectUtility.PropToRectHSqr(accelProp));
  
  backBtn.SetRectAndArea(RectUtility.PropToRectHSqr(backProp));

  controlSensBGRct  = RectUtility.PropToRect(contrSensBGProp);
  controlSliderRct  = RectUtility.PropToRect(controlSliderProp);

  sndOnBtn.onExit         = new TouchButton.TouchEvent(SoundOn);
  sndOffBtn.onExit        = new TouchButton.TouchEvent(SoundOff);
  musicOnBtn.onExit       = new TouchButton.TouchEvent(MusicOn);
  musicOffBtn.onExit      = new TouchButton.TouchEvent(MusicOff);
  invertCtrBtn.onExit     = new TouchButton.TouchEvent(InvertControl);
  atmOnBtn.onExit         = new TouchButton.TouchEvent(AtmOn);
  atmOffBtn.onExit        = new TouchButton.TouchEvent(AtmOff);
  resetProfBtn.onExit     = new TouchButton.TouchEvent(ConfirmReset);
  touchScrnBtn.onExit     = new TouchButton.TouchEvent(SetTouchScreen);
  accellBtn.onExit        = new TouchButton.TouchEvent(ConfirmAccel);
  backBtn.onExit          = new TouchButton.TouchEvent(Back);

}

void SoundOn(){
 StateKeeper.Instance.SoundOn  =true; 
 AudioHolder.Instance.Click();
 // Muting is applied globally through AudioListener.volume, at 1 or 0, besides being stored in
 // StateKeeper.
 AudioListener.volume = 1.0f;
}

void SoundOff(){
 StateKeeper.Instance.SoundOn  =false;
 AudioHolder.Instance.Click();
 AudioListener.volume = 0;
}

void MusicOn(){
 StateKeeper.Instance.MusicOn =true;
 MusicController.Instance.Play(); 
 AudioHolder.Instance.Click();
}

void MusicOff(){
 StateKeeper.Instance.MusicOn =false;
 MusicController.Instance.Stop(); 
 AudioHolder.Instance.Click();
}

void InvertControl(){
 // Toggles rather than sets, so each press flips the stored inversion.
 StateKeeper.Instance.invertY = !StateKeeper.Instance.invertY;
 AudioHolder.Instance.Click(); 
}

void AtmOn(){
 StateKeeper.Instance.UseClouds =true;
 // Counts every press and is never reset here. On exactly the tenth press it sets CheatMissions
 // and plays the confirm sound, and later presses do not repeat this.
 cloudTouchCount++;
 
 if(cloudTouchCount==10){ //enable mission cheat
   StateKeeper.Instance.CheatMissions = true;
   AudioHolder.Instance.Confirm();
 } 
}

void AtmOff(){
 StateKeeper.Instance.UseClouds =false;
 AudioHolder.Instance.Click(); 
 // This second counter works the same way for this button, turning on CheatPlanes and CheatMoney
 // at the tenth press.
 cloudTouchCount2++;
 if(cloudTouchCount2==10){ //enable planes and money cheat
   StateKeeper.Instance.CheatPlanes = true;
   StateKeeper.Instance.CheatMoney = true;
   AudioHolder.Instance.Confirm();
 } 
}

void Back(){
  enabled = false;
  titleScreen.enabled = true;
  // All settings changed on this screen are persisted here when leaving.
  StateKeeper.Instance.Save();
  fade.fadeIn();
  AudioHolder.Instance.Cancel();
}

void SetTouchScreen(){
   StateKeeper.Instance.MMControl = MovementControl.TouchPad;
   waitingConfirm = false;
   
   AudioHolder.Instance.Click();
   GameInput.Instance.Setup();
}

void ConfirmAccel(){
  // Does nothing when the accelerometer is already selected. Otherwise calibration runs, and
  // BackFromCalibration then stores the mode and rebuilds input.
  if(StateKeeper.Instance.MMControl == MovementControl.Accelerometer){
   return;
  }
  ShowCalibration();
}

void SetAccelerometer(){
  StateKeeper.Instance.MMControl = MovementControl.Accelerometer;
  waitingConfirm = false;
   
  AudioHolder.Instance.Confirm();
  GameInput.Instance.Setup();
}

public void BackFromCalibration(){
    fade.fadeIn();
    SetAccelerometer();
    enabled = true;
}

void ShowCalibration(){
    fade.fadeIn();
    adjustAccel.Show(new ChooseController.Callback(BackFromCalibration));
    // This screen stays disabled while calibration is shown until its callback re-enables it.
    enabled = false;
    AudioHolder.Instance.Click();
}

void ConfirmReset(){
  confirmDiag.Confirm("You are about to delete all your game progress for all profiles. " +
                      "Are you sure?",
                       new ConfirmDialog.ConfirmAction(ConfirmedReset),
                       new ConfirmDialog.ConfirmAction(DeniedReset));
  // Cleared by whichever answer the dialog receives.
  waitingConfirm = true;
  AudioHolder.Instance.Click();
}

void DeniedReset(){
  waitingConfirm = false;
  AudioHolder.Instance.Cancel();
}

void ConfirmedReset(){
  Player.Instance.ClearProfiles();
  waitingConfirm = false;
  AudioHolder.Instance.Confirm();
}

void Update () {
if(waitingConfirm) return;

}

void OnGUI(){
    GUI.DrawTexture(bgRct,background);
	
	// While loading, only the background and a label are drawn, and no button is checked.
	if(loading){
	 GUI.Label(bgRct,"Loading...",labelStl);
	 return;
	}

    // Buttons are drawn first, so the selected texture then lands on top of whichever button of
    // each pair matches the stored setting.
    for(int i=0; i<buttons.Count; i++){
      buttons[i].CheckAndDrawOnGUI();
    }
	
    
    //Set texture based on state
    if(StateKeeper.Instance.SoundOn){
      GUI.DrawTexture(sndOnBtn.rect,selectedTex);
    }else{
      GUI.DrawTexture(sndOffBtn.rect, selectedTex);
    }


    if(StateKeeper.Instance.MusicOn){
      GUI.DrawTexture(musicOnBtn.rect,selectedTex);
    }else{
      GUI.DrawTexture(musicOffBtn.rect, selectedTex); 
    }


    if(StateKeeper.Instance.UseClouds){
      GUI.DrawTexture(atmOnBtn.rect,selectedTex);
    }else{
      GUI.DrawTexture(atmOffBtn.rect, selectedTex); 
    }


	if(StateKeeper.Instance.invertY)
	 GUI.DrawTexture(invertCtrBtn.rect,selectedTex); 
	if(StateKeeper.Instance.MMControl == MovementControl.TouchPad)
	 GUI.DrawTexture(touchScrnBtn.rect,selectedTex); 
	else
	 GUI.DrawTexture(accellBtn.rect,selectedTex); 

	GUI.DrawTexture(controlSensBGRct,contrSensBG);
	// The slider value is written straight back into StateKeeper on every GUI event, kept within 1
	// to 6.
	StateKeeper.Instance.Sensitivity 
	  = GUI.HorizontalSlider(controlSliderRct, 
	                         StateKeeper.Instance.Sensitivity,
						     1.0f,6.0f,
						     sliderStl,thumbStl);

}

}
