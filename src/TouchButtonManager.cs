/*
 * A lazily created singleton that holds TouchButtons added from elsewhere. Each frame it feeds
 * every button the first touch and draws their textures in OnGUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchButtonManager : MonoBehaviour 
{
		
	static TouchButtonManager instance;
	public static TouchButtonManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("_TouchButtonManager");
				instance = go.AddComponent<TouchButtonManager>();
			}
			return instance;
		}
	}
	
	List<TouchButton> buttons = new List<TouchButton>();
	void Setup()
	{
		buttons = new List<TouchButton>();
	}
	
	public void AddButton(TouchButton  tchb)
	{
		buttons.Add(tchb);
	}
	public void RemoveButton(TouchButton tchb)
	{
		buttons.Remove(tchb);
	}
	
	void Update()
	{
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < buttons.Count; i ++)
			{
				// Only the first touch is checked, so a second finger cannot press these buttons.
				buttons[i].CheckTouch(Input.GetTouch(0));
			}
		}
	}
	
	void OnGUI()
	{
		for (int i = 0; i < buttons.Count; i ++)
		{
			// Draws at rect, the GUI-space rect, while touches are tested against the button's
			// bottom-origin area.
			GUI.DrawTexture(buttons[i].rect, buttons[i].texture);
		}
	}
}
