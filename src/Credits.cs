/*
 * Draws a 200x70 back button centred at the bottom of the screen that loads the TitleScreen scene
 * when clicked.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{

    void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width * 0.5f - 100, Screen.height - 70, 200, 70), "< Back"))
        {
            Application.LoadLevel("TitleScreen");
        }
    }
}
