/*
 * Runs a singleton weapon shop. Start builds its UIToolkit sprites, buttons and texts (the R key
 * rebuilds them) and leaves them hidden. ShowStore takes an ammo array and fades the shop in. The
 * selected index picks the 3D model, fills the description, name, price and count texts, and
 * raises that weapon's button. Held add or remove buttons run coroutines that repeat WpnAdd or
 * WpnRmv, trading Player score against each weapon's price. BuyAll loops purchases by
 * autoBuyAmmount. Close returns the array to Hangar.AddAmmo, fades out and, once the fade ends,
 * calls Hangar.BackFromWeaponStore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponsStore : MonoBehaviour 
{
	private enum StoreState
	{
		CLOSED,
		SELLING
	}

	/// <summary>
	/// Set by the first Awake; any later WeaponsStore destroys its own GameObject instead.
	/// </summary>
	private static WeaponsStore instance;
	/// <summary>
	/// SELLING turns on the back-button touch check in Update and the drawing in OnGUI; CLOSED
	/// turns both off.
	/// </summary>
	private StoreState state;
	/// <summary>
	/// Its pixelRect is placed over the info area in Start; it is active only while the store is
	/// shown.
	/// </summary>
	public Camera storeCam;						
	
	/// <summary>
	/// Proportional rect for the row of weapon buttons: its height is the side of each square
	/// button, and whatever width is left goes to the gaps.
	/// </summary>
	public Rect planeIcnProp;
	private Rect planeIcnRct;
	public int numButtns;						
	public float btnSpacing;					

	public Rect weaponAreaProp;					
	private Rect weaponAreaRct;

	public Rect weaponBGProp;
	public Texture weaponBGTex;
	private Rect weaponBGRct;

	public Rect wpnAddProp;
	private Rect wpnAddRct;
	public Rect wpnRmvProp;
	private Rect wpnRmvRct;

	public Rect infAmntProp;
	private Rect infAmntRct;
	public GUIStyle infAmntStl;

	public Rect btnAmntProp;
	private Rect btnAmntRct;
	private float btnAmntX;
	public GUIStyle btnAmntStl;

	public Texture backTex;	
	public Texture backPressTex;	
	public Rect backProp;	
	private Rect backRct;	
	
	public GUIStyle descriptStl;	
	public GUIStyle priceStl;	
	public GUIStyle centerMsgStl;
	public GUIContent centerMsg;
	public GameObject[] wpnMdls;

	public Rect descriptProp;
	public Rect descriptTextProp;
	private Rect descriptRct;
	public Rect infoProp;
	private Rect infoRct;
	public Rect priceProp;
	public Rect priceTxtProp;
	public Rect amntProp;
	
	public Rect wpnNameProp;
	public Rect buyAllProp;
	private Rect wpnNameRct;
	private Rect centerMsgRct;
	private Rect centerArrowRct;
	private Rect buyAllRct;

	private float spacing;			
	private Rect btnSize;			
	/// <summary>
	/// Number bought of weapon i in each BuyAll pass; index i must also exist in weapons.
	/// </summary>
	public int[] autoBuyAmmount;	//  auto buy all

	private int index;				
	/// <summary>
	/// Shared index into weapons, wpnMdls, wpnButtons and wpnTexts; the button at this index sits
	/// 20 units higher than the others.
	/// </summary>
	private int selectedIndx;		
	private bool hasBrougth;		
	/// <summary>
	/// Set by SelectedWeapon, which CreateButtons calls, so it is already true when the store first
	/// opens; OnGUI draws the centre message only while it is false.
	/// </summary>
	private bool showStats;			

	public AudioClip buyAllSnd;			
	public UIToolkit textToolkit;
	public UIToolkit hangarIcons;

	private UITextInstance infoTxt;						
	private UITextInstance amntTxt;						
	private UITextInstance wpnNameTxt;					
	private UITextInstance priceTxt;					

	private UISprite weaponBG;
	private UISprite descriptionBG;
	private UISprite priceBG;							
	
	private TouchButton backBtn;						
	private UIButton wpnAddBtn;							
	private UIButton wpnRmvBtn;							
	
	private UIButton missileBtn;						
	private UIButton multiMissileBtn;					
	private UIButton bombBtn;							
	private UIButton agmBtn;							
	private UIButton buyAllBtn;							

	private int currentBtnIdx;							
	private UIButton[] wpnButtons;						
	private UITextInstance[] wpnTexts;					
	/// <summary>
	/// First taken from WeaponManager in Start, then replaced by the array given to ShowStore;
	/// entry i matches button, label and model i.
	/// </summary>
	private CAmmoContainer[] weapons;						
	
	public static WeaponsStore Instance
	{
		get { return instance; }
	}

	public bool HasBrougth
	{
		get { return hasBrougth; }
	}
	
	// Use this for initialization
	void Awake () 
	{
		// The early return keeps the first store as the singleton.
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
	
		instance = this;
	}

	void Start()
	{
		state = StoreState.CLOSED;

		// Must be set before CreateButtons, whose final SelectedWeapon(0) reads weapons[0].
		weapons = WeaponManager.Instance.weapons;

		CreateButtons();

		// The viewport takes the info rect's size, at the weapon area's x and at weaponArea.y +
		// info.y from the top. The y is flipped because pixelRect counts from the bottom: a screen
		// 800 high, a height of 200 and a top offset of 100 give y = 500.
		Rect tempRct = new Rect();

		tempRct.width = infoRct.width;
		tempRct.height = infoRct.height;
		tempRct.x = weaponAreaRct.x;
		tempRct.y = weaponAreaRct.y+infoRct.y;
		tempRct.y = Screen.height - tempRct.height - tempRct.y;

		storeCam.pixelRect = tempRct;

		storeCam.gameObject.SetActive(false);

        // Matches the loop below, which leaves only wpnMdls[0] active.
        selectedIndx = 0;

        for (int i = 1; i < wpnMdls.Length; i++)
        {
            wpnMdls[i].SetActive(false);
        }
	}
	
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.R))
			CreateButtons();
		
		if (state == StoreState.SELLING)
		{
			// Only the first touch is passed to the back button.
			if(Input.touchCount > 0)
			{
				backBtn.CheckTouch(Input.GetTouch(0));		// back button
			}
		}
	}

	/// SIZE OF BUTTONS
	void SetButtonsSize()
	{
		planeIcnRct = RectUtility.PropToRect(planeIcnProp);
		// Width left for gaps after one square button per slot. For example, width 500, height 60
		// and 5 buttons leave 500 - 300 = 200, and 200 over 4 gaps gives a spacing of 50.
		float btnWdt = planeIcnRct.width - (planeIcnRct.height * wpnButtons.Length); //allocated screen space for plane icon
        spacing = btnWdt / ((float)wpnButtons.Length - 1.0f);                                    //determine based on the number of Cells
	}

	/// BTN SELECT
	void BtnSelect(UIButton btn)
	{
		// userData holds the button's index, set in CreateButtons.
		SelectedWeapon((int)btn.userData);
	}


	// CREATE BUTTONS
	void CreateButtons()
	{
        // Five fixed slots, filled as indexes 0 to 4 below; weapons and wpnMdls are indexed
        // alongside them.
        wpnButtons = new UIButton[5];
        wpnTexts = new UITextInstance[5];
		
		// Must run after the array is allocated, because spacing divides by its length.
		SetButtonsSize();
		
		//back btn
		backRct = RectUtility.PropToRect(backProp);
		// The back button is square, sized from the rect's height.
		backRct.width = backRct.height;
		backBtn = new TouchButton(backRct, backTex, backPressTex);
		backBtn.onExit = Back;
		
		infoRct = RectUtility.PropToRect(infoProp);
		descriptRct = RectUtility.PropToRect(descriptProp);
        descriptTextProp  = RectUtility.PropToRect(descriptTextProp);
		weaponAreaRct = RectUtility.PropToRect(weaponAreaProp);
	
		weaponBGRct = RectUtility.PropToRect(weaponBGProp);
        weaponBG = hangarIcons.addSprite("QUANTIDADE_E_FIGURA_DA_ARMA.png", (int)weaponBGRct.x, (int)weaponBGRct.y);
        weaponBG.setSize(weaponBGRct.width, weaponBGRct.height);
        weaponBG.centerize();

        descriptionBG = hangarIcons.addSprite("DESCRICAO_DA_ARMA.png", (int)descriptRct.x, (int)descriptRct.y);
        descriptionBG.setSize(descriptRct.width, descriptRct.height);
		priceProp = RectUtility.PropToRect(priceProp);
        priceBG = hangarIcons.addSprite("QUANTIDADE_E_FIGURA_DA_ARMA.png", (int)priceProp.x, (int)priceProp.y);
        priceBG.setSize(priceProp.width, priceProp.height);

		Rect tmpRct = new Rect();
		// The add and remove buttons share the weapon area's x and the add rect's size; only y
		// differs, offset from the top of the area.
		wpnAddRct = RectUtility.PropToRect(wpnAddProp, weaponAreaRct);
		tmpRct.width = wpnAddRct.width;
		tmpRct.height = wpnAddRct.height;
		tmpRct.x = weaponAreaRct.x;
		tmpRct.y = weaponAreaRct.y + wpnAddRct.y;
        wpnAddBtn = UIButton.create(hangarIcons, "ADD_ARMAS.png", "ADD_ARMAS_Pressed.png", (int)tmpRct.x, (int)tmpRct.y);
		wpnAddBtn.setSize(tmpRct.width, tmpRct.height);
		// Touch down starts a repeating coroutine and touch up stops it, so holding the button
		// keeps buying.
		wpnAddBtn.onTouchDown += StartAdd;
		wpnAddBtn.onTouchUp += StopAdd;

		wpnRmvRct = RectUtility.PropToRect(wpnRmvProp, weaponAreaRct);
		tmpRct.y = weaponAreaRct.y + wpnRmvRct.y;
        wpnRmvBtn = UIButton.create(hangarIcons, "REMOVE_ARMAS.png", "REMOVE_ARMAS_Pressed.png", (int)tmpRct.x, (int)tmpRct.y);
        wpnRmvBtn.setSize(tmpRct.width, tmpRct.height);
		wpnRmvBtn.onTouchDown += StartRemove;
		wpnRmvBtn.onTouchUp += StopRemove;

        // Created at 0,0, then placed by positionFromTopRight.
        buyAllRct = RectUtility.PropToRect_RightHSqr(buyAllProp);
        buyAllBtn = UIButton.create(hangarIcons, "buy_all_btn.png", "buy_all_btn_pressed.png", 0, 0);
        buyAllBtn.setSize(buyAllRct.width, buyAllRct.height);
        buyAllBtn.centerize();
        buyAllBtn.positionFromTopRight(0.33f,0.0f);
        buyAllBtn.onTouchUp += BuyAll;

		// Buttons run left to right, each step one button side plus spacing, truncated to int.
		// With x 100, side 60 and spacing 50 they land at 100, 210, 320, 430 and 540.
		int j = (int)planeIcnRct.x;
		
        wpnButtons[0] = UIButton.create(hangarIcons, "MISSILES.png", "MISSILES.png", j, (int)planeIcnRct.y);
		j += (int)(planeIcnRct.height + spacing);
        wpnButtons[1] = UIButton.create(hangarIcons, "MULTI_MISSILES.png", "MULTI_MISSILES.png", j, (int)planeIcnRct.y);
		j += (int)(planeIcnRct.height + spacing);
        wpnButtons[2] = UIButton.create(hangarIcons, "BOMB.png", "BOMB.png", j, (int)planeIcnRct.y);
		j += (int)(planeIcnRct.height + spacing);
        wpnButtons[3] = UIButton.create(hangarIcons, "AGM.png", "AGM.png", j, (int)planeIcnRct.y);
        j += (int)(planeIcnRct.height + spacing);
        wpnButtons[4] = UIButton.create(hangarIcons, "UnguidedRocketsSHOPicon.png", "UnguidedRocketsSHOPicon.png", j, (int)planeIcnRct.y);

        UIText wpn_texts = new UIText(textToolkit, "Arimo", "Arimo_0.png");
		
		wpn_texts.wrapMode = UITextLineWrapMode.MinimumLength;
        wpn_texts.lineWrapWidth = descriptTextProp.width;
		wpn_texts.alignMode = UITextAlignMode.Center;

        for (int i = 0; i < wpnButtons.Length; i++)
        {
            wpnButtons[i].userData = i;
            wpnButtons[i].setSize(planeIcnRct.height, planeIcnRct.height);
            wpnButtons[i].autoRefreshPositionOnScaling = true;
            wpnButtons[i].centerize();
            wpnButtons[i].onTouchUpInside += BtnSelect;
            // Count label parented to its button; ShowStore and purchases fill it as amount / max.
            wpnTexts[i] = wpn_texts.addTextInstance("00 / 00", 0, 0, planeIcnRct.height*0.006f);
            wpnTexts[i].parentUIObject = wpnButtons[i];
            wpnTexts[i].positionFromTopRight(0.1f, 0.1f);
            wpnButtons[i].touchDownSound = AudioHolder.Instance.click;
        }
        // Raises button 0 to mark the initial selection. SelectedWeapon(0) below returns before
        // moving any button, because selectedIndx is already 0.
        Vector3 pos = wpnButtons[0].localPosition;
        pos.y += 20;
        wpnButtons[0].localPosition = pos;

		infAmntRct = RectUtility.PropToRect(infAmntProp, weaponAreaRct);
		btnAmntRct = RectUtility.PropToRect(btnAmntProp, btnSize);
		// OnGUI resets btnAmntRct.x to this on every repaint.
		btnAmntX = btnAmntRct.x;														// Stores origin position on x axis

		priceProp = RectUtility.PropToRect(priceProp);
		wpnNameRct = RectUtility.PropToRect(wpnNameProp);
		centerMsgRct = RectUtility.PropToRect (new Rect( 0.0f, 10.0f, 100.0f, 60.0f));	// Default center message Area		
		centerArrowRct = new Rect(centerMsgRct);										// Copies center message Area
		// Moves the arrow area down by twice its own y, so its y becomes three times the message's
		// y: 50 becomes 150.
		centerArrowRct.y += centerArrowRct.y * 2.0f;

        // A second text set for the detail texts, without centre alignment.
        wpn_texts = new UIText(textToolkit, "Arimo", "Arimo_0.png");
        wpn_texts.wrapMode = UITextLineWrapMode.MinimumLength;
        wpn_texts.lineWrapWidth = descriptTextProp.width;
		// Font scale follows the rect height, like the labels below.
		infoTxt = wpn_texts.addTextInstance(string.Empty, (int)descriptTextProp.x, (int)descriptTextProp.y, descriptTextProp.height*0.0036f);
		infoTxt.zIndex = -10;
        infoTxt.parentUIObject = descriptionBG;
        infoTxt.positionCenter();

		amntProp = RectUtility.PropToRect(amntProp);
		amntTxt = wpn_texts.addTextInstance("00/00", (int)amntProp.x, (int)amntProp.y, amntProp.height*0.0035f);
		amntTxt.zIndex = -10;

		wpnNameProp = RectUtility.PropToRect(wpnNameProp);
		wpnNameTxt = wpn_texts.addTextInstance(string.Empty, (int)wpnNameProp.x, (int)wpnNameProp.y, wpnNameProp.height*0.0035f);

		priceTxtProp = RectUtility.PropToRect(priceTxtProp);
		priceTxt = wpn_texts.addTextInstance(string.Empty, (int)priceTxtProp.x, (int)priceTxtProp.y, priceTxtProp.height*0.0035f);
        priceTxt.parentUIObject = priceBG;
        priceTxt.positionFromCenter(0.15f, 0.0f);
		priceTxt.zIndex = -10;

		// Fill the detail texts for weapon 0, then hide everything so the store starts closed.
		SelectedWeapon(0);
		DisableAll();
	}
	
	public void ShowStore(CAmmoContainer[] ammo)
	{
		// Purchases edit this same array, which Close passes to Hangar.AddAmmo.
		weapons = ammo;
		state = StoreState.SELLING;

		storeCam.gameObject.SetActive(true);

		// Each element is unhidden and then faded from alpha 0 to 1 over this delay.
		float delay = 0.3f;
        
		weaponBG.hidden = false;
        weaponBG.alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);

		descriptionBG.hidden = false;
        descriptionBG.alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);
   
		priceBG.hidden = false;
        priceBG.alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);
		
		wpnAddBtn.hidden = false;
		wpnAddBtn.alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);
		
		wpnRmvBtn.hidden = false;
		wpnRmvBtn.alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);

		infoTxt.hidden = false;
		infoTxt.alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);

		amntTxt.hidden = false;
		amntTxt.alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);

		wpnNameTxt.hidden = false;
		wpnNameTxt.alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);

		priceTxt.hidden = false;
		priceTxt.alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);

        buyAllBtn.hidden = false;
        buyAllBtn.alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);

            
        // In hangar slot 0, ammo is topped up to at least half before the counts are shown.
        if (Hangar.Instance.SlotIndex == 0)
        {
            SetHalfAmmo();
        }

		for (int i = 0; i < wpnButtons.Length; i++) 
		{	
			wpnButtons[i].hidden = false;
			wpnButtons[i].alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);

			wpnTexts[i].hidden = false;
			wpnTexts[i].alphaFromTo(delay, 0, 1, Easing.Linear.easeIn);
			// Reads weapons[i] for each of the five buttons.
			wpnTexts[i].text = weapons[i].amount.ToString("00") + " / " + weapons[i].maxAmount.ToString("00");
		}		

		amntTxt.text = weapons[selectedIndx].amount.ToString("00") + " / " + weapons[selectedIndx].maxAmount.ToString("00");
	}
    /// <summary>
    /// Sets all ammo to half of maximum
    /// </summary>
    void SetHalfAmmo()
    {
        CAmmoContainer weapon;
        int halfAmmo = 0;
        for (int i = 0; i < weapons.Length; i++)
        {
            weapon = weapons[i];
            // Half rounds down: a max of 7 gives 3, so any amount up to 3 becomes 3. With a max of
            // 1 the half is 0, so the weapon gets 1.
            halfAmmo = (int)((float)weapon.maxAmount * 0.5f); // half of maximum ammo
            if (weapon.amount <= halfAmmo)
            {
                weapon.amount = (halfAmmo == 0 ? 1 : halfAmmo); // ammo is replenished based on the hangar stats
            }
        }
    }
	
	public void Back()
	{
		Close();
		// The cancel sound plays after the close has started.
		AudioHolder.Instance.Cancel();
	}
	
	public void Close()
	{
		state = StoreState.CLOSED;
		// Hands back the edited array before the fade; Hide(true) later returns to the hangar.
		Hangar.Instance.AddAmmo(weapons);
		Hide(true);
	}
	
	public void Hide(bool toHangar)
	{
		float delay = 0.3f;
		
        weaponBG.alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
        descriptionBG.alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
        priceBG.alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
		wpnAddBtn.alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
		wpnRmvBtn.alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
		infoTxt.alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
		amntTxt.alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
		wpnNameTxt.alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
		priceTxt.alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
        buyAllBtn.alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
		priceTxt.alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);

		for (int i = 0; i < wpnButtons.Length; i++) 
		{
			wpnButtons[i].alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
			wpnTexts[i].alphaFromTo(delay, 1, 0, Easing.Linear.easeIn);
		}
		
		// The camera turns off at once, not after the fade.
		storeCam.gameObject.SetActive(false);
		
		// Started by name as a coroutine so the hiding waits for the fades.
		StartCoroutine("Hiding", toHangar);
	}
	
	IEnumerator Hiding(bool toHangar)
	{			
		// Same 0.3 seconds as the fades, so elements are hidden only after they have faded out.
		yield return new WaitForSeconds(0.30f);
		
		if (toHangar) 
		{
			Hangar.Instance.BackFromWeaponStore();
		}
		
		DisableAll();	
	}
	
	void SelectedWeapon(int idx)
	{
        // The old model is turned off before the new one is turned on, so passing the current
        // index leaves that model on.
        wpnMdls[selectedIndx].SetActive(false);
        wpnMdls[idx].SetActive(true);
		
        showStats = true;
		
		// The texts refresh even when idx is unchanged; "C" formats the price in the current
		// culture's currency.
		infoTxt.text = string.Empty + weapons[idx].discription;
		wpnNameTxt.text = weapons[idx].aName;
		amntTxt.text = weapons[idx].amount.ToString("00") + " / " + weapons[idx].maxAmount.ToString("00");
		priceTxt.text = "Price: " + weapons[idx].price.ToString("C");
		
		// Stops the same button from being lowered and raised again.
		if (idx == selectedIndx) 
		{
			return;	
		}
		
		// The old button slides down 20 and the new one up 20 over 0.2 seconds; selectedIndx
		// changes between the two moves.
		Vector3 pos = wpnButtons[selectedIndx].localPosition;
		pos.y -= 20;
        wpnButtons[selectedIndx].positionTo(0.2f, pos, Easing.Linear.easeIn);

		selectedIndx = idx;
		pos = wpnButtons[selectedIndx].localPosition;
		pos.y += 20;
        wpnButtons[selectedIndx].positionTo(0.2f, pos, Easing.Linear.easeIn);
	}
	
	IEnumerator Selecting()
	{
		// After half a second, sets the selected button's z to -8.
		yield return new WaitForSeconds(0.5f);
	
		for (int i = 0; i < wpnButtons.Length; i++) 
		{
			Vector3 pos = wpnButtons[selectedIndx].localPosition;
			pos.z = -8;
			wpnButtons[selectedIndx].localPosition = pos;
		}
	}
	
	/// <summary>
	/// Hides the UIToolkit elements and the camera with no fade; CreateButtons and Hiding call it.
	/// </summary>
	void DisableAll()
	{
        weaponBG.hidden = true;
        priceBG.hidden = true;
		wpnAddBtn.hidden = true;
		wpnRmvBtn.hidden = true;
        descriptionBG.hidden = true;
		infoTxt.hidden = true;
		wpnNameTxt.hidden = true;
		amntTxt.hidden = true;
		priceTxt.hidden = true;
		buyAllBtn.hidden = true;
		storeCam.gameObject.SetActive(false);
		
		for (int i = 0; i < wpnButtons.Length; i++) 
		{
			wpnButtons[i].hidden = true;
			wpnTexts[i].hidden = true;
		}

	}
	
	void Buy()
	{
	}
	
	void BuyAll(UIButton btn)
	{
		Player player = Player.Instance;
				
		// A score of 50 or less counts as no money, even when some weapon costs less.
		if (player.Score <= 50)
		{
			AirplaneStore.Instance.NotEnoughMoney();
			return;
		}		
		// Already full: returns with no money update and no sound.
		if(IsFullyLoaded()) return;		
		
		bool isbuy = true; 
		int limit = 0;
		// Each pass buys up to autoBuyAmmount[i] of weapon i while it is below max and affordable.
		// With {2,1}, a pass buys two of weapon 0, then one of weapon 1. Passes repeat until all
		// weapons are full, the score drops to 50 or less, or 51 passes have run.
		while (!IsFullyLoaded() && player.Score > 50 && isbuy )
        {
			for(int i=0; i<autoBuyAmmount.Length; i++)
			{
				for(int j=0; j<autoBuyAmmount[i]; j++)
				{	
					if(weapons[i].amount < weapons[i].maxAmount && weapons[i].price <= player.Score)
					{
                        weapons[i].amount++;
                        player.Score -= weapons[i].price;
					}
				}	
			}
			limit++;
			if(limit>50)
				isbuy = false;
			
		}

		// Refreshes the money display and every button label after the batch.
		AirplaneStore.Instance.UpdatePlayerMoney();
		for(int i=0; i<weapons.Length; i++)
			wpnTexts[i].text = weapons[i].amount.ToString("00") + " / " + weapons[i].maxAmount.ToString("00");

		amntTxt.text = weapons[selectedIndx].amount.ToString("00") + " / " + weapons[selectedIndx].maxAmount.ToString("00");
		// BUY ALL SOUND
        audio.clip = buyAllSnd;
        audio.Play();
		return;
	}

	/// <summary>
	/// Returns false at the first weapon below max; an empty array counts as full.
	/// </summary>
	bool IsFullyLoaded()
	{
		for(int i=0; i<weapons.Length; i++)
		{
			if(weapons[i].amount < weapons[i].maxAmount)
			{
				return false;
			}
		}
		
		return true;
	}
	
	void WpnAdd()
	{		
		// Both a full weapon and a price above the score show the not-enough-money notice.
		if(weapons[selectedIndx].amount >= weapons[selectedIndx].maxAmount || weapons[selectedIndx].price > Player.Instance.Score)
		{
			AirplaneStore.Instance.NotEnoughMoney();
			return;
		}
        weapons[selectedIndx].amount++;
		
        Player.Instance.Score -= weapons[selectedIndx].price;
		AirplaneStore.Instance.UpdatePlayerMoney();
		amntTxt.text = weapons[selectedIndx].amount.ToString("00") + " / " + weapons[selectedIndx].maxAmount.ToString("00");
		// The button label copies the detail text so the two match.
		wpnTexts[selectedIndx].text = amntTxt.text;
			
		AudioHolder.Instance.Click();
	}
	
	void WpnRmv()
	{
		if(weapons[selectedIndx].amount > 0)
		{
            weapons[selectedIndx].amount--;
            // Removing a weapon refunds its full price.
            Player.Instance.Score += weapons[selectedIndx].price;
			AirplaneStore.Instance.UpdatePlayerMoney();
			amntTxt.text = weapons[selectedIndx].amount.ToString("00") + " / " + weapons[selectedIndx].maxAmount.ToString("00");
			wpnTexts[selectedIndx].text = amntTxt.text;
			AudioHolder.Instance.Click();
		}else{
			// At zero, the same notice as for lack of money is shown.
			AirplaneStore.Instance.NotEnoughMoney();
		}
	}

	void StartAdd(UIButton btn)
	{
		// Started by name so StopCoroutine with the same name can end it on touch up.
		StartCoroutine("AddingAmmo");
	}
	
	void StopAdd(UIButton btn)
	{
		StopCoroutine("AddingAmmo");	
	}

	void StartRemove(UIButton btn)
	{
		StartCoroutine("RemovingAmmo");
	}
	
	void StopRemove(UIButton btn)
	{
		StopCoroutine("RemovingAmmo");
	}
	
	IEnumerator AddingAmmo()
	{
		WpnAdd();
		// One add at once, then, after a 0.3-second hold, one every 0.08 seconds (12.5 a second)
		// until StopAdd.
		yield return new WaitForSeconds(0.3f);
		while(true)
		{
			WpnAdd();
			yield return new WaitForSeconds(0.08f);
		}
	}
	
	IEnumerator RemovingAmmo()
	{
		WpnRmv();
		// Same timing as AddingAmmo, ended by StopRemove.
		yield return new WaitForSeconds(0.3f);
		while(true)
		{
			WpnRmv();
			yield return new WaitForSeconds(0.08f);
		}
	}

	void OnGUI()
	{
		if (state != StoreState.SELLING) 
		{
			return;
		}
		
		// Drawing happens only in Repaint events.
		if (Event.current.type == EventType.Repaint) 
		{
			// Resets the x offsets on every repaint.
			btnSize.x = btnSize.y = 0f;
			btnAmntRct.x = btnAmntX;

			GUI.DrawTexture(backRct, backTex);

			// While no weapon is selected, the centre text and its arrow image are drawn;
			// otherwise nothing more is drawn.
			if (!showStats) 
			{
				GUI.Label(centerMsgRct, centerMsg.text, centerMsgStl);
				GUI.Label(centerArrowRct, centerMsg.image, centerMsgStl);
				return;
			}
		}
	}
}
