/*
 * Holds one plane's stats, store data and unlock missions, and drives its visible parts. Start
 * hides the trails and cannon points. StartUpdateParts then lets FixedUpdate turn the control
 * surfaces from MoverController's pitch and yaw on every physics step. StartBoost and EndBoost
 * switch the exhaust and an optional animation, and CheckRequisites tests the unlock missions
 * against Player.
 */
using System;
using UnityEngine;

[Serializable]
public class Airplane : MonoBehaviour
{
	public enum Generation
	{
		FIRST, SECOND, THIRD
	}

	public int id;
	public string pName;
	public Generation generation;
	public bool isAvailable;
	public string description;
	
	public float agility;
	public float speed;
	public float boostSpeed;
	public float boostTime;
	public float boostCooldown;
	public float defense;
	public float price;

	public GameObject body;
	public Transform aileronR;
	public Transform aileronL;
	public Transform rudder;
	public Transform rudder2;
	public Transform elevator;
	public Transform[] missileLaunchPos;
	public Transform[] cannonPos;
	public bool invertElevator;
	public bool invertAileron;
	
	public FlameExaustor flameExaustor;
	public GameObject LeftTrail;
	public GameObject RightTrail;
	
	public bool animOnBoost;
	public string startAnimName;
	public string endAnimName;
	public GameObject animObj;

	public string storeTextureName;
	public Texture storeTexture;
	public int[] ammoLimit;
	
	public GameObject landingGearsPref;
	public int[] missionPreRequisite = null;
	public int[] missionFreePreRequisite = null;

	/// <summary>
	/// Stays false until StartUpdateParts finds every required surface and sets the direction
	/// signs, so FixedUpdate never moves unassigned parts.
	/// </summary>
	bool updateParts = false;

	public int[] MissionPreRequisite
	{
		get { return missionPreRequisite; }
	}

	/// <summary>
	/// Top speed is shown as boostSpeed/350 in Mach, and weapons as the truncated mean of
	/// ammoLimit. For example, boostSpeed 700 gives Mach 2.00, and limits {4,6,7} give 17/3 = 5.67,
	/// shown as 5.
	/// </summary>
	public override string ToString ()
	{
		float a=0;

		for (int i = 0; i < ammoLimit.Length; i++)
		{
			a += ammoLimit[i];
		}

		a/=ammoLimit.Length;

		return 	"Name: " + pName + "\n" +
				"Top Speed:     Mach " + (boostSpeed/350).ToString("0.00") + "\n" +
				"Cruise Speed: " + speed + "\n" +
				"Agility:            " + agility + "\n" +
				"Defense:         " + defense + "\n" +
				"Weapons:        " + (int)a;
	}
	
	void Start ()
	{
		TrailOff();

		for (int i = 0; i < cannonPos.Length; i++)
		{
			cannonPos[i].gameObject.SetActive(false);
		}
	}

	void FixedUpdate ()
	{
		if (updateParts)
		{
			// Each surface turns 30 degrees per unit of input, so Pitch 0.5 puts the elevator at
			// 15 degrees, or at -15 when inverted. The right aileron takes the sign opposite to
			// the left one, and both ailerons follow Yaw together with the rudder.
			elevator.localEulerAngles = elevatorDirection * Vector3.right * MoverController.Instance.Pitch * 30;
			aileronL.localEulerAngles = aileronDirection * Vector3.right * MoverController.Instance.Yaw * 30;
			aileronR.localEulerAngles = aileronDirection * -Vector3.right * MoverController.Instance.Yaw * 30;
			rudder.localEulerAngles = -Vector3.up * MoverController.Instance.Yaw * 30;

			if (rudder2 != null)
				rudder2.localEulerAngles = -Vector3.up * MoverController.Instance.Yaw * 30;
		}
	}

	public void StartBoost ()
	{
		flameExaustor.StartEngine();

		if (animOnBoost)
			animObj.animation.CrossFade(startAnimName, 1.0f);
	}

	public void EndBoost ()
	{
		flameExaustor.StopEngine();

		if (animOnBoost)
			animObj.animation.CrossFade(endAnimName, 1.0f);
	}

	public void TrailOn()
	{
		LeftTrail.SetActive(true);
		RightTrail.SetActive(true);
	}

	public void TrailOff()
	{
		LeftTrail.SetActive(false);
		RightTrail.SetActive(false);
	}

	int elevatorDirection, aileronDirection;
	
	public void StartUpdateParts()
	{
		// rudder2 is optional, but the other four surfaces must all be assigned or updating stays
		// off.
		if (aileronL && aileronR && elevator && rudder)
		{
			updateParts = true;
			elevatorDirection = (invertElevator)? -1: 1;
			aileronDirection = (invertAileron)? -1: 1;
		}
	}
	
	/// <summary>
	/// Leaves updateParts as it is, so while updating is on, the next FixedUpdate turns the
	/// surfaces again.
	/// </summary>
	public void ResetAnimatedParts()
	{
		elevator.localRotation = Quaternion.identity;
		aileronL.localRotation = Quaternion.identity;
		aileronR.localRotation = Quaternion.identity;
		rudder.localRotation = Quaternion.identity;

		if (rudder2 != null)
			rudder2.localRotation = Quaternion.identity;
	}
	
	public void ShowLangindGears()
	{
		if (landingGearsPref == null)
			return;

		// Each call adds another gear set under body, with the prefab's own local position and
		// rotation used as its offset from body.
		GameObject gears = Instantiate(landingGearsPref) as GameObject;
		gears.transform.parent = body.transform;
		gears.transform.localPosition = landingGearsPref.transform.localPosition;
		gears.transform.localRotation = landingGearsPref.transform.localRotation;
	}

	/// <summary>
	/// True only when every listed mission is completed; a null or empty list unlocks the plane at
	/// once. For example, {2,5} needs both mission 2 and mission 5.
	/// </summary>
	public bool CheckRequisites ()
	{
		if (MissionPreRequisite == null || MissionPreRequisite.Length==0)
			return true;
	
		bool result = true;

		for (int i = 0; i < MissionPreRequisite.Length; i++)
		{
			result = result && Player.Instance.IsMissionCompleted(MissionPreRequisite [i]);	
		}

		return result;
	}
}
