/*
 * Shows the win or loss picture full screen after a mission, saving player status first and
 * playing that outcome's sound only while music is enabled.
 */
using UnityEngine;

public class GameOverScreen : MonoBehaviour
{
	public CGameOverObj win;
	public CGameOverObj lost;
	Texture2D texToShow;

	void Start()
	{
		Player.Instance.PrintStatus();
		Player.Instance.SaveStatus();
		Player.Instance.PrintStatus();
		// The loss assets are the default, and success replaces both the picture and the clip.
		texToShow = lost.gameOverTex;
		audio.clip = lost.gameOverSound;
		if(Player.Instance.currentMission.success)
		{
			texToShow=win.gameOverTex;
			audio.clip = win.gameOverSound;
		}
		if(StateKeeper.Instance.MusicOn)
			audio.Play();
	}
	
	void OnGUI()
	{
		GUI.depth = 1;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texToShow, ScaleMode.ScaleAndCrop);
	}
}
