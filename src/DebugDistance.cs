/*
 * Shows the live distance between two assigned transforms as a GUI label, including in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DebugDistance : MonoBehaviour {

  public Transform transf1, transf2;
  
  private float dist;
  
  void OnGUI() {
    dist = Vector3.Distance(transf1.position, transf2.position);
    GUILayout.Label(string.Empty + dist);
  }
}
