/*
 * Draws the options screen with immediate-mode GUI, where each row's buttons write straight into
 * StateKeeper.Instance settings: sound, music, clouds, control scheme, inverted vertical control
 * and sensitivity. There is also a button that clears player profiles and an OK button that
 * returns to the title screen. Start scales the row sizes once from a 1024×768 reference. Every
 * frame, each choice that matches the current setting is drawn with the "OnButton" style and the
 * other choices with "OffButton", so a click shows on the next repaint.
 */
using UnityEngine;

public class InputMenu : MonoBehaviour
{
	public Texture2D background;		// Background image
	public Texture2D cursor;
	public GUISkin customSkin;
    /// <summary>
    /// Base sizes are in pixels of a 1024×768 layout, and Start rescales them to the real screen.
    /// </summary>
    private float minWidth=100;
    private float minHeight=50;
    void Start()
    {
        float h, w;
        h = Screen.height;
        w = Screen.width;
        // Example: at 1920×1080, h = 1.40625 and w = 1.875, so minHeight becomes about 70.3 and
        // minWidth 187.5.
        h = h / 768;
        w = w / 1024;
        minHeight = h * minHeight;
        minWidth = w * minWidth;
    }
	void OnGUI()
	{
		
		GUI.skin = customSkin;
		Rect r = new Rect(0,0,Screen.width, Screen.height);
		
		// If we have a background image
		if(background != null)
		{
			// Draw it
			GUI.DrawTexture(r, background);
		}
		
		// The group starts at 30% of the screen and spans 50% of it, and layout inside is placed
		// relative to its corner, with anything beyond it clipped.
		GUI.BeginGroup(new Rect(Screen.width * 0.3f, Screen.height * 0.3f, Screen.width * 0.5f, Screen.height * 0.5f));
		GUILayout.BeginHorizontal();
		GUILayout.Label("Sound:", GUILayout.MinWidth(minWidth), GUILayout.MinHeight(minHeight));
		// The style comes from the current value, so exactly one button of the On and Off pair
		// appears selected.
		GUIStyle _gs = GUI.skin.GetStyle(StateKeeper.Instance.SoundOn ? "OnButton" : "OffButton");
		if(GUILayout.Button("On", _gs, GUILayout.MinWidth(50), GUILayout.MinHeight(minHeight)))
        {
            StateKeeper.Instance.SoundOn = true;
        }
		
		_gs = GUI.skin.GetStyle(!StateKeeper.Instance.SoundOn ? "OnButton" : "OffButton");
		if(GUILayout.Button("Off", _gs, GUILayout.MinWidth(50), GUILayout.MinHeight(minHeight)))
		{
			StateKeeper.Instance.SoundOn = false;
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Music:", GUILayout.MinWidth(minWidth), GUILayout.MinHeight(minHeight));
		_gs = GUI.skin.GetStyle(StateKeeper.Instance.MusicOn ? "OnButton" : "OffButton");
		if(GUILayout.Button("On", _gs, GUILayout.MinWidth(50), GUILayout.MinHeight(minHeight)))
		{
			StateKeeper.Instance.MusicOn = true;
			// Music also has to change the playing track now, so the first AudioSource found is
			// told to run MusicPlay through SendMessage; by default Unity logs an error if no
			// component on that object has that method.
			AudioSource _as = FindObjectOfType(typeof(AudioSource)) as AudioSource;
			_as.gameObject.SendMessage("MusicPlay");
		}
		
		_gs = GUI.skin.GetStyle(!StateKeeper.Instance.MusicOn ? "OnButton" : "OffButton");
		if(GUILayout.Button("Off", _gs, GUILayout.MinWidth(50), GUILayout.MinHeight(minHeight)))
		{
			StateKeeper.Instance.MusicOn = false;
			AudioSource _as = FindObjectOfType(typeof(AudioSource)) as AudioSource;
			// Same lookup as for On, but it calls MusicStop.
			_as.gameObject.SendMessage("MusicStop");
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Clouds Effect:", GUILayout.MinWidth(minWidth), GUILayout.MinHeight(minHeight));
		_gs = GUI.skin.GetStyle(StateKeeper.Instance.UseClouds ? "OnButton" : "OffButton");
		if(GUILayout.Button("On", _gs, GUILayout.MinWidth(50), GUILayout.MinHeight(minHeight)))
		{
			StateKeeper.Instance.UseClouds = true;
		}
		
		_gs = GUI.skin.GetStyle(!StateKeeper.Instance.UseClouds ? "OnButton" : "OffButton");
		if(GUILayout.Button("Off", _gs, GUILayout.MinWidth(50), GUILayout.MinHeight(minHeight)))
		{
			StateKeeper.Instance.UseClouds = false;
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Controls:", GUILayout.MinWidth(minWidth), GUILayout.MinHeight(minHeight));
		// Only the TouchPad and Accelerometer values are offered here, and each button shows as
		// selected when it matches MMControl.
		_gs = GUI.skin.GetStyle(StateKeeper.Instance.MMControl == MovementControl.TouchPad ? "OnButton" : "OffButton");
		if(GUILayout.Button("Touch", _gs, GUILayout.MinWidth(minWidth), GUILayout.MinHeight(minHeight)))
		{
			StateKeeper.Instance.MMControl = MovementControl.TouchPad;
		}
		
		_gs = GUI.skin.GetStyle(StateKeeper.Instance.MMControl == MovementControl.Accelerometer ? "OnButton" : "OffButton");
		if(GUILayout.Button("Accelerometer", _gs, GUILayout.MinWidth(minWidth), GUILayout.MinHeight(minHeight)))
		{
			StateKeeper.Instance.MMControl = MovementControl.Accelerometer;
		}
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		_gs = GUI.skin.GetStyle(StateKeeper.Instance.invertY ? "OnButton" : "OffButton");
		if(GUILayout.Button("Invert Vertical Control", _gs, GUILayout.MinWidth(50), GUILayout.MinHeight(minHeight)))
		{
			// A single button flips the flag, and its style shows whether the flag is currently
			// set.
			StateKeeper.Instance.invertY = !StateKeeper.Instance.invertY;
		}

		if(GUILayout.Button("Reset Player Status"))
		{
			// This acts at once, with no confirmation step.
			Player.Instance.ClearProfiles();	
		}

		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Sensitivity:",GUILayout.MinWidth(minWidth), GUILayout.MinHeight(minHeight));
		// The slider writes back on every frame and keeps the value between 0.01 and 1.
		StateKeeper.Instance.Sensitivity = GUILayout.HorizontalSlider(StateKeeper.Instance.Sensitivity, 0.01f, 1.0f, GUILayout.MinWidth(150),GUILayout.MinHeight(minHeight));
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		
		if(GUILayout.Button("OK",GUILayout.MinWidth(minWidth), GUILayout.MinHeight(minHeight)))
		{
			Application.LoadLevel("TitleScreen");
		}
		
		GUILayout.EndHorizontal();
		GUI.EndGroup();
		
		// Clears the custom skin so GUI calls after this one use the default skin.
		GUI.skin = null;
		
	}
}
