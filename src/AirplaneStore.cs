using UnityEngine;
using System.Collections;

/// <summary>
/// This is the Store Manager of the Airplanes.
/// This script is responsable for creating all the UI and handling the behaviour of the UI objects
/// This script controls each menu of the Store:
/// -> Store menu = this one which contains all the plane selectable
/// -> planeInfoMenu = shows information about the selected plane and controls the hangar
/// 
/// -> Controls the hangar:
/// -> shows and hides the selected plane
/// -> animation of the doors of the hangar
/// </summary>

public class AirplaneStore : MonoBehaviour {
	
	private static AirplaneStore instance; // Singleton
	public static AirplaneStore Instance { get { return instance; } }
	
	private enum StoreState{CLOSED, SELLING};
	private StoreState state;
	
	public Texture lockedTex, selectedTex; //Texture of the Locked and selected planes
	
	///Aiplane Icon Info
	public Rect planeIcnProp; //proportional
	private Rect planeIcnRct; //final
	public int numButtns;
	public float btnSpacing;
	
	///Prevoius and Next Buttons
	public Rect prevBtnProp;
	private Rect prevBtnRct;
	public Rect nextBtnProp;
	private Rect nextBtnRct;
	
	///PlaneBuy or Select Button
	public Rect buyBtnProp;
	private Rect buyBtnRect;
	
	//Back button
	public Texture backTex; //texture of the button
	public Texture backPressTex; //texture when touched
	public Texture selectTex; //texture of Select instead of buy
	private Rect alreadyHaveRct;
	public Rect backProp; //proportional
	private Rect backRct; //final
	
	///Player's money
	public Rect moneyProp; // proportional measures
	private Rect moneyRct; // adjusted measures
	public Rect moneyTxtRct; //proportional measures
	
	///Description Info
	public GUIStyle descriptStl, infoStl, priceStl;
	public Rect centerMsgProp; // measures of the center message proportional
	public Rect centerArrowProp; //measures of the anim. arrow down proportional
	public Rect descriptProp; //measures of the plane description (the rect in measures)
	private Rect descriptRct; //
	public Rect descriptTextProp; //measures of the text
	public Rect infoProp; //properties of the sprite that describes the slot info
	private Rect infoRct; //measures of the sprite after we fill
	public Rect infoTextProp; //measures of the text upon the sprite
	public Rect priceProp; // measures of the sprite that describes the price 
	public Rect priceTxtRct; //measures
	private Rect priceRct; //measures of the sprite after the adjusteds to Aspect Ratio to the screen
	private float spacing; //spacing of the buttons
	private Rect btnSize; 
	private Airplane[] airplanes; //Airplane components
	private int index; //current index of the icons that is displayed
	private int selectedIndx; //index of the selected icon
	private Airplane selected; //Plane that is showing and its description in the store
	private GameObject instantiated; //Instantiate of the prefab
	private TouchButton[] displayingBtns; // diplaying buttons
	private TouchButton backBtn; //previus scene button
	private bool showStatus = false; //whether showingStatus is happening or not
	private bool lockStatus = false; // whether doors are OUT or IN the hangar walls
	
	public GameObject hangarObj; //hangar game object
	public Transform planeSpot; //spot where the plane is sopsed to land when Selecting

	public UIToolkit toolkitText; //UI Bitmap Font Type
	public UIToolkit airplaneIcons; //UI Sprites to use for the Planes
	public UIToolkit hangarIcons; //UI Sprites to use for the rest
	
	//Informational Messages UI
	private UIText  uiText; // UIText object
	private UITextInstance descriptionTxt, infoTxt, priceText, moneyTxt; 
	private UISprite descriptionSpt, infoSpt, moneySpt, priceSpt;
	
	private UIButton buyBtn, selectBtn, currentCenterBtn;
	
	private Vector3 descriptionPos, infoPos, pricePos; //original positions of the sprites
	public AudioClip snd_error;
	public float animXMovement = 140; // X movement of sprites when appearing
	private bool alertingNoMoney; //alerting that the player has no money
	
	void Awake () {
		if (instance != null) //if there's already an instance then destroy this componente since there 
		{
			Destroy(this.gameObject); // be no more than one
			return;
		}
		
		instance = this;
		state = StoreState.CLOSED;
	}
	// Use this for initialization
	void Start () {

		//Creates the buttons and all UI text
		airplanes = PlaneManager.Instance.GetAirplanesComp();
		CreateButtons();
		CreateText();
		
		Player player = Player.Instance;
		if (player.LostAirplane && player.PlaneIndex != 0) //If the player lost its airplane and didn't chose the default one
			selectedIndx = -1; // hide the selection mark, so the player understands that it has no Plane anymore
		else
			selectedIndx = player.SlotIndex; // else show the player's plane

	}
	
	public void ShowStore () //Show the content of the store UI
	{
		instance.state = StoreState.SELLING;
		AirplaneMenuSelection.Instance.Show(); //show arrows up and down
		///Player's Money UI
		moneySpt.hidden = false;
		moneyTxt.hidden = false;
		
		if(selectedIndx != -1) //if the player didn't lost the plane
		{
			AirplaneMenuSelection.Instance.Selected(selectedIndx); // Hightlight the currently selected airplane
			AirplaneMenuSelection.Instance.CenterLayoutOnSelectd();
		}
	}
	
	///Back to the Hangar
	private void Back(){
		state = StoreState.CLOSED;
		showStatus = false;
		HideStatus();
		HidePlayerMoney();
		AirplaneMenuSelection.Instance.Hide(); //hide up and down arrows
		Hangar.Instance.BackFromPlaneStore();
	}
	
	///Confirms the current selection and goes back to the Hangar
	private void Selected(){
		if(this.state == StoreState.CLOSED) //Already closed, nothing to confirm
			return;
		state = StoreState.CLOSED;
		
		HideStatus();
		StartCoroutine("Selecting");
		AirplaneMenuSelection.Instance.Hide(); //hide up and down arrows
	}
	
	/// <summary>
	/// Selected current plane and return to Hangar
	/// </summary>
	IEnumerator Selecting()
	{
		yield return new WaitForSeconds(0.5f);
		state = StoreState.CLOSED;
		
		
		if((selectedIndx != Hangar.Instance.SlotIndex || selectedIndx == 0) && !Hangar.Instance.AlreadyHave(selectedIndx)) // if the player didn't have the plane before
			SelectedPlane(Hangar.Instance.SlotIndex); // select the reset the one it had previously, so the hangar will be restarted correctly
		else
			Hangar.Instance.SetSlot(selectedIndx); //Just sets the slot
		showStatus = false;
		Hangar.Instance.SelectAirplane();//Move to Hangar GUI

	}

	void Update () 
	{
		if(state != StoreState.SELLING)
			return;
		
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			backBtn.CheckTouch(touch);
		}
	}

	///Calculates the scale of the Map buttons
	void SetButtonsSize()
	{
		planeIcnRct = RectUtility.PropToRect(planeIcnProp);
		spacing = btnSpacing*planeIcnRct.width; //spacing between the buttons
		float sum = planeIcnRct.width - numButtns*spacing; //diference of the width of the planeIcnRct and the all spaces
		btnSize.width = sum/numButtns; //scaling until they fit inside the Map icon Rect
		btnSize.height = btnSize.width; // making the other proportional
		planeIcnRct.height = btnSize.height; //adjust the size of the planeIcn to fit the buttons so middle alignt will work
	}

	///Creates the buttons for the buying menu
	void CreateButtons()
	{
		SetButtonsSize();
		displayingBtns = new TouchButton[numButtns]; //create the array
		btnSize.x = planeIcnRct.x;
		btnSize.y = planeIcnRct.y;
		
		for(int i=0; i<numButtns; i++) //Create all buttons that can be shown at once
		{
			displayingBtns[i] = new TouchButton(btnSize, null, null);
			btnSize.x += btnSize.width+spacing;
		}
		
		//Already Have rect close to left bottom corner of the slot
		alreadyHaveRct.y =0;
		alreadyHaveRct.x = 0;
		alreadyHaveRct.width = btnSize.width*0.5f;
		alreadyHaveRct.height = btnSize.height*0.5f;
		
		//The buttons next and previus
		nextBtnRct = RectUtility.PropToRect(nextBtnProp);
		prevBtnRct = RectUtility.PropToRect(prevBtnProp);		
		
		backRct = RectUtility.PropToRect(backProp);
		backRct.width = backRct.height;
		backBtn = new TouchButton(backRct, backTex, backPressTex);
		backBtn.onExit += Back;
		
		buyBtnRect = RectUtility.PropToRect(buyBtnProp);
		buyBtnRect.x = Screen.width * 0.5f - (buyBtnRect.width * 0.5f);
		buyBtn = UIButton.create(hangarIcons, "buynow.png", "buynowpressed.png", (int)buyBtnRect.x, (int)buyBtnRect.y);
		buyBtn.setSize(buyBtnRect.width, buyBtnRect.height);
		buyBtn.onTouchUpInside += Buy;
		buyBtn.hidden = true;
		
		selectBtn = UIButton.create(hangarIcons, "select.png", "select.png", (int)buyBtnRect.x, (int)buyBtnRect.y);
		selectBtn.setSize(buyBtnRect.width, buyBtnRect.height);
		selectBtn.onTouchUpInside += SelectBtnAct;
		selectBtn.hidden = true;
		
		currentCenterBtn = buyBtn;
		
		//Information UI Rect Related (messages)
		infoRct = RectUtility.PropToRect(infoProp);
		descriptRct = RectUtility.PropToRect(descriptProp);
		moneyRct = RectUtility.PropToRect(moneyProp);
		priceRct = RectUtility.PropToRect(priceProp);
		priceTxtRct = RectUtility.PropToRect(priceTxtRct);	
		
		centerMsgProp = RectUtility.PropToRect(centerMsgProp);
		centerArrowProp = RectUtility.PropToRect(centerArrowProp);
	}

	/// <summary>
	/// Creates the informational UI Text
	/// </summary>
	void CreateText()
	{
		descriptTextProp	   = RectUtility.PropToRect(descriptTextProp);
		infoTextProp = RectUtility.PropToRect(infoTextProp);
		
		///Description related
		descriptionSpt = hangarIcons.addSprite("descriptionbg.png", (int)descriptRct.x, (int)descriptRct.y);
		descriptionSpt.setSize(descriptRct.width, descriptRct.height);
		descriptionSpt.zIndex = 10;
		descriptionSpt.hidden = true;
		descriptionPos = descriptionSpt.position;

		uiText = new UIText(toolkitText, "Arimo","Arimo_0.png");
		uiText.wrapMode = UITextLineWrapMode.MinimumLength;
		uiText.lineWrapWidth = descriptTextProp.width;
		
		descriptionTxt = uiText.addTextInstance(string.Empty, (int)descriptTextProp.x, (int)descriptTextProp.y, descriptTextProp.height*0.0038f);
		descriptionTxt.verticalAlignMode = UITextVerticalAlignMode.Top;
		descriptionTxt.zIndex = -10;
		descriptionTxt.parentUIObject = descriptionSpt;
		descriptionTxt.positionCenter();
		descriptionTxt.hidden = true;


		///Money related
		moneySpt = airplaneIcons.addSprite("money.png", (int)moneyRct.x, (int)moneyRct.y);
		moneySpt.setSize(moneyRct.width, moneyRct.height);
		moneySpt.zIndex = 10;
		moneySpt.hidden = true;
		
		moneyTxtRct = RectUtility.PropToRect(moneyTxtRct);
		moneyTxt = uiText.addTextInstance(string.Empty, (int)moneyTxtRct.x, (int)moneyTxtRct.y, moneyTxtRct.height*0.0035f);
		moneyTxt.zIndex = -10;
		moneyTxt.parentUIObject = moneySpt;
		UpdatePlayerMoney();
		moneyTxt.hidden = true;

		///Price related -> on top to the BuyButton
		priceSpt = airplaneIcons.addSprite("statsbg.png", (int)priceRct.x, (int)priceRct.y);
		priceSpt.setSize(priceRct.width, priceRct.height);
		pricePos = priceSpt.position;
		priceSpt.hidden = true;
		
		priceText = uiText.addTextInstance(string.Empty, (int)priceTxtRct.x, (int)priceTxtRct.y, priceTxtRct.width*0.004f);
		priceText.zIndex = -10;
		priceText.alignMode = UITextAlignMode.Center;
		priceText.verticalAlignMode = UITextVerticalAlignMode.Top;
		priceText.parentUIObject = priceSpt;
		priceText.positionCenter();
		priceText.hidden = true;
		
		///Info related

		UIText infoText = new UIText(toolkitText, "Arimo","Arimo_0.png");
		infoText.wrapMode = UITextLineWrapMode.None;
		
		//"Fake" Info Sprite to pass the Anim of showing the text
		infoSpt = airplaneIcons.addSprite("statsbg.png", (int)infoRct.x, (int)infoRct.y);
		infoSpt.setSize(infoRct.width, infoRct.height);
		infoSpt.zIndex = 10;
		infoSpt.hidden = true;
		infoPos = infoSpt.position;
		
		//Real info
		infoTxt = infoText.addTextInstance(string.Empty, 0, 0, infoTextProp.width*0.0032f);
		infoTxt.alignMode = UITextAlignMode.Left;
		infoTxt.verticalAlignMode = UITextVerticalAlignMode.Top;
		infoTxt.hidden = true;
		infoTxt.zIndex = -10;
		infoTxt.parentUIObject = infoSpt;
		infoTxt.positionCenter();
	}

	///When selecting a plane, Instantiates its prefab and shows its description.
	///When clicked 2 times, goes to the currently Selected Plane
	public void SelectedPlane(int idx)
	{
		if(idx == selectedIndx && showStatus) //If it's already selected or not the same off currently selected, 
			return; //we shouldn't select it again
		
		///Check if the plane is available
		Airplane test = PlaneManager.Instance.GetAirplaneObjByID(idx).GetComponent<Airplane>();
		
		if(!test.isAvailable) //If it's not avaiable, theres nothing we can so.
		{
			return;
		}
		
		///We can now select the plane ///////////////////////////
		int oldSelection = selectedIndx; //Cache
		selectedIndx = idx; //We're moving on with the new selection
		selected = test; //Selected plane instance

		if(oldSelection == selectedIndx)
		{
			StopCoroutine("Hiding");
			ShowStatus();
		}
		else
		{
			HideStatus();
			StopCoroutine("ShowPlane");
			StartCoroutine("ShowPlane"); //show the plane spining in the hangar
		}
	}
	
	///Instantiate the plane and put it in the spot of the hangar
	public void InstantiatePlane(int idx)
	{
		selectedIndx = idx;
		Destroy(instantiated);
		
		Debug.Log("InstantiatePlane "+idx);
		
		instantiated = Instantiate(PlaneManager.Instance.GetAirplaneObjByID(selectedIndx), planeSpot.position, planeSpot.rotation) as GameObject;
		
		instantiated.transform.parent = planeSpot.transform;
		instantiated.transform.Translate(0, PlaneManager.Instance.GetAirplaneObjByID(selectedIndx).transform.position.y, 0,Space.Self);
		selected = instantiated.GetComponent<Airplane>(); 
		//Rise Wheels
		selected.ShowLangindGears();
	}

	///When SelectingPlane, Hide the plane if its showed out, destroys the currently instantiated plane, instantiate and moves the plane to the spot where the plane will spin.
	IEnumerator ShowPlane()
	{
		///Hide the Plane, if that's the case
		if(hangarObj.animation.IsPlaying("down"))
		{
			yield return new WaitForSeconds(hangarObj.animation["down"].length - hangarObj.animation["down"].time);
		} else if(hangarObj.animation.IsPlaying("up")) {
			yield return new WaitForSeconds(hangarObj.animation["up"].length - hangarObj.animation["up"].time);
			hangarObj.animation.Play("down");
			yield return new WaitForSeconds(hangarObj.animation["down"].length);
		} else {
			hangarObj.animation.Play("down");
			yield return new WaitForSeconds(hangarObj.animation["down"].length);
		}
		
		Destroy(instantiated);
		
		int indx = PlaneManager.Instance.CheckIDExists(selectedIndx);
		instantiated = Instantiate(PlaneManager.Instance.Airplanes[indx], planeSpot.position, planeSpot.rotation) as GameObject;
		instantiated.transform.parent = planeSpot.transform;
		instantiated.transform.Translate(0, PlaneManager.Instance.Airplanes[indx].transform.position.y, 0,Space.Self);
		
		instantiated.GetComponent<Airplane>().ShowLangindGears();
		
		hangarObj.animation.Play("up");
		if(!showStatus && state == StoreState.SELLING)
		{
			ShowStatus();
		}
		yield return new WaitForSeconds(hangarObj.animation["up"].length*0.6f);
	}
	
	///Show status of the currently selected plane
	public void ShowStatus()
	{
		showStatus = true;

		//Description
		descriptionTxt.text = selected.description;
		descriptionTxt.hidden = false;
		descriptionSpt.hidden = false;
		
		descriptionSpt.alphaFromTo(0.3f, 0, 1, Easing.Linear.easeIn);
		descriptionTxt.alphaFromTo(0.3f, 0, 1, Easing.Linear.easeIn);
		
		Vector3 newPos = new Vector3(descriptionPos.x, descriptionPos.y, descriptionPos.z);
		newPos.x -= animXMovement;
		
		descriptionSpt.positionFromTo(0.5f, newPos, descriptionPos, Easing.Sinusoidal.easeOut);
		
		//Info
		infoTxt.text = selected.ToString();
		infoTxt.hidden = false; //we just show the text at once
		infoSpt.hidden = false;

		infoSpt.alphaFromTo(0.3f, 0, 1, Easing.Linear.easeIn);		
		infoTxt.alphaFromTo(0.3f, 0, 1, Easing.Linear.easeIn);

		newPos = new Vector3(infoPos.x, infoPos.y, infoPos.z);
		newPos.x += animXMovement;
		infoSpt.positionFromTo(0.5f, newPos, infoPos, Easing.Sinusoidal.easeOut);

		
		//Buy|Select
		currentCenterBtn.hidden = true;
		currentCenterBtn = (Hangar.Instance.AlreadyHave(selectedIndx))? selectBtn : buyBtn;
		currentCenterBtn.hidden = false;
		
		currentCenterBtn.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);

		//Show Price message
		priceSpt.hidden = false;
		priceText.hidden = false;
		
		if(selected.id == 0) // It's a free plane
		{
			priceText.text = " - - - - - - ";
		} else
		{
			priceText.text = "Price: " + selected.price.ToString("C");
		}
		
		newPos = new Vector3(pricePos.x, pricePos.y, pricePos.z);
		newPos.x -= animXMovement;
		priceSpt.positionFromTo(0.5f, newPos, pricePos, Easing.Sinusoidal.easeOut);
		priceSpt.alphaFromTo(0.3f, 0, 1, Easing.Linear.easeIn);
		priceText.alphaFromTo(0.3f, 0, 1, Easing.Linear.easeIn);
	}
	
	void HideStatus()
	{
		showStatus = false;

		descriptionSpt.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		descriptionTxt.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		
		Vector3 newPos = new Vector3(descriptionPos.x, descriptionPos.y, descriptionPos.z);
		newPos.x -= animXMovement;
		descriptionSpt.positionTo(0.5f, newPos, Easing.Sinusoidal.easeIn);
		
		///Info
		infoSpt.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		infoTxt.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		
		currentCenterBtn.alphaTo(0.3f, 0, Easing.Linear.easeIn);
		
		newPos = new Vector3(infoPos.x, infoPos.y, infoPos.z);
		newPos.x += animXMovement;
		infoSpt.positionTo(0.5f, newPos, Easing.Sinusoidal.easeOut);
		
		///Price
		newPos = new Vector3(pricePos.x, pricePos.y, pricePos.z);
		newPos.x -= animXMovement;
		priceSpt.positionTo(0.5f, newPos, Easing.Sinusoidal.easeIn);
		priceSpt.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		priceText.alphaTo(0.5f, 0, Easing.Linear.easeIn);

		StartCoroutine("Hiding");
	}
	
	///Hides the tev button this way, because the font doesnt have an alpha fade out, and it stays
	///in the GUI for a while
	private IEnumerator Hiding()
	{
		yield return new WaitForSeconds(0.1f);
		currentCenterBtn.hidden = true;
	}
	
	/// <summary>
	/// The player brought the palne, so the Timer is reseted, and plane score is discounted from the player
	/// </summary>
	private void Buy(UIButton btn)
	{
		if(Player.Instance.Score >= selected.price) //If the player has enough money
		{
			Hangar.Instance.PlaneBrought(selectedIndx);//Adds the entry in Hangar and Select it for Player
			Player.Instance.Score -= (int)selected.price; //Takes the money
			AirplaneMenuSelection.Instance.AddCheckmark(selectedIndx); //Since the player now has the plane, show it
			UpdatePlayerMoney(); //version of money update without the sprite, its just bitmap
			Selected();
			AudioHolder.Instance.Cash();
			return;
		}
		
		NotEnoughMoney();
	}
	
	private void SelectBtnAct(UIButton btn)
	{
		AudioHolder.Instance.Confirm();
		Selected();
	}

	/// <summary>
	/// Updates the Player's money UI, without the sprite
	/// </summary>
	public void UpdatePlayerMoney()
	{
		moneyTxt.text = Player.Instance.Score.ToString("C");
	}
	
	/// <summary>
	/// Hides the player money info
	/// </summary>
	public void HidePlayerMoney()
	{
		moneySpt.hidden = true;
		moneyTxt.hidden = true;
	}

	/// <summary>
	/// A message to be shown when the player has no enough money
	/// </summary>
	public void NotEnoughMoney()
	{
		if(alertingNoMoney) //Already emitting the message
			return;
		
		audio.clip = snd_error;
		audio.Play();
		StartCoroutine("BlinkMoney");
	}
	
	/// <summary>
	/// The player's money blinks in red twice, to show that the player cant afford how much the plane it's
	/// </summary>
	private IEnumerator BlinkMoney()
	{
		alertingNoMoney = true;
		for(int i=0; i<5; i++)
		{
			moneyTxt.color = (i%2 == 0)? Color.red : Color.white;
			yield return new WaitForSeconds(0.15f);
		}
		
		moneyTxt.color = Color.white;
		alertingNoMoney = false;
	}
	///Scroll between plane options
	void NextPlane()
	{
		if(index+numButtns+1 < airplanes.Length)
			index += 1;

	}
	void PreviewsPlane()
	{
		if(index-1 >= 0)
			index-=1;

	}
	
	
	///Shows the UI info for displaying the Buttons
	void OnGUI() 
	{
		if(state != StoreState.SELLING)
			return;

		if(Event.current.type == EventType.Repaint) 
		{
			
			btnSize.x = btnSize.y = 0;

			GUI.DrawTexture(backRct, backTex); //back
			
			if(!showStatus) //no status are being displayed, no need for information about the selected plane
				return;
		}
	}
}
