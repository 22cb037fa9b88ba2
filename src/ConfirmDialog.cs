/*
 * Modal yes/no prompt drawn with immediate-mode GUI. Confirm stores the message and two callbacks
 * and turns the component on. OnGUI then draws a background, the message and two buttons until one
 * is clicked; a click clears the prompt and runs the matching callback. Layout rectangles and font
 * size are computed once in Start from proportional values.
 */
using UnityEngine;

public class ConfirmDialog : MonoBehaviour {
  public GUIStyle btnStyle;
  public GUIStyle labelStyle;
  
  public float textPropSize;
  
  public Texture backGround;
  
  public Rect bgProp;
  public Rect msgProp;
  
  public Rect yesProp;
  public Rect noProp;
  
  private Rect bgRct;
  
  private Rect msgRct;
  
  private Rect yesRct;
  private Rect noRct;
  
  private bool confirming;
  
  private string msg;
  
  public delegate void ConfirmAction();
  
  private ConfirmAction yesAct, noAct;
  
  // Use this for initialization
  void Start () {
    SetupButtons();
  }
  
  void SetupButtons() {
    bgRct = RectUtility.PropToRect(bgProp);
    msgRct = RectUtility.PropToRect(msgProp);
    yesRct = RectUtility.PropToRect(yesProp);
    noRct = RectUtility.PropToRect(noProp);
    // The font size scales with screen height; 0.05 on a 720-pixel screen gives 36.
    int textSize = (int)(textPropSize * Screen.height);
    btnStyle.fontSize = textSize;
    labelStyle.fontSize = textSize;
  }
  
  public void Confirm(string message, ConfirmAction yes, ConfirmAction no) {
    Debug.Log("received confirm request");
    enabled = true;
    yesAct = yes;
    noAct = no;
    msg = message;
    confirming = true;
  }
  
  private void Choose() {
    confirming = false;
    enabled = false;
  }

  private void Foo() {
    Debug.Log("Foo");
  }
  
  private void Bar() {
    Debug.Log("Bar");
  }

  void Update () {
	  if(!confirming) { return; }
  }
  
  void OnGUI() {
    // Nothing is drawn until Confirm sets confirming.
    if(!confirming){ return; }
    GUI.DrawTexture(bgRct, backGround);
    GUI.Label(msgRct, msg, labelStyle);
    if(GUI.Button(yesRct, "YES", btnStyle)) {
      // confirming is cleared before the callback runs, so a callback that calls Confirm again
      // leaves the new prompt showing.
      confirming = false;
      yesAct();
    }
    if(GUI.Button(noRct, "NO", btnStyle)) {
      confirming = false;
      noAct();
    }
  }
}
