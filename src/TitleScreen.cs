/*
 * Main menu held as a single instance; a second copy destroys its own GameObject. It lays out the
 * buttons in a row, binds the first four to start, options, credits and quit, polls touches in
 * Update and draws only on repaint. Quitting asks through the options screen's dialog and blocks
 * touches until the dialog is answered.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Title screen Singleton.
/// </summary>
public class TitleScreen : MonoBehaviour {

public Texture backGround;

public OptionScreen options;
public About about;

public TouchButton[] buttons;
public ProfileScreen profileScr;

public Rect btnAreaProp;
public FadeInOut fade;
public GUIStyle txtStyle;

//Rects-----------------------------------------
protected Rect btnAreaRct;
protected Rect[] rects;
protected Rect bgRct;
//----------------------------------------------

protected Rect versionRct;
protected string version;

private static TitleScreen instance;

//Touch management-----------------------------
private bool confirmQuit; //disable touches when asking quit
public static TitleScreen Instance{
 get{
  return instance;
 }
}

private bool showAd;

void Awake () {
  if(instance != null) {
   Destroy(gameObject);
   return;
  }
  
  instance = this;
  // Stays disabled while LogoScreen.firstShow is true.
  enabled = !LogoScreen.firstShow;
}

void Start () {
  
  SetupRects();
  
  //Init touch management
  confirmQuit = false;
  
  //Setup Version rect
  version = options.Version; 
  versionRct = new Rect(5,5,100,50);
  // Font size is 2.8 percent of screen height, truncated: 1080 pixels gives 30.
  txtStyle.fontSize = (int)(0.028f*Screen.height);

  }

void SetupRects(){
  bgRct = new Rect(0,0,Screen.width,Screen.height);
  
  btnAreaRct  = RectUtility.PropToRect(btnAreaProp);
  Rect btnRct = new Rect();
  btnRct.x = btnAreaRct.x;
  btnRct.y = btnAreaRct.y;
  
  int i;
  // Buttons are squares whose side is the area width divided by their count: width 800 with four
  // buttons gives 200-pixel squares at offsets 0, 200, 400 and 600.
  float btnSize = btnAreaRct.width/buttons.Length;
  btnRct.height = btnSize;
  btnRct.width = btnSize;
  for(i=0;i<buttons.Length;i++){
    btnRct.x = btnRct.width*i+btnAreaRct.x;
	buttons[i].rect = btnRct;
	buttons[i].SetArea();
  }

  // Requires at least four buttons.
  buttons[0].onExit = new TouchButton.TouchEvent(StartGame);
  buttons[1].onExit = new TouchButton.TouchEvent(Options);
  buttons[2].onExit = new TouchButton.TouchEvent(Credits);
  buttons[3].onExit = new TouchButton.TouchEvent(AskForQuit);
}

public void StartGame(){
  profileScr.enabled = true;
  profileScr.Show(ProfileScreen.screenStatus.LOAD);
  fade.fadeIn();
  if(AudioHolder.Instance)
   AudioHolder.Instance.Click();
   
  enabled = false;
}

void Options(){
  enabled = false;
  options.enabled = true;
  fade.fadeIn();
  AudioHolder.Instance.Click();

}

void Credits(){
  AudioHolder.Instance.Click();  
  enabled = false;
  fade.fadeIn();
  about.Show(new ChooseController.Callback(Show));
}

/// <summary>
/// Show the menu. It is public due to fade invoking the method.
/// </summary>
public void Show(){
  enabled = true;
  AudioHolder.Instance.Click();
  fade.fadeIn();
}


public void BackFromAd(){
  showAd = false;
}

void AskForQuit(){
  confirmQuit = true;
  AudioHolder.Instance.Cancel(); 
  options.confirmDiag.Confirm("Do you really want to quit?",
                               new ConfirmDialog.ConfirmAction(Quit),
                               new ConfirmDialog.ConfirmAction(DeniedQuit));
}

void DeniedQuit(){
  AudioHolder.Instance.Confirm();
  // Touches stay blocked for another 0.05 seconds after quitting is declined.
  StartCoroutine("WaitForActivateButtons");
}

void Quit(){
 Application.Quit(); 
}

IEnumerator WaitForActivateButtons(){
  yield return new WaitForSeconds(0.05f);
  confirmQuit = false;
}

//Update is called once per frame
void Update () {
  // Only the first touch reaches the buttons, and none is checked while the quit dialog or the ad
  // is showing.
  if(confirmQuit || showAd) return;

  if(Input.touchCount>0){
   for(int i=0;i<buttons.Length;i++){
	  buttons[i].CheckTouch(Input.touches[0]);
   }
  }
}

void OnGUI(){
   if(Event.current.type == EventType.Repaint){
     GUI.DrawTexture(bgRct,backGround,ScaleMode.ScaleAndCrop);
     GUI.Label(versionRct,version,txtStyle);

     if(confirmQuit)
      return;
     for(int i=0;i<buttons.Length;i++){
      GUI.DrawTexture(buttons[i].rect,buttons[i].texture);
     }
   }

}
}
