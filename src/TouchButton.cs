using UnityEngine;

[System.Serializable]
public class TouchButton {
 public Object data;// the data to be held by the button
	public  bool pressed;//check weather this buuton is pressed or not
	
	public Rect rect;//the rectangle of the button
	protected Rect area;//rect to the opengles screen

	public Texture onNormal;// texture on normal
	public Texture onPressed;// texture on press
	public Texture texture;// an extra texture use this one to dram the right texture
	public Touch touch;//the touch received from touch input;

	public delegate void TouchEvent();// an delegate for on enter and on exit events;
	
	public TouchEvent onEnter;
	public TouchEvent onExit;
	
	public	TouchButton (Rect area, Texture normal, Texture pressed)
	{
		this.area = new Rect(area.x, Screen.height - area.y - area.height, 
										area.width, area.height);
		this.onNormal = normal;
		this.onPressed = pressed;
		this.texture = onNormal;

	}
	public Rect Area
	{
		get{return area;}
	}
	
	public void ReceivedTouch(Touch touch)
	{
		this.touch = touch;
	}
	
	public void CheckTouch(Touch tch)
	{
		if (pressed)
		{
			if (touch.fingerId == tch.fingerId)
			{
				if (tch.phase == TouchPhase.Ended)
				{
					OnExit();
				}
				else
				if (!area.Contains(tch.position))
				{
					OnExit();
				}
				
			}
		}
		else
		{
			if (tch.phase == TouchPhase.Began && area.Contains(tch.position))
			{
				touch = tch;
				OnEnter();
			}	
		}
	}
	public void CheckClick()
	{
		if (Input.GetMouseButtonDown(0) && area.Contains(Input.mousePosition))
		{
			OnEnter();
		}
		else
		if (area.Contains(Input.mousePosition))
		{
			if (Input.GetMouseButtonUp(0))
			{
				OnExit();
			}
		}
		else
		{	
			pressed = false;
			texture = onNormal;
		}		
	}
	public bool HaveClick()
	{
		return area.Contains(Input.mousePosition);
	}
	private void OnEnter()
	{
		pressed = true;
		if (onPressed != null)
		{
			texture = onPressed;
		}
		if (onEnter != null)
		{
			onEnter();
		}
	}
	
	private void OnExit()
	{
		pressed = false;
		texture = onNormal;
		if (onExit != null)
		{
			onExit();
		}
	}
	
	public void Reset()
	{
		texture = onNormal;
	}
	
	public void SetArea(Rect area)
	{
		this.area = new Rect(area.x, Screen.height - area.y - area.height, 
										area.width, area.height);
	}
	
	public  void SetArea()
	{
		area = new Rect(rect.x, Screen.height - rect.y - rect.height, 
										rect.width, rect.height);
	}
	
	public void SetRectAndArea (Rect rct)
	{
		rect = rct;
		SetArea();
	}
	public void UpdateArea()
	{
		area = RectUtility.RectToScreen(rect);
	}
	
	public void CheckAndDrawOnGUI()
	{
		if (Input.touchCount > 0)
		{
			CheckTouch(Input.GetTouch(0));
		}
		GUI.DrawTexture(rect, texture);
	}
	
	public void Test ()
	{
		OnEnter();
		OnExit();
	}
}
