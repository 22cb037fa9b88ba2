/*
 * Rotates a globe through two transforms: the parent of childObj pitches about world X and
 * childObj yaws about its own Y. Each frame Update gives a touch drag priority, then decays any
 * inertia spin, then steps toward a centering target set by CenterPosition. Pitch is held between
 * 305 and 45 degrees, wrapping through zero. CenterPosition blocks touch for half a second so a
 * drag cannot cancel the centering it just started.
 */
using UnityEngine;
using System.Collections;

public class RotateDragSphere : MonoBehaviour
{
	public GameObject childObj;
	public float rotSpeed, inertia, centerSpeed;
	
	/// <summary>
	/// Per-frame spin amounts, decayed toward zero by RotateInertia.
	/// </summary>
	float inertiaX, inertiaY;
	private bool rotate = false;
	private bool center = false;
	/// <summary>
	/// While set, touches are ignored so a drag cannot cancel a centering just started.
	/// </summary>
	private bool lockCenter = false;

	Vector3 targetScrnPos;
	Transform target;
	
	private Transform parentObj;
	float lastX, lastY;


	// Use this for initialization
	void Start () 
	{
		parentObj = childObj.transform.parent;	
	}

	// Update is called once per frame
	
	void Update () 
	{
		// Branches are exclusive: any unlocked touch, even a stationary one, keeps inertia and
		// centering from running this frame.
		if (lockCenter == false && Input.touchCount > 0)
		{
			switch(Input.GetTouch(0).phase)
			{
			case TouchPhase.Began:
				rotate = false;
				break;
			case TouchPhase.Moved:
				// Dragging cancels any pending centering; touch movement is read through the mouse
				// axes.
				center = false;
				RotateMouse();
				break;
			case TouchPhase.Stationary:
				break;
			case TouchPhase.Ended:
				break;
			}
		}
		else
		if (rotate)
		{
			RotateInertia();
		}
		else
		if (center)
		{
			Center();
		}
		// T starts a spin with both axes at the full inertia value.
		if (Input.GetKeyDown(KeyCode.T))
		{
			rotate = true;
			inertiaX = inertia;
			inertiaY = inertia;
		}
		
		// Editor-only mouse dragging and arrow-key turning at ten times rotSpeed per second.
		if (Application.isEditor)
		{
			if (Input.GetMouseButton(0))
			{
				RotateMouse();
			}
		
			if (Input.GetKey(KeyCode.UpArrow))
			{
				childObj.transform.parent.Rotate(rotSpeed * 10 * Time.deltaTime * Vector3.right, Space.World);
			}
			if (Input.GetKey(KeyCode.DownArrow))
			{
				childObj.transform.parent.Rotate(-rotSpeed * 10 * Time.deltaTime * Vector3.right, Space.World);
			}
			if (Input.GetKey(KeyCode.LeftArrow))
			{
				childObj.transform.Rotate(rotSpeed * 10 * Time.deltaTime * Vector3.up, Space.Self);
			}
			if (Input.GetKey(KeyCode.RightArrow))
			{
				childObj.transform.Rotate(-rotSpeed * 10 * Time.deltaTime * Vector3.up, Space.Self);
			}
		}
	}
	void StartRotation()
	{
		rotate = true;
	}
	public void StopRotation()
	{
		rotate = false;
	}
	void RotateEarthMouse()
	{
		childObj.transform.parent.Rotate(Input.GetAxis("Mouse Y") * rotSpeed * Time.deltaTime * Vector3.right, Space.World);
		childObj.transform.Rotate(-Input.GetAxis("Mouse X") * rotSpeed * Time.deltaTime * Vector3.up, Space.Self);
		// This variant clamps pitch to 30 through 330 degrees, narrower than the 45/305 limits
		// used elsewhere.
		if (parentObj.rotation.eulerAngles.x > 30)
		{
			if (parentObj.rotation.eulerAngles.x < 330)
			{
				if (Input.GetAxis("Mouse Y") < 0)
				{
					parentObj.rotation = Quaternion.Euler(Vector3.right * 331);
				}
				else
				{
					parentObj.rotation = Quaternion.Euler(Vector3.right * 29);
				}
			}
		}
	}

	void RotateTouch(Touch tch)
	{
		// Drags under 3 pixels are ignored.
		if (tch.deltaPosition.magnitude < 3)
		{
			return;
		}
		parentObj.Rotate(tch.deltaPosition.y * rotSpeed * Time.deltaTime * Vector3.right, Space.World);
		childObj.transform.Rotate(-tch.deltaPosition.x * rotSpeed * Time.deltaTime * Vector3.up, Space.Self);
			// eulerAngles.x reads 0 to 360, so the allowed pitch is 0 to 45 or 305 to 360; a value
			// in between snaps to the limit on the drag's side.
			if (parentObj.rotation.eulerAngles.x > 45)
			{
				if (parentObj.rotation.eulerAngles.x < 305)
				{
					if (tch.deltaPosition.y < 0)
					{
						parentObj.rotation = Quaternion.Euler(Vector3.right * 305);
					}
					else
					{
						parentObj.rotation = Quaternion.Euler(Vector3.right * 45);
					}
				}
			}
	}
	void RotateMouse()
	{
		parentObj.Rotate(Input.GetAxis("Mouse Y") * rotSpeed * Vector3.right, Space.World);
		childObj.transform.Rotate(-Input.GetAxis("Mouse X") * rotSpeed * Vector3.up, Space.Self);
		// Same clamp: e.g. a pitch of 50 with a positive Mouse Y snaps back to 45, with a negative
		// one to 305.
		if (parentObj.rotation.eulerAngles.x > 45)
		{
			if (parentObj.rotation.eulerAngles.x < 305)
			{
				if (Input.GetAxis("Mouse Y") < 0)
				{
					parentObj.rotation = Quaternion.Euler(Vector3.right * 305);
				}
				else
				{
					parentObj.rotation = Quaternion.Euler(Vector3.right * 45);
				}
			}
		}
	}
	void RotateInertia()
	{
		parentObj.Rotate(inertiaY * Vector3.right, Space.World);
		childObj.transform.Rotate(-inertiaX * Vector3.up, Space.Self);
		
		if (parentObj.rotation.eulerAngles.x > 45)
		{
			if (parentObj.rotation.eulerAngles.x < 305)
			{
				if (inertiaY < 0)
				{
					parentObj.rotation = Quaternion.Euler(Vector3.right * 305);
				}
				else
				{
					parentObj.rotation = Quaternion.Euler(Vector3.right * 45);
				}
			}
		}
		
		// Each axis moves toward zero by inertia per second; starting at inertia = 10, a spin
		// stops after about 0.95 s, once both axes are within 0.5.
		inertiaX = inertiaX > 0 ? inertiaX - inertia * Time.deltaTime : inertiaX + inertia * Time.deltaTime;
		inertiaY = inertiaY > 0 ? inertiaY - inertia * Time.deltaTime : inertiaY + inertia * Time.deltaTime;
		if (inertiaX > -0.5 && inertiaX < 0.5 && inertiaY > -0.5 && inertiaY < 0.5)
		{
			rotate = false;
		}
	}
	public void Rotate(float x, float y)
	{
		parentObj.Rotate(y * Vector3.right, Space.World);
		childObj.transform.Rotate(-x * Vector3.up, Space.Self);
	}
	
	/// <summary>
	/// Cancels inertia, stores the screen target and world transform for Center, and locks touch
	/// input for 0.5 s via LockingCenter.
	/// </summary>
	public void CenterPosition(Vector3 cenPos ,Transform target)
	{
		rotate = false;
		center = true;
		targetScrnPos = cenPos;
		this.target = target;
		lockCenter = true;
		StartCoroutine("LockingCenter");
	}
	IEnumerator LockingCenter()
	{
		yield return new WaitForSeconds(0.5f);
		lockCenter = false;
	}
	void Center()
	{
		float magnitude = 0;
		Vector3 pos = Camera.main.WorldToScreenPoint(target.position);
		pos.z = 0;
		// Proportional step: horizontal screen offset drives yaw and vertical offset drives pitch,
		// so turning slows as the spot nears the target; centering ends within 1 pixel.
		Rotate(((targetScrnPos.x - pos.x) * centerSpeed) * Time.deltaTime , ((targetScrnPos.y - pos.y) * centerSpeed) * Time.deltaTime);
		magnitude = (targetScrnPos - pos).magnitude;
		if (magnitude > -1f && magnitude < 1f)
		{
			center = false;
		}
	}
	
	/// <summary>
	/// Same approach as Center, but tracks this object's own transform in fixed steps and stops
	/// within 0.5 pixel.
	/// </summary>
	IEnumerator CenterOnScreen(Vector3 targetScrnPos)
	{
		targetScrnPos.z = 0;
		float magnitude = 0;
		bool keepGoing = true;
		while(keepGoing)
		{
			Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
			pos.z = 0;
			Debug.Log(pos);
			Rotate(((targetScrnPos.x - pos.x) * centerSpeed) * Time.fixedDeltaTime , ((targetScrnPos.y - pos.y) * centerSpeed) * Time.fixedDeltaTime);
			yield return new WaitForFixedUpdate();
			magnitude = (targetScrnPos - pos).magnitude;
			if (magnitude > -0.5f && magnitude < 0.5f)
			{
				keepGoing = false;
			}
		}
	}
}
