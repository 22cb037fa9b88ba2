/*
 * Treats a quad in the world as a screen button. Each frame the main camera projects its c00 and
 * c11 corners into a screen rectangle. Touches passed to CheckTouch are tested against that
 * rectangle to raise onEnter and onExit. Unity's visibility callbacks keep IsVisible current and
 * raise their own events.
 */
using UnityEngine;

public class Button3D : MonoBehaviour {
	
	public Transform c00;
	public Transform c01;
	public Transform c10;
	public Transform c11;
	public Texture pressedTex;
	public Texture normalTex;
	public GameObject model;
	public GameObject animModel;
	public bool hideOnOut;
	
	public TouchEvent onEnter;
	public TouchEvent onExit;
	public TouchEvent onBecameVisible;
	public TouchEvent onBecameInvisible;
	
	private Touch touch;
	private bool pressed = false;
	private Rect rect;
	private float timetaken = 0;
	private bool isVisible = false;
	
	public bool IsVisible{get{return isVisible;}}
	
	void Start () {
		isVisible = false;
	}
	
	void Update () {
		UpdateRect();
	}
	
	/// <summary>
	/// The rectangle takes x from c00 and y from c11, so its width is positive only when c00 lands
	/// left of c11; CheckTouch ignores the button otherwise.
	/// </summary>
	public void UpdateRect()
	{
		rect = new Rect();
		
		Vector3 p1 = Camera.main.WorldToScreenPoint(c00.position);
		Vector3 p2 = Camera.main.WorldToScreenPoint(c11.position);
		
		rect.x = p1.x;
		rect.y = p2.y;
		rect.width = p2.x - p1.x;
		rect.height = p1.y - p2.y;
		
		
		
		if(hideOnOut)
		{
			// Hides the model once the button lies wholly past the left edge or starts above the
			// top: with a width of 100, an x of -150 hides it.
			if(rect.x < -rect.width || rect.y > Screen.height)
			{
				model.SetActive(false);
			}
			else
			{
				model.SetActive(true);
			}
		}
	}
	
	private void CheckMouse()
	{
		if(transform.position.z > 0)
			return;		
		
		if(rect.width < 0)
			return;
		
		if (!rect.Contains(Input.mousePosition))
			return;
		
		OnEnter();
	}
	
	public void CheckTouch(Touch tch)
	{		
		if(transform.position.z > 0)
			return;		
		
		if(rect.width < 0)
			return;
		
		if (!pressed && !rect.Contains(tch.position))
			return;
		
		if(pressed )
		{
			if(touch.fingerId == tch.fingerId)
			{				
				if( tch.phase == TouchPhase.Ended)
	            {
					OnExit();
	            }
				else if(!rect.Contains(tch.position))
				{
					OnExit();
				}
			}
				
		}
		else
		{
			// A press only starts on a Began touch; the finger is stored so that only that
			// finger's Ended phase releases it.
			if(tch.phase == TouchPhase.Began)
			{
				if(rect.Contains(tch.position))
				{
					touch = tch;
					OnEnter();
				}
			}
		}
	}
	
	void OnBecameVisible()
	{
		Debug.Log("BacameVisible");
		isVisible = true;
		if(onBecameVisible != null)
			onBecameVisible();
	}
	
	void OnBecameInvisible()
	{
		Debug.Log("BacameInvisible");
		isVisible = false;
		if(onBecameInvisible != null)
			onBecameInvisible();
	}
	
	private void OnEnter()
	{
		pressed = true;
		
		if(pressedTex != null)
		{
		}
		
		if(onEnter != null)
			onEnter();
	}
	
	private void OnExit()
	{
		pressed = false;
		
		
		if(onExit != null)
			onExit();
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawLine(c00.position,c01.position);
		Gizmos.DrawLine(c00.position,c10.position);
		Gizmos.DrawLine(c11.position,c01.position);
		Gizmos.DrawLine(c11.position,c10.position);
	}
	
	public delegate void TouchEvent();
}
