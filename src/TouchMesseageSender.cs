/*
 * Turns a selection into a SendMessage call. On Android and iPhone it casts a ray through each
 * touch that began this frame; elsewhere it casts one on left-button release. It tests only
 * selectLayer and sends message to whatever is hit.
 */
using UnityEngine;

public class TouchMesseageSender : MonoBehaviour {
	public string message;
	public LayerMask selectLayer;
	
	Ray ray;
	RaycastHit hit;

	void Start () 
	{
		
	}
	
	void Update () 
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			TapSelect();
			return;
		}

		MouseScreenCast();
	}

	void MouseScreenCast()
	{
		if (Input.GetMouseButtonUp(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, selectLayer))
			{
				hit.transform.SendMessage(message, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void TapSelect()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				ray = Camera.main.ScreenPointToRay(touch.position);
				
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, selectLayer))
				{
					// Without options SendMessage requires a receiver, so a tap on an object
					// lacking the method logs an error. The mouse path ignores that case.
					hit.transform.SendMessage(message);
				}
			}
		}
	}
}
