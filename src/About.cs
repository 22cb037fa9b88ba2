/*
 * Builds a full-screen about panel with immediate-mode GUI. Start converts proportional rects to
 * pixel rects, builds the version, staff and tips text once, sizes the fonts, and then disables
 * the component so OnGUI does not run. Show stores a callback and turns drawing on. The back
 * button's exit event calls Back, which hides the panel and invokes that callback. While shown,
 * OnGUI draws a row of four icon buttons, each opening its configured URL.
 */
using UnityEngine;

public class About : MonoBehaviour 
{
	public OptionScreen options;
	
	public string URLfacebook;
	public string URLtwitter;
	public string URLyoutybe;
	public string URLsite;
	
	public Texture background;
	public Texture bgArea;	
	
	public Texture facebook;
	public Texture twitter;
	public Texture youtube;

	public Texture logo;
	public Texture webIcon;

	private Rect bgRct;
	
	public Rect bgAreaProp;
	private Rect bgAreaRct;
	
	private Rect btnRct;
	
	public Rect textAreaProp;
	private Rect textAreaRct;
		
	public Rect linkBtnProp;
	private Rect linkBtnRct;
	
	public Rect logoProp;
	private Rect logoRct;
	
	public Rect backProp;

	
	public float btnProp;
	public float spacing;
	private float startBtnPos;
	
	public float btnLinksH;
	
	public GUIStyle textStyle;
	public GUIStyle linkBtnStyle;
	public GUIStyle btnStyle;
	
	private string message;
	
	public float textFntProp;
	
	public TouchButton backBtn;
	
	private ChooseController.Callback callback;
	
	void Start () 
	{
		enabled = false;
		// Every rect is computed once from the screen size at startup, so later resolution changes
		// are not picked up.
		bgRct = new Rect(0,0,Screen.width,Screen.height);
		bgAreaRct = RectUtility.PropToRect(bgAreaProp);
		textAreaRct = RectUtility.PropToRect(textAreaProp);
		logoRct = RectUtility.PropToRectHSqr(logoProp);
		
		// Centres the logo horizontally, whatever x the proportional rect gave.
		logoRct.x = Screen.width * .5f - logoRct.width * 0.5f;
		
		float pSize = btnProp * Screen.height;
		
		btnRct = new Rect(0,0,pSize,pSize);
		// spacing is rescaled in place from a fraction of screen height into pixels, so the value
		// is only right if Start runs once.
		spacing = spacing * Screen.height;
		btnRct.y = btnLinksH * Screen.height;
		// Left edge of the four-button row: centre minus two buttons minus two gaps. For example,
		// width 1000, pSize 100 and spacing 20 give 500-200-40 = 260, and the row ends at
		// 260+4*100+3*20 = 720.
		startBtnPos = Screen.width * 0.5f - (2 * pSize) - ( 2 * spacing );
		
		linkBtnRct = RectUtility.PropToRect(linkBtnProp);
		linkBtnRct.x = Screen.width * .5f - linkBtnRct.width * 0.5f;
		
		message = string.Empty;
		
		message += "Version: " + options.Version;
		
		message += "\n\nStaff:";
		message += "\nProject Manager - Marta Vieira";
		message += "\nGame Designer - Paulo Tavares";
		message += "\nProgramming - Bruno Castro";
		
		// Tip numbers come from a counter, so adding or reordering tips keeps the numbering in
		// sequence.
		int i = 1;
		
		message += "\n\nPerformance Tips:";
		message += "\n"+ i +". Switch Off Android's Economy mode for a better gameplay experience.";
		
		i++;
		
		message += "\n"+ i +". Close other apps to avoid Low Memory Warnings.";
		i++;
		message += "\n"+ i +". Close all Downloads.";
		
		message += "\n\nFor more information and news access:";
		

		
		// The font scales with the text area height, so the text keeps its proportion on any
		// resolution.
		textStyle.fontSize = (int)(textFntProp * textAreaRct.height);
		
		linkBtnStyle.fontSize = textStyle.fontSize;
		
		backBtn.SetRectAndArea(RectUtility.PropToRectHSqr(backProp));
		backBtn.onExit = new TouchButton.TouchEvent(Back);
	}
	
	public void Show(ChooseController.Callback call)
	{
		callback = call;
		enabled = true;
	}
	
	void Back()
	{
		enabled = false;
		// Invoked without a null check, so Show must have run before the back button can fire.
		callback();
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(bgRct,background, ScaleMode.ScaleAndCrop);
		GUI.DrawTexture(bgAreaRct, bgArea);
		
		GUI.Label(textAreaRct,message,textStyle);
		
		// btnRct.x is moved forward in place after each button, so it is reset here at the start
		// of every OnGUI pass.
		btnRct.x = startBtnPos;
		if(GUI.Button(btnRct, string.Empty, btnStyle))
		{
			Application.OpenURL(URLsite);
		}
		// The button has an empty label and supplies the click area, while the texture drawn over
		// it supplies the look.
		GUI.DrawTexture(btnRct, webIcon);
		btnRct.x += btnRct.width + spacing;
		
		
		if(GUI.Button(btnRct, string.Empty, btnStyle))
		{
			Application.OpenURL(URLfacebook);
		}
		GUI.DrawTexture(btnRct, facebook);
		btnRct.x += btnRct.width + spacing;
			
		if(GUI.Button(btnRct, string.Empty, btnStyle))
		{
			Application.OpenURL(URLtwitter);
		}
		GUI.DrawTexture(btnRct, twitter);
		btnRct.x += btnRct.width + spacing;
		
		if(GUI.Button(btnRct, string.Empty, btnStyle))
		{
			Application.OpenURL(URLyoutybe);
		}
		GUI.DrawTexture(btnRct, youtube);
		
		GUI.DrawTexture(logoRct,logo);
			
		backBtn.CheckAndDrawOnGUI();
	}
}
