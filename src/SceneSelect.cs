/*
 * Draws a vertical column of GUI buttons, one for each entry in levelNames, and loads the level
 * whose button is clicked, by name.
 */
using UnityEngine;

public class SceneSelect : MonoBehaviour {
  public string[] levelNames;
  
  // Use this for initialization
  void Start () {
	  
  }
  
  // Update is called once per frame
  void Update () {
	  
  }
  
  void OnGUI() {
    GUILayout.BeginVertical();
	  for (int i = 0; i < levelNames.Length; i++) {
      if(GUILayout.Button(levelNames[i])) {
        Application.LoadLevel(levelNames[i]);
      }
    }
    GUILayout.EndVertical();
  }
}
