using System.Collections;
using UnityEngine;

public class GameOver : MonoBehaviour 
{
	
	public Texture2D carimbo;			// Mission Accomplished texture
	public Texture2D pressButton;
	public Texture2D tapScreen;
	bool showGameOver;					// Show the sign indicating if you have completed mission or not
	bool waitForExit;					// Wait for button press to exit the Game Sequence
	public float waitTime = 5.0f;		// How much to wait for the plane to lid out
	
	// Use this for initialization
	void Start () 
	{
		waitForExit = false;
		// Incrementa a linha atual de musica
		StateKeeper.Instance.currentMusic++;
		
		StartCoroutine(WaitForEnd());
	}
	
	void Update()
	{
		if(waitForExit)
		{
			if(Input.GetButtonDown("Start") || Input.GetButtonDown("Fire2") || Input.touchCount > 0)
			{
				Application.LoadLevel("MissionScreen");
			}
		}

	}
	
	void OnGUI()
	{
		GUI.depth = 0;
		if(Application.loadedLevel != 0)
		{
			if(waitForExit)
			{
				Rect _r = new Rect(Screen.width/2-125,Screen.height-100,250,20);	
				GUI.DrawTexture(_r, tapScreen);
			}
		}
	}
	
	IEnumerator WaitForEnd()
	{
		
		yield return new WaitForSeconds(waitTime);
		if(StateKeeper.Instance.SoundOn)
			audio.Play();
		showGameOver = !Player.Instance.currentMission.success;
		
		yield return new WaitForSeconds(1.5f);
		
		waitForExit = true;
	}
}
