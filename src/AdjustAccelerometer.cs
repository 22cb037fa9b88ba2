/*
 * Shows an accelerometer calibration prompt with one centred button. Pressing the button
 * calibrates through GameInput, hides the prompt and runs the callback given to Show, if there is
 * one. Start sizes everything from screen proportions and leaves the component disabled until
 * Show.
 */
using UnityEngine;

public class AdjustAccelerometer : MonoBehaviour 
{
	
	public Texture areaTexture;
	
	protected Rect area;
	
	public float textPropSize;
	public string msg;
	public GUIStyle textstyle;

	protected Rect btnRct;
	public Rect areaProp;
	public Rect btnProp;
	
	public Rect txtProp;
	protected Rect txtRct;
	protected Rect bgRct;
	
	public TouchButton centerBtn;
	
	private ChooseController.Callback callback;
	
	void Start () 
	{
		bgRct = new Rect(0,0,Screen.width,Screen.height);
		area = RectUtility.PropToRect(areaProp);
		txtRct = RectUtility.PropToRect(txtProp);
		
		int textSize = (int)(textPropSize * Screen.height);
		textstyle.fontSize = textSize;
	
		Rect btn= RectUtility.PropToRectHSqr(btnProp);
	
		// Centres the button horizontally inside the panel area, not inside the screen.
		btn.x = area.x + area.width * .5f - btn.width *.5f;
		
		centerBtn.SetRectAndArea(btn);
		
		centerBtn.onExit = new TouchButton.TouchEvent(Calibrate);
		
		enabled = false;
	}
	
	public void Show(ChooseController.Callback call)
	{
		callback = call;
		enabled = true;
	}
	
	void Calibrate()
	{
		GameInput.Instance.CalibrateAccelerometer();
		enabled = false;
		if (callback != null)
      		callback();
	}
	
	void OnGUI()
	{
		// A lower GUI.depth draws on top, so this prompt sits above GUI that uses higher depth
		// values.
		GUI.depth = -1100;
		GUI.DrawTexture(area,areaTexture);
		GUI.Label(txtRct,msg,textstyle);
		centerBtn.CheckAndDrawOnGUI();	
	}
}
