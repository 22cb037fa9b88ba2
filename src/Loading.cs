/*
 * Shows the loading screen, with a background, a hint message inside a sprite box and a spinning
 * icon drawn through GUI. After 2.5 seconds it starts an asynchronous load of the next mission's
 * scene. Each visit shows the hint after the last one stored on the player.
 */
using System.Collections;
using UnityEngine;

public class Loading : MonoBehaviour 
{
	public Texture fullBg;
	public Texture background;
	public Texture loadIcon;
	public string[] messages;	
	public float changeTime;
	public float rotateSpeed;
	public Rect msgPos;
	public Rect loadIconPos;
	
	Rect rect;
	int msgIndex;
	Vector2 pivot;
	float rotAngle;
	public Renderer bgRenderer;
	
	UISprite textBg;
	UITextInstance text;
	
	void Start()
	{	
		background = fullBg;
		bgRenderer.material.mainTexture = background;
		
		int id = Player.Instance.nextMissionID;
		string scene = MissionManager.Instance.GetMissionByID(id).scene;
		
		rect = new Rect(0, 0, Screen.width, Screen.height);
		
		msgPos = RectUtility.PropToRect(msgPos);
		loadIconPos = RectUtility.PropToRect(loadIconPos);
		// Forces the icon to be square, using its height.
		loadIconPos.width = loadIconPos.height;
		
		// The pivot is the centre of the icon, so the rotation spins it in place.
		pivot.x = loadIconPos.x + loadIconPos.width*0.5f;
		pivot.y = loadIconPos.y + loadIconPos.height*0.5f;

		textBg = UIManager.Instance.uiHangarEnd.addSprite("pilots_camera.png", 0, 0);
		textBg.setSize(msgPos.width, msgPos.height);
		textBg.centerize();
		textBg.positionFromCenter(0.2f, 0.0f);
		
		UIText _utext = new UIText(UIManager.Instance.uiText, "Arimo", "Arimo_0.png");
		
		_utext.alignMode = UITextAlignMode.Center;
		_utext.wrapMode = UITextLineWrapMode.MinimumLength;
		_utext.lineWrapWidth = msgPos.width - msgPos.width * 0.1f;
		_utext.verticalAlignMode = UITextVerticalAlignMode.Bottom;
		
		text = _utext.addTextInstance(" ",0, 0, msgPos.height * 0.0045f);
		text.parentUIObject = textBg;
		text.zIndex = -10;
		text.positionCenter();
		
		
		msgIndex = Player.Instance.LastHintIndex; 
		msgIndex++;
		// Wraps to the first hint; for example, with three messages and a stored index of 2, the
		// next index becomes 3 and then 0.
		msgIndex = msgIndex >=  messages.Length ? 0 : msgIndex;
	
		StartCoroutine(LoadLevel(scene));
		text.text = messages[msgIndex];
		Player.Instance.LastHintIndex = msgIndex;
	}		
	
	void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime gives the fixed step, so the angle grows by
		// rotateSpeed degrees per second.
		rotAngle += rotateSpeed*Time.deltaTime;
	}
	
	IEnumerator LoadLevel(string name)
	{
		// A missing scene name falls back to "AirBase".
		if(string.IsNullOrEmpty(name))
		{
			Debug.Log("Invalide scene name. Loading default.");
			name = "AirBase";
		}
		
		yield return new WaitForSeconds(2.5f);
		
		Application.LoadLevelAsync(name);	
	}
	
	IEnumerator ChangeMessages()
	{
		while(true)
		{	text.text = messages[msgIndex];
			Player.Instance.LastHintIndex = msgIndex;
			
			yield return new WaitForSeconds(changeTime);
			
			msgIndex++;
			msgIndex = msgIndex >=  messages.Length ? 0 : msgIndex;
		}
	}
	
	void OnGUI()
	{		
		// Changes GUI.matrix, so the texture drawn next is rotated about the pivot.
		GUIUtility.RotateAroundPivot(rotAngle, pivot);
		GUI.DrawTexture(loadIconPos, loadIcon);
	}
}
