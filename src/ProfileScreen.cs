/*
 * Shows three fixed profile slots as GUI buttons, letting the player load an existing pilot,
 * create one in an empty slot, or delete one after a confirmation dialog. LoadProfiles fills
 * pinfos from saved data, and SetupButtons then lays out the rectangles and writes the image and
 * text rectangles into those same pinfos, so the two always run in that order. OnGUI handles slot
 * taps and Update handles delete taps. Both pick a slot by setting Player.Instance.Id before
 * acting. The confirm, loading and lockDelete flags block input while a dialog is open, a level is
 * loading, or a tap has just happened.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProfileScreen : MonoBehaviour {

	/// <summary>
	/// Chosen by the caller of Show; only LOAD lets a tap on an existing profile start loading.
	/// </summary>
	public enum screenStatus
	{
		NEW,
		LOAD,
	};

	public ChooseController chooseControl;

	public Rect btnAreaProp;
	public Rect delBtnProp;
	public float btnSpacing;
	public float fontSizeProp;
	public float loadFontProp;

	public GUIStyle btnStyle;
	public GUIStyle delBtnStyle; 

	public TitleScreen menu;
	public FadeInOut fade;
	public Texture backGround;
	public Texture loadBG;

	List<Rect> btns; 

	public Texture profileImg;
	public Texture emptyProfImg;

	public Texture delBG;
	public Texture delActive;
	Rect[] delBtns;

	public Rect backBtnProp;
	Rect backBtnRct;

	public GUIStyle backStyle;

	Rect btnArea;

	screenStatus status; 
	bool show;

	public GUIStyle loadStyle;
	public GUIStyle textStyle;

	public ConfirmDialog confirmDial;
	bool confirm;
	bool loading;
	Rect loadRct;

	bool lockDelete;

	TouchButton[] delTouchBtns;

	public Rect imgProp;
	public Rect textProp;

	ProfileInfo[] pinfos;

	void Start () { 
		LoadProfiles ();
		SetupButtons ();
	}

	void SetupButtons()
	{

		/* BUTTONS */

		btns = new List<Rect> ();
		btnArea = RectUtility.PropToRect (btnAreaProp);

		// btnSpacing is a percentage of the area height, and each row loses one spacing from its
		// third. Example: area height 300 and btnSpacing 5 give spacing 15 and row height 85, so
		// the rows start at y+15, y+115 and y+215, and the last ends at y+300.
		float spacing = btnSpacing * .01f * btnArea.height;
		Rect btnA = new Rect (btnArea.x, btnArea.y, btnArea.width, btnArea.height/3 - spacing); 


		btns.Add (new Rect (btnA.x, btnA.y + spacing, btnA.width, btnA.height));
		btns.Add (new Rect (btnA.x, 2 * spacing + btnA.y + btnA.height, btnA.width, btnA.height));
		btns.Add (new Rect (btnA.x,  3 * spacing + btnA.y + 2 * btnA.height, btnA.width, btnA.height)); 

		/* BUTTONS */

		/* DELETE BUTTONS*/

		delBtns = new Rect[3];
		delTouchBtns = new TouchButton[3]; 

		for (int i = 0; i < btns.Count; i++) {
			// The proportional rectangle is taken against the row's size only, so y is shifted
			// down to the row here; width is set equal to height to make the button square.
			delBtns[i] = RectUtility.PropToRect (delBtnProp, btns[i]);
			delBtns[i].width = delBtns[i].height; 
			delBtns[i].y += btns[i].y; 

			delTouchBtns[i] = new TouchButton(delBtns[i], delBG, delActive);
			delTouchBtns[i].onExit = new TouchButton.TouchEvent(DeleteBtn);
			delTouchBtns[i].rect = delBtns[i];


			// pinfos must already hold three entries, which is why Start and Show call
			// LoadProfiles before SetupButtons.
			pinfos[i].imageRct.x = btns[i].x + btns[i].width * imgProp.x;
			pinfos[i].imageRct.y = btns[i].y + btns[i].height * imgProp.y; 
			pinfos[i].imageRct.height = btns[i].height * imgProp.height; 
			pinfos[i].imageRct.width = pinfos[i].imageRct.height; 

			pinfos[i].textRct.x = btns[i].x + btns[i].width * textProp.x;
			pinfos[i].textRct.y = btns[i].y + btns[i].height * textProp.y; 
			pinfos[i].textRct.width = btns[i].height * textProp.width; 
			pinfos[i].textRct.height = btns[i].height * textProp.height;
		}

		/* DELETE BUTTONS*/

	
		backBtnRct = RectUtility.PropToRect (backBtnProp);
		backBtnRct.width = backBtnRct.height;

		// A half-screen rectangle placed a quarter of the screen in from the left and top, which
		// centers it: on 1024x768 it spans x 256 to 768 and y 192 to 576.
		loadRct.width = Screen.width * .5f;  
		loadRct.height = Screen.height * .5f;  
		loadRct.x = loadRct.width - loadRct.width * .5f; 
		loadRct.y = loadRct.height - loadRct.height * .5f; 

		int btnFont = (int)(fontSizeProp * btnA.width); 

		textStyle.fontSize = btnFont; 
		btnStyle.fontSize = btnFont; 
		loadStyle.fontSize = (int)(loadFontProp * Screen.width); 
	}

	void LoadProfiles()
	{
		pinfos = new ProfileInfo[3];

		for(int i = 0; i < 3; i++)
		{


			pinfos[i] = new ProfileInfo();

			// Loading a slot changes Player.Instance.Id, so after this loop Id is left at the last
			// existing slot; taps set Id again before they act.
			if (Player.Instance.ExistID(i))
			{
				Player.Instance.Id = i;
				Player.Instance.LoadStatus ();


				pinfos[i].LoadInfo(profileImg);

			}
			else
			{
				pinfos[i].text = "Create new Profile";
				pinfos[i].image = emptyProfImg;  
			}
		}
	}

	void LoadProfile(int profid)
	{
		Player.Instance.Id = profid;
		Player.Instance.LoadStatus ();

		pinfos[profid].LoadInfo(profileImg);
	}

	public void Show(screenStatus st)
	{
		status = st;
		show = true;

		LoadProfiles ();
		SetupButtons ();

	}
 
	void Update()
	{
		if (confirm || loading) return;

		if (Input.GetMouseButtonUp(0))
		{
			for(int i=0; i<3; i++)
			{
				if (pinfos[i].exist && delTouchBtns[i].HaveClick() && !lockDelete)
				{
					// Id must point at the tapped slot before DeleteBtn, since a confirmed
					// deletion acts on Player.Instance's current profile.
					Player.Instance.Id = i;
					confirm = true;
					DeleteBtn();
				}
			}
		}

	}

	/// <summary>
	/// Passed as the callback to chooseControl.Show; re-enabling the component lets OnGUI draw the
	/// loading screen while the mission scene loads asynchronously.
	/// </summary>
	void Load()
	{
	
		Player.Instance.LoadStatus ();
		Player.Instance.PrintStatus ();

		fade.fadeIn ();
	
		loading = true;

		enabled = true;
		Application.LoadLevelAsync ("MissionScreen");
	}

	/// <summary>
	/// Sets confirm at once, so Update and OnGUI ignore input until a callback clears it. The first
	/// callback deletes the current profile and rebuilds all slots; the second starts the
	/// half-second delete lock.
	/// </summary>
	void DeleteBtn()
	{
		AudioHolder.Instance.Click ();
		confirm = true; 
		confirmDial.Confirm ("Are you sure you want to delete this profile?",
		                     () => {
			confirm = false;
			Player.Instance.DeletePlayer ();
			LoadProfiles ();
			SetupButtons ();
			fade.fadeIn ();
			AudioHolder.Instance.Confirm ();
		},
		                     () => {
			confirm = false;
			lockDelete = true;
			StartCoroutine ("LockingDelete");
			AudioHolder.Instance.Cancel ();
			fade.fadeIn ();
		});
	}

	void Confirmed()
	{
		confirm = false; 
		Player.Instance.DeletePlayer();
		LoadProfiles (); 
		SetupButtons ();
		fade.fadeIn ();

		AudioHolder.Instance.Confirm ();
	}

	void NotConfirmed()
	{
		confirm = false; 
		lockDelete = true; 
		StartCoroutine ("LockingDelete");

		AudioHolder.Instance.Cancel ();

		fade.fadeIn ();
	}

	void OnGUI () {

		if (show)
		{
			if (loading)
			{
				GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), loadBG, ScaleMode.ScaleAndCrop);
				GUI.Label(loadRct, "Loading...", loadStyle);
				return;
			}

			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), backGround);

			if(GUI.Button(backBtnRct, "", backStyle))
			{
				fade.fadeIn ();

				enabled = false; 
				menu.enabled = true; 

				AudioHolder.Instance.Cancel();
				show = false; 
			}

			for(int i=0; i<btns.Count; i++)
			{
				if (pinfos[i].exist)
				{
					if (GUI.Button(btns[i], "", btnStyle)){

						// A press that lands on this slot's delete button, or that comes while the
						// dialog is open, is not treated as a slot choice.
						if (delTouchBtns[i].HaveClick() || confirm) return;

						Player.Instance.Id = i; 
						
						if (status == screenStatus.LOAD)
						{
							AudioHolder.Instance.Confirm();
							fade.fadeIn ();
							enabled = false;
							chooseControl.Show(Load);
						}
					}
					
					GUI.DrawTexture(pinfos[i].imageRct, pinfos[i].image);
					GUI.Label(pinfos[i].textRct, pinfos[i].text, textStyle);
					GUI.DrawTexture(delBtns[i], delBG);
				}
				else 
				{

					if (GUI.Button(btns[i], pinfos[i].text, btnStyle)){
						// Locks deletes first, so the release of this same tap, seen by Update,
						// cannot delete the profile just created; the return ends this GUI pass
						// after the slot's data changes.
						lockDelete = true; 
						StartCoroutine("LockingDelete");

						if (confirm) return;
						Player.Instance.Id = i;
						Player.Instance.NewPlayer(); 

						LoadProfile(i);
						AudioHolder.Instance.Click();
						return;
					}
				}

			}

		}

	}

	IEnumerator LockingDelete()
	{
		yield return new WaitForSeconds(.5f); 
		lockDelete = false;
	}

}
