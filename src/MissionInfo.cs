/*
 * Drives one mission spot on the globe. Start hides the dialog, wires the spot and select buttons,
 * then picks the spot's look from game completion, prerequisites and mission state. Tapping the
 * spot toggles the dialog and asks the earth to turn the spot toward targetScrnPos. Selecting
 * either enters the level or, if locked, blinks a red warning. The dialog closes through an
 * animation coroutine, triggered by a second tap, by leaving view, or by choosing the level.
 */
using UnityEngine;
using System.Collections;

public class MissionInfo : MonoBehaviour {
	public RotateDragSphere earth;
	public Button3D mapSpot;
	public Button3D selectMissison;
	public GameObject dialog;
	public TextMesh missionName, missionReward, missionType;
	public Mission mission;
	public Vector3 targetScrnPos;
	public float centerSpeed;
	public HideWhenInvisible renderHide;
	public Material lockedMaterial, checkedMaterial, freeMaterial;
	public Texture[] badgesTextures;
	public Renderer spotRend;
	public TextMesh progressTxt;
	
	private bool showingDialog = false;
	private bool locked;
	
	#region MonoBehaviour
	public bool ShowingDialog
	{
		get {return showingDialog;}
	}
	void Start () {
		if (dialog)
		{
			dialog.SetActive(false);
		}
		// SetupButtons must run before SetupLockedButtons, which overwrites selectMissison.onEnter
		// with AlertLocked.
		SetupButtons();
		if (Player.Instance.FinishedTheGame)
		{
			spotRend.material = freeMaterial;
		}
		else
		if (checkPassesRequisites())
		{
			if (Player.Instance.IsMissionCompleted(mission.missionID))
			{
				SetupCheckedButtons();
			}
			else
				progressTxt.text = mission.GetDifficult();
		}
		else
		{
			SetupLockedButtons();
		}
	}
	#endregion
	/// <summary>
	/// Passes when cheats are on, when the list is empty, or when every listed mission is
	/// completed; one missing mission fails the check.
	/// </summary>
	bool checkPassesRequisites()
	{
		if (StateKeeper.Instance.CheatMissions)
		{
			return true;
		}
		if (mission.PreRequisite.Count == 0)
		{
			return true;
		}
		else
		{
			bool passed = true;
			for (int i = 0; i < mission.PreRequisite.Count; i++)
			{
				passed = passed && Player.Instance.IsMissionCompleted(mission.PreRequisite[i]);
			}
			return passed;
		}
	}

	void SetupButtons()
	{
		mapSpot.onEnter = ShowDialog;
		mapSpot.onBecameInvisible = HideDialog;
		selectMissison.onEnter = ChooseLevel;
		renderHide.onHide = HideDialog;
		
		// Inspector values are screen percentages with y measured from the top, e.g. (50, 25) on
		// 1024x768 becomes (512, 576) in bottom-origin screen pixels.
		targetScrnPos.x *= 0.01f * Screen.width;
		targetScrnPos.y *= 0.01f * Screen.height;
		targetScrnPos.y = Screen.height - targetScrnPos.y;
		missionName.text = mission.missionName;
		missionReward.text = "Reward: $" + mission.reward.ToString("00,0");
		missionType.text = "Type: " + mission.typeText;
		// Only the next mission's spot is turned to the screen center at start.
		if (mission.missionID == Player.Instance.nextMissionID)
		{
			Vector3 newCenterCameraPosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);
			earth.CenterPosition(newCenterCameraPosition, transform);
		}
	}
	
	void SetupLockedButtons()
	{
		spotRend.material = lockedMaterial;
		selectMissison.onEnter = AlertLocked;
		progressTxt.text = "Mission Locked";
	}
	
	void SetupCheckedButtons()
	{
		int rank = Player.Instance.MissionRank(mission.missionID);
		// A rank of -1 falls back to checkedMaterial; any other rank indexes badgesTextures
		// directly.
		if (rank != -1)
		{
			spotRend.transform.localScale = new Vector3(0.4650243f, 0.4650243f, 0.4650243f);
			spotRend.material.mainTexture = badgesTextures[rank];
		}
		else
		{
			spotRend.material = checkedMaterial;
		}
		progressTxt.text = "Accomplished";
	}
	
	void ShowDialog()
	{
		AudioHolder.Instance.Click();
		earth.StopRotation();
		
		// A second tap on an open dialog closes it.
		if (showingDialog)
		{
			HideDialog();
		}
		else
		{
			SelectMission.Instance.HideAll();
			showingDialog = true;
			
			dialog.SetActive(true);
			dialog.animation.Play("showOut");
			earth.CenterPosition(targetScrnPos, transform);
		}
	}
	public void CenterSpot()
	{
	}
	public void HideDialog()
	{
		// Coroutines cannot start on an inactive object, and the flag stops a closed dialog from
		// replaying its hide animation.
		if (gameObject.activeInHierarchy && showingDialog)
		{
			StartCoroutine("CHideDialog");
			StopCoroutine("CenterOnScreen");
			showingDialog = false;
		}
	}
	
	IEnumerator CHideDialog()
	{
		dialog.animation.CrossFade("showIn");
		// Deactivation waits for the full clip so the closing animation is seen.
		yield return new WaitForSeconds(dialog.animation["showIn"].length);
		dialog.SetActive(false);
	} 
	
	void AlertLocked()
	{
		AudioHolder.Instance.Denied();
		StartCoroutine("BlinkLock");
	}
	IEnumerator BlinkLock()
	{
		Material mat = spotRend.material;
		// Even steps are red and odd steps white, 0.1 s each: five steps take 0.5 s, and the spot
		// ends white.
		for (int i = 0; i < 5; i ++)
		{
			if (i % 2 == 0)
			{
				mat.color = Color.red;
			}
			else
			{
				mat.color = Color.white;
			}
			spotRend.material = mat;
			yield return new WaitForSeconds(.1f);
		}
		mat.color = Color.white;
		spotRend.material = mat;
	}
	void ChooseLevel()
	{
		HideDialog();
		AudioHolder.Instance.Confirm();
		SelectMission.Instance.ChooseLevel(mission.missionID);
	}
	
	public void CheckTouch(Touch tch)
	{
		// Both buttons get the same touch; each decides for itself whether it was hit.
		mapSpot.CheckTouch(tch);
		selectMissison.CheckTouch(tch);
	}
	public void ActivateButtons()
	{
		mapSpot.enabled = true;
		selectMissison.enabled = true;
	}
	public void DeactivateButtons()
	{
		mapSpot.enabled = false;
		selectMissison.enabled = false;
	}
}
