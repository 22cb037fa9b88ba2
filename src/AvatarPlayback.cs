using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AvatarPlayback : MonoBehaviour
{
	static AvatarPlayback instance;
	
	UIToolkit uiGameplay;
	UIToolkit uiToolkitText;
	Queue<AvtMessage> messages;
	AvtMessage displayingMsg;
	bool displaying = false;
	
	//These attributtes are initialized in the editor
	public Rect imgPropRct;
	public float txtSpace;// distaance between the image and the text
	public float txtXSize;// this parameter is multiplyied for the height to get the text width
	
	//This rects will be calculated based on the properties and others parameters
	Rect imgRect;
	Rect textRct;
	
	AudioSource audios;
	int fontSize;
	List<UISprite> avtIcons;
	UISprite background;
	UIText uiText;
	UITextInstance text;
	
	public static AvatarPlayback Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		if(instance!=null) { Destroy(gameObject); return; }
		instance=this;
		messages=new Queue<AvtMessage>();
		audios=GetComponent<AudioSource>();
	}
	
	void Start()
	{
		CalcRect();
		uiGameplay = UIManager.Instance.uiGameplay;
		uiToolkitText = UIManager.Instance.uiText;
		
		//Background
		background=UIManager.Instance.uiHangarEnd.addSprite("pilots_camera.png",(int)textRct.x,(int)textRct.y);
		background.setSize(textRct.width,textRct.height);
		background.hidden=true;
		
		//Pilots Icons
		avtIcons=new List<UISprite>();
		avtIcons.Add(uiGameplay.addSprite("AWACS_ico.png",(int)imgRect.x,(int)imgRect.y));
		avtIcons.Add(uiGameplay.addSprite("static_pilot.png",(int)imgRect.x,(int)imgRect.y));
		avtIcons.Add(uiGameplay.addSprite("Boeing_Pilot.png",(int)imgRect.x,(int)imgRect.y));
		avtIcons.Add(uiGameplay.addSprite("Army_Guy.png",(int)imgRect.x,(int)imgRect.y));
		avtIcons.Add(uiGameplay.addSprite("Navy_Captain.png",(int)imgRect.x,(int)imgRect.y));
		avtIcons.Add(uiGameplay.addSprite("DefesaCivil.png",(int)imgRect.x,(int)imgRect.y));
		
		//initialize sprites
		for(int i=0;i<avtIcons.Count;i++)
		{
			avtIcons[i].setSize(imgRect.width,imgRect.height);
			avtIcons[i].hidden=true;
		}
		
		//Text
		uiText=new UIText(uiToolkitText,"Arimo","Arimo_0.png");
			uiText.wrapMode=UITextLineWrapMode.MinimumLength;
			uiText.lineWrapWidth=textRct.width-(textRct.width*0.15f);
		
		text=uiText.addTextInstance("00",(int)(textRct.x+(textRct.x*0.08f)),(int)(textRct.y+(textRct.y*0.15f)),
					textRct.height*0.005f,-1,Color.white,UITextAlignMode.Left,UITextVerticalAlignMode.Middle);
		
		text.hidden=true;
	}
	
	//This function affects the rect properties at run time
	//It is cleaner than put al this in start
	void CalcRect()
	{
		imgRect=RectUtility.PropToRect(imgPropRct);
		imgRect.width=imgRect.height;//image should be square
		
		textRct=new Rect();
		textRct.x=imgRect.x+imgRect.width+txtSpace*imgRect.x;
		textRct.y=imgRect.y;
		textRct.width=txtXSize*imgRect.width;
		textRct.height=imgRect.height;
		
		float relation=Screen.height/800f;
	}
	
	public void Play(AvtMessage message)
	{
		if(!enabled) return;
		if(messages.Count>0&&!message.priorityMsg) return;
		if(message.priorityMsg)
		{
			//If not message or actual not message stop actual message
			if(displayingMsg==null||!displayingMsg.priorityMsg)
				StopAll();
		}
		message.Played=true;
		messages.Enqueue(message);
		if(!displaying) StartCoroutine("DisplayMessage");
	}
	
	public void PriorityPlay(AvtMessage message)
	{
		if(!enabled) return;
		StopAll();
		this.Play(message);
	}
	
	IEnumerator DisplayMessage()
	{
		displaying=true;
		
		while(messages.Count>0)
		{
			displayingMsg=messages.Dequeue();
			displayingMsg.Played=true;
			
			//Dislpay background
			background.alphaFromTo(1,0,1,Easing.Quartic.easeInOut);
			background.hidden=false;
			
			
			//Setup the avatar icon
			UISprite avt=CurrentAvatarIcon();
			avt.alphaFromTo(1,0,1,Easing.Quartic.easeInOut);
			avt.hidden=false;
			
			//Display Text
			text.text=displayingMsg.msg;
			text.alphaFromTo(1,0,1,Easing.Quartic.easeInOut);
			text.hidden=false;
			
			//Play the audio
			if(displayingMsg.audio!=null)
			{
				audios.clip=displayingMsg.audio;
				audios.Play();
			}
			
			//Warning Message
			if(displayingMsg.warningMsg)
			{
				HUD.Instance.Warning();
			}
			
			//wait for the message duration
			yield return new WaitForSeconds(displayingMsg.duration);
				
			//Fade out background
			background.alphaFromTo(1,1,0,Easing.Quartic.easeInOut);
			
			//Fade out avatar icon
			avt.alphaFromTo(1,1,0,Easing.Quartic.easeInOut);
			
			//Fade out text
			text.alphaFromTo(1,1,0,Easing.Quartic.easeInOut);
			yield return new WaitForSeconds(1.5f);
			avt.hidden=true;
			background.hidden=true;
			text.hidden=true;
			
			
		}
		displaying=false;
		yield return 0;	
	}
	
	UISprite CurrentAvatarIcon()
	{
		if(displayingMsg==null) return null;
		switch(displayingMsg.icon)
		{
		case AvtMessage.Icon.AWACS:return avtIcons[0];
		case AvtMessage.Icon.PILOT:return avtIcons[1];
		case AvtMessage.Icon.BOEING:return avtIcons[2];
		case AvtMessage.Icon.SOLDIER:return avtIcons[3];
		case AvtMessage.Icon.CAPTAIN:return avtIcons[4];
		case AvtMessage.Icon.CIVIL:return avtIcons[5];
		}
		return null;
	}
	
	public void Disable()
	{
		StopAll();
		enabled=false;
	}
	
	public void StopAll()
	{
		StopCoroutine("DisplayMessage");
		if(audio!=null)audio.Stop();
		messages.Clear();
		
		//Hide the avatar icon
		UISprite avt=CurrentAvatarIcon();
		if(avt!=null)avt.hidden=true;
		
		//Hide background
		background.hidden=true;
		
		//Hide Text
		text.hidden=true;
		
		displaying=false;

	}
}
