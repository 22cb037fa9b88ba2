/*
 * Prepares a demo session: it selects plane index 1 in Awake and stocks the first five missile
 * slots in Start. Each frame it draws a title label in a rectangle converted from proportional
 * coordinates.
 */
using UnityEngine;

public class DemoSetup : MonoBehaviour {

  public Rect rctProp;
  
  public GUIStyle style;
  
  private Rect rct;
	
  void Awake() {
    Player.Instance.PlaneIndex = 1;
  }
  
  // Use this for initialization
  void Start () {
    AirplaneCombat.Instance.missiles[0].amount = 20;
    AirplaneCombat.Instance.missiles[1].amount = 10;
    AirplaneCombat.Instance.missiles[2].amount = 10;
    AirplaneCombat.Instance.missiles[3].amount = 10;
    AirplaneCombat.Instance.missiles[4].amount = 10;
    rct = RectUtility.PropToRect(rctProp);
  }
  
  // Update is called once per frame
  void Update () {
	
  }
  
  void OnGUI() {
    GUI.Label(rct, "FOXONE - DEMO", style);
  }
}
