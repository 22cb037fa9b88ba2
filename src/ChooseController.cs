/*
 * Lets the player choose touch-pad or accelerometer movement control. Start converts proportional
 * rects to pixels and disables the component, and Show enables it and stores a callback. Either
 * button's exit event hides the screen, writes the choice to StateKeeper, plays a confirm sound,
 * calls GameInput.Setup and then invokes the callback. It also declares the Callback delegate type
 * that the other screens' Show methods accept.
 */
using UnityEngine;

public class ChooseController : MonoBehaviour 
{
	public Texture backgroud;
	
	public Texture areaTexture;
	public Rect areaProp;
	
	private Rect areaRct;
	
	public Rect touchBtnProp;
	private Rect touchBtnRct;
	
	public Rect accelBtnProp;
	private Rect accelBtnRct;

	private Rect bgRct;
	
	public Rect textAreaProp;
	private Rect textAreaRct;
	
	public float textProp;
	public GUIStyle textStyle;
	
	public float btnSpacing;
	
	public string msg;
	
	public TouchButton touchBtn;
	public TouchButton accelBtn;
	
	public delegate void Callback();

	public OptionScreen options;
	
	public AdjustAccelerometer adjustAccel;
	
	private Callback callback;

	void Start () 
	{
		bgRct = new Rect(0,0,Screen.width, Screen.height);
		areaRct = RectUtility.PropToRect(areaProp);
		touchBtnRct = RectUtility.PropToRectHSqr(touchBtnProp);
		accelBtnRct = RectUtility.PropToRectHSqr(accelBtnProp);
		
		// btnSpacing is converted in place from a fraction of the area width to pixels.
		btnSpacing = areaRct.width * btnSpacing;
		
		textAreaRct = RectUtility.PropToRect(textAreaProp);
		
		float half = areaRct.width * 0.5f;
		
		// The accel button ends at half the area width, and the touch button starts one button
		// width past it. For example, area width 800 and 100-wide buttons give accel at 300–400
		// and touch at 500–600.
		accelBtnRct.x = half - accelBtnRct.width;
		touchBtnRct.x = half + touchBtnRct.width;
		
		touchBtn.SetRectAndArea(touchBtnRct);
		touchBtn.onExit = new TouchButton.TouchEvent(ChoosedTouch);
		
		accelBtn.SetRectAndArea(accelBtnRct);
		accelBtn.onExit = new TouchButton.TouchEvent(ChoosedAccel);
		
		int textSize = (int)(textProp * Screen.height);
		
		textStyle.fontSize = textSize;
		
		enabled = false;
	}
	
	public void Show(Callback call)
	{
		enabled = true;
		callback = call;
	}
	
	public void Hide()
	{
		enabled = false;
	}
	
	void ChoosedTouch()
	{
		Hide();
		SetTouchScreen();
		// Invoked without a null check, so Show must have run before either button can fire.
		callback();
	}
		
	void ChoosedAccel()
	{
		Hide();
		SetAccelerometer();
		callback();
	}
	
	void SetTouchScreen()
	{
		// The chosen mode is stored before GameInput.Setup is called.
		StateKeeper.Instance.MMControl = MovementControl.TouchPad;
		AudioHolder.Instance.Confirm();
		GameInput.Instance.Setup();
 	}

	void SetAccelerometer()
	{
		StateKeeper.Instance.MMControl = MovementControl.Accelerometer;
		AudioHolder.Instance.Confirm();
		
		GameInput.Instance.Setup();

    }
		
	void OnGUI()
	{
		
		GUI.DrawTexture(bgRct,backgroud);
		GUI.DrawTexture(areaRct, areaTexture);

		// The button textures are drawn first, and CheckAndDrawOnGUI then handles input for the
		// same rects.
		GUI.DrawTexture(touchBtn.rect, touchBtn.texture);
		GUI.DrawTexture(accelBtn.rect, accelBtn.texture);
		
		GUI.Label(textAreaRct, msg,textStyle);
		
		touchBtn.CheckAndDrawOnGUI();
		accelBtn.CheckAndDrawOnGUI();
	}
}
