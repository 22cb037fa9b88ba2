/*
 * CMenuItem holds a label and a kind for one entry. MenuCursor draws menuItems as a centred column
 * of buttons and tracks selectedIdx, which up and down keys or clicks change. MenuAction then acts
 * on the selected position in the array, so the order of the items decides what each one does.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CMenuItem
{
    public string name;

    public enum Type
    {
        Button,
        CheckBox,
        List
    }

    public Type type;
}

public class MenuCursor : MonoBehaviour
{
    public Texture2D background; 	// Background image
    public Texture2D highlight;
    public Texture2D cursor;
    public GUISkin titleSkin;

    public CMenuItem[] menuItems;

    int selectedIdx;
    int height = 50;
    [HideInInspector]
    public bool showButtons = true;

    public ProfileScreen profileScr;

    void Update()
    {
        // Keeps selectedIdx between 0 and menuItems.Length - 1, with no wrap-around.
        if (Input.GetButtonDown("downMenu") && selectedIdx < menuItems.Length - 1)
            selectedIdx++;
        if (Input.GetButtonDown("upMenu") && selectedIdx > 0)
            selectedIdx--;

        if (Input.GetButtonDown("Start") || Input.GetButtonDown("Fire2"))
            MenuAction();
    }

    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background, ScaleMode.StretchToFill);

        GUI.skin = titleSkin;

        if (showButtons)
        {
            for (int _i = 0; _i < menuItems.Length; _i++)
            {
                GUI.SetNextControlName("button"+_i);

                int _x = Screen.width / 2 - 150;
                // Buttons are 300 pixels wide, spaced height + 5 apart from a third of the way
                // down. Example: with a screen height of 600, item 2 sits at y = 200 + 2 × 55 =
                // 310.
                int _y = Screen.height / 3;

                if (GUI.Button(new Rect(_x, _y + _i * (height + 5), 300, height), menuItems[_i].name))
                {
                    selectedIdx = _i;
                    this.MenuAction();
                    // After a click the buttons give way to a "Loading..." label; keyboard
                    // activation does not set this.
                    showButtons = false;
                }

                // The cursor image is drawn just to the left of the focused button.
                if (GUI.GetNameOfFocusedControl() == "button" + _i)
                {
                    GUI.Label(new Rect(_x - cursor.width, _y + _i * (height + 5), cursor.width, height), cursor);
                }
            }
            GUI.skin = null;
            // Forcing focus every frame makes keyboard focus, and therefore the cursor, follow
            // selectedIdx.
            GUI.FocusControl("button" + selectedIdx);
        }
        else
        {
            GUI.Label(new Rect(Screen.width / 2 - 50, Screen.height / 2, 300, height), "Loading...");
        }
    }

    void MenuAction()
    {
        // Index 0 opens the profile screen, 1 opens input settings, 2 opens credits and 3 quits,
        // while any other index does nothing.
        switch(selectedIdx)
        {
            // Start button
            case 0:		
                profileScr.Show(ProfileScreen.screenStatus.LOAD);
                // Disabling this component stops both Update and OnGUI, which hands control to the
                // profile screen.
                enabled = false;
                break;
            
            // Input selection
            case 1:
                Application.LoadLevel("InputScreen");
                break;
            
            // Credits
            case 2:	
                Application.LoadLevel("CreditsScreen");
                break;
            
            // Exit 
            case 3:
                Application.Quit();
                break;

            default:
                break;
        }
    }
}
