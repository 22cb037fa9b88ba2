/*
 * Runs the pre-mission briefing as a small state machine. ShowSlides plays the entry camera
 * animation (ENTERING). Show loads the next mission's slides and types each message out character
 * by character (SHOWING). Flyby fades the text and plays the exit and flyby animations (FLYING),
 * and Arrived closes the briefing and hands control to the Hangar. Coroutines are started by name
 * so that SkipAll can stop the one matching the current state and jump ahead. Awake keeps a single
 * instance.
 */
using UnityEngine;
using System.Collections;

public class BriefingScreen : MonoBehaviour 
{
	
	enum States
	{
		SHOWING,
		FLYING,
		ENTERING, 
		CLOSED
	}
	
	public GameObject cameraObj;
	public Animation cameraAnim;
	public GameObject projectorGroup;
	public FadeInOut fade;
	
	public FollowTargetLerp followTgt;
	public MouseOrbitImproved camLook;
	
	public float timeToTurnOn;
	public MeshRenderer projectorRend;
	
	public MeshRenderer noteBookRend;
	
	public float msgInterval;
	public float typingInterval;
	
	string msg = string.Empty;
	string typingMsg = string.Empty;
	
	Mission mission;
	BriefingMessage[] briefingMessages;
	
	public GUIStyle textStl;
	
	bool showMsg = false;

	public TouchButton skipAllBtn;
	
	States state;
		
	private static BriefingScreen instance;
	
	public Rect msgPosProp;
	public Rect msgBgProp;
	public Rect skipAllProp;
	
	private Rect msgPosRct;
	private Rect skipAllRct;

	public UIToolkit toolkitText;
	private UISprite msgBGSpt;
	private UITextInstance msgTxt;
	
	public UIToolkit toolkitInGame;
	
	public static BriefingScreen Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake()
	{
		// A second copy destroys its own GameObject, so Instance keeps pointing at the first one.
		if(instance)
		{
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		
	}
	
	void Start () 
	{
		projectorGroup.SetActive(false);		
		
		msgPosRct = RectUtility.PropToRect(msgPosProp);
		// msgBgProp is overwritten with its pixel rect, and the sprite below is placed using those
		// pixel values.
		msgBgProp = RectUtility.PropToRect(msgBgProp);
		skipAllRct = RectUtility.PropToRect_RightHSqr(skipAllProp);
		
		skipAllBtn.SetRectAndArea(skipAllRct);
		skipAllBtn.onExit = new TouchButton.TouchEvent(SkipAll);
		
		camLook.enabled = false;
		
		msgBGSpt = toolkitInGame.addSprite("pilots_camera.png", (int)msgBgProp.x, (int)msgBgProp.y);
		msgBGSpt.setSize(msgBgProp.width,msgBgProp.height);
		msgBGSpt.hidden = true;
		
		UIText utxt = new UIText(toolkitText, "Arimo", "Arimo_0.png");
		
		utxt.wrapMode = UITextLineWrapMode.MinimumLength;
		
		utxt.lineWrapWidth = msgPosRct.width;
		// The text scale follows the message rect height; for example, a height of 200 gives a
		// scale of 0.7.
		msgTxt = utxt.addTextInstance(" teste ", (int)msgPosRct.x, (int)msgPosRct.y, msgPosRct.height * .0035f );
		msgTxt.hidden = true;
		
		msgTxt.zIndex = -10;
	}
	
	void Update()
	{ 
		// Only the first touch is checked against the skip button.
		if(Input.touchCount > 0) 
		{ 
			skipAllBtn.CheckTouch(Input.GetTouch(0));
		}
	}
	
	public void ShowSlides()
	{
		state = States.ENTERING;
				
		cameraObj.SetActive(true);
		
		projectorGroup.SetActive(false);
		
		enabled = true;
		
		camLook.enabled = false;
		
		// Started by name so that SkipAll can stop it with StopCoroutine("EnterRoom").
		StartCoroutine("EnterRoom");
	}
	
	IEnumerator EnterRoom()
	{
		cameraAnim.Play("briefing_in");
		
		// Waits exactly the clip length, so Show begins as the entry animation ends.
		yield return new WaitForSeconds(cameraAnim["briefing_in"].length);
		Show();
	}
				
	public void Show()
	{
		state = States.SHOWING;
		
		mission = MissionManager.Instance.GetNextMission();
		
		briefingMessages = mission.briefingMessages;
		
		enabled = true;
		cameraObj.SetActive(true);
		camLook.enabled = true;
		camLook.ResetTransform();
		
		projectorRend.material.mainTexture = mission.briefingSlides;
		
	 	// Started by name so that SkipAll can stop the slide loop.
	 	StartCoroutine("ShowSlidesRot");
	}
	
	IEnumerator ShowSlidesRot()
	{	
		yield return new WaitForSeconds(timeToTurnOn);
		projectorGroup.SetActive(true);
		
		msgTxt.hidden = false;	
		// Fades the text in from transparent to opaque over 0.3 seconds, and the background sprite
		// does the same below.
		msgTxt.alphaFromTo(0.3f,0f, 1f, Easing.Linear.easeIn);
		
		msgBGSpt.hidden = false;	
		msgBGSpt.alphaFromTo(0.3f,0f, 1f, Easing.Linear.easeIn);
		
		for(int i = 0; i < briefingMessages.Length; i++)
		{
			SetSlide(i);
			// Yielding on the nested coroutine holds each slide until its message is fully typed
			// and msgInterval has passed.
			yield return StartCoroutine("TypeText");
		}
		Flyby();
	}
	
	void LeaveToHangar()
	{
		cameraObj.SetActive(false);
		followTgt.ResetTransform();
		Hangar.Instance.FinishedBriefing();
	}
	
	void Arrived()
	{
		enabled = false;
		showMsg = false;
		state = States.CLOSED;
		LeaveToHangar();
		
	}
	
	void SetSlide(int indx)
	{
		
		Vector2 offset = briefingMessages[indx].textureOffset;		
		Vector2 tiling = briefingMessages[indx].textureTiling;
		
		projectorRend.material.SetTextureOffset("_MainTex", offset);
		projectorRend.material.SetTextureScale("_MainTex", tiling );
		
		// The notebook shares the projector's material, so both show the same slide region.
		noteBookRend.material = projectorRend.material;
		
		msg = briefingMessages[indx].msg;
	}
	
	IEnumerator TypeText()
	{
		showMsg = true;
		
		msgTxt.text = string.Empty;
		
		for(int j = 0; j < msg.Length; j++)
		{
			// One character is added per typingInterval; for example, 40 characters at 0.05 s take
			// 2 s before the msgInterval pause.
			msgTxt.text += msg[j];
			yield return new WaitForSeconds( typingInterval );
		}
		 
		yield return new WaitForSeconds(msgInterval);		
	}
	
	void SkipAll()
	{
		switch(state)
		{
			case States.SHOWING:
				// Both coroutines are stopped so the slide loop cannot resume later and call Flyby
				// a second time.
				StopCoroutine("TypeText");
				StopCoroutine("ShowSlidesRot");
				Flyby();
				break;
			case States.FLYING:
				StopCoroutine("FlyToHangar");
				cameraAnim.Stop();
				Arrived();
				break;
			case States.ENTERING:
				StopCoroutine("EnterRoom");
				cameraAnim.Stop();
				followTgt.ResetTransform();
				Show();
				break;
				
		}
		// The click sound plays in every state, including CLOSED, which the switch otherwise
		// ignores.
		AudioHolder.Instance.Click();
	}
	
	void Flyby()
	{
	
		state = States.FLYING;
		showMsg = false;
		camLook.enabled = false;
		
		StartCoroutine("FlyToHangar");
		
	}
	
	IEnumerator FlyToHangar()
	{
		// The text and its background fade out over 0.3 seconds while the exit animation plays.
		msgTxt.alphaFromTo(0.3f, 1f,0f, Easing.Linear.easeIn);
		msgBGSpt.alphaFromTo(0.3f, 1f,0f, Easing.Linear.easeIn);
		cameraAnim.Play("briefing_out");
		
		yield return new WaitForSeconds(cameraAnim["briefing_out"].length);		
		
		msgBGSpt.hidden = true;
		msgTxt.hidden = true;
		
		cameraAnim.Play("briefing_flyby");
		
		yield return new WaitForSeconds(cameraAnim["briefing_flyby"].length);		
		
		Arrived();
		
	}
	
	void OnGUI () {
		
		// Only the skip button's texture is drawn here; its touches are handled in Update.
		GUI.DrawTexture(skipAllRct,skipAllBtn.texture);
	}
}
