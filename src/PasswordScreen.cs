using UnityEngine;

/// <summary>
/// This class manages the password interface
/// and controls the game start.
/// </summary>
public class PasswordScreen : MonoBehaviour {
/// <summary>
/// The level to be loaded if password is correct.
/// </summary>
public string level;
/// <summary>
/// The password.
/// </summary>
public string blah;
/// <summary>
/// The max errors in password.
/// </summary>
public int maxErrors;

/// <summary>
/// Last informed password.
/// </summary>
private string informed;
/// <summary>
/// Number of times a wrong password was informed.
/// </summary>
private int timesMissed;

//Screen rects---------------------------------------------
public Rect rctField,rctLbl,rctBtn;
//---------------------------------------------------------

void Awake () {
}

void Start () {
 timesMissed    = 0;
 informed       = string.Empty;
 
 rctField = RectUtility.PropToRect(rctField);
 rctLbl   = RectUtility.PropToRect(rctLbl);
 rctBtn   = RectUtility.PropToRect(rctBtn);
}

//Check if more wrong passwords were informed then the maximum allowed.
void Update () {
  if(timesMissed>=maxErrors)
    Application.Quit();
}

void OnGUI(){
  GUI.Label(rctLbl,"Password");
  informed = GUI.PasswordField(rctField,informed,'*');
  
  if(GUI.Button(rctBtn,"OK")){
    if(informed.Equals(blah))
	 Application.LoadLevel(level);
    else{
	 informed = string.Empty;
	 timesMissed++;
    }
  }
}

}
