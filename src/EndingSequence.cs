/*
 * Plays the closing sequence after the final mission. Begin marks the game finished, shows a
 * camera and panel, and starts a coroutine. The coroutine cycles panel textures for their set
 * durations, hides them, then types each message one character at a time. After a touch prompt
 * appears, Update waits for a click, hides everything and calls the callback passed to Begin.
 */
using UnityEngine;
using System.Collections;

public class EndingSequence : MonoBehaviour {
	
	public delegate void Callback();
	
	private static EndingSequence instance;
	
	public Texture[] textures;
	public string[] messages;
	public float[] waitingTime;
	public float typingInterval;
	public float betweenMessagesInterval;
	public AudioSource audioSrc;
	
	public Camera cam;
	public GameObject panel;
	public MeshRenderer panelRenderer;
	
	public Rect textAreaProp;
	
	private UITextInstance centerText;
	private UITextInstance touchText;
	private UIVerticalLayout uiLayout;
	
	Callback callback;
	bool waitingConfirm = false;
	
	public static EndingSequence Instance {
		get {
			return instance;
		}
	}
	
	void Awake()
	{
		if(instance!=null)
		{
			Destroy(gameObject);
			return;
		}
		
		instance = this;
	}
	
	void Start () {
		
	}
	
	void Update () {
		if(!waitingConfirm) return;
		
			if (Input.GetMouseButtonDown(0))
			{
				if(callback != null)
				{
					Disable();
					callback();
					waitingConfirm = false;
				}
			}
	}
	
	public void Begin(Callback cb)
	{
		Player.Instance.FinishedTheGame = true;
		cam.gameObject.SetActive(true);
		panel.SetActive(true);
		
		callback = cb;
		
		// Keeps the proportional x and y from before the rect is converted to pixels, since the
		// text is placed by proportion while the wrap width needs pixels.
		float temp = textAreaProp.x;
		float temp2 = textAreaProp.y;
		
		textAreaProp = RectUtility.PropToRect(textAreaProp);		

		UIText uiText = new UIText(UIManager.Instance.uiText, "Arimo", "Arimo_0.png");
        uiText.alignMode = UITextAlignMode.Left;      
		uiText.wrapMode = UITextLineWrapMode.MinimumLength;
		uiText.lineWrapWidth = textAreaProp.width;
		
		// Text sizes scale with the pixel width of the text area.
		centerText = uiText.addTextInstance(" ", 0, 0, textAreaProp.width*0.00097f);	
		touchText = uiText.addTextInstance(" ", 0, 0, textAreaProp.width*0.0009f);
				
		centerText.positionFromTopLeft(temp2,temp);
		
		StartCoroutine("Displaying");
		
		
	}
	
	private IEnumerator Displaying()
	{
		audioSrc.Play();
		
		// waitingTime needs at least as many entries as textures; each texture stays on screen for
		// its matching time.
		for(int i=0; i<textures.Length; i++)
		{			
			panelRenderer.material.mainTexture = textures[i];
			yield return new WaitForSeconds(waitingTime[i]);
		}
		
		cam.gameObject.SetActive(false);
		panel.SetActive(false);
		
		yield return new WaitForSeconds(3);
		
		for(int j=0; j<messages.Length ; j++)
		{
		
			// Each message starts after a blank line and an indent.
			centerText.text += "\n\n           ";
			
			string message = messages[j];
			
			for(int i=0; i<message.Length;i++)
			{		
				centerText.text += message[i];		
				yield return new WaitForSeconds(typingInterval);
			}
			
			yield return new WaitForSeconds(betweenMessagesInterval);
		}
		
		touchText.text = "[ Touch to Proceed ]";
		touchText.positionFromBottomRight(0.01f, 0.15f);
		
		waitingConfirm = true;
	}
	
	public void Disable()
	{
		cam.gameObject.SetActive(false);
		panel.SetActive(false);
		centerText.hidden = true;
		touchText.hidden = true;
	}
}
