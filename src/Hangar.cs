/*
 * Runs the hangar scene as a small state machine (briefing, front view, store, ammo, confirm,
 * takeoff) that decides which touch buttons Update polls and which textures OnGUI draws. Start
 * builds one HangarSlot per airplane in PlaneManager and loads each from saved prefs. It makes
 * sure slot 0 holds the first plane, then either empties the slot of a plane lost on the last
 * mission or asks AirplaneStore to show the player's saved slot. BriefingScreen, AirplaneStore and
 * WeaponsStore call back into public methods such as FinishedBriefing, SelectedSlot and
 * BackFromWeaponStore to move between states. Taking off writes the chosen plane and slot to
 * Player, saves, and loads the loading screen.
 */
using UnityEngine;
using System.Collections;

public class Hangar : MonoBehaviour {
    private static Hangar instance;

    /// <summary>
    /// In STORE neither Update nor OnGUI handles anything, so input there comes from the store
    /// screens.
    /// </summary>
    private enum states {BRIEFING, FRONTVIEW, STORE, AMMO, TAKEOFF, CONFIRM}
    private states state;
    public HangarSlot[] slots;
    public MouseOrbitImproved orbitControll;
    public CamLookAt camLook;
    public FollowTargetLerp followTgt;
    public Transform upperCamPos;
    public Transform lookCamPos;
    public GameObject elevator;
    public GameObject planeSpot;
    public FadeInOut fade;



    public TouchButton upBtn;
    private TouchButton takeOffBtn;
    private TouchButton backBtn;
    private TouchButton storeBtn;
    private TouchButton armsBtn;

    public Rect takeOffBtnPos;
    private Rect takeOffBtnRct;
    public Texture takeOffTex;
    public Texture takeOffOn;

    public Rect backBtnPos;
    private Rect backBtnRct;
    public Texture backTex;
    public Texture backTexOn;

    public Rect storeBtnPos;
    private Rect storeBtnRct;
    public Texture storeTex;
    public Texture storeTexOn;

    public Rect armsBtnPos;
    private Rect armsBtnRct;
    public Texture armsTex;
    public Texture armsTexOn;

    public Rect confirmProp;
    private Rect confirmRct;

    private Rect confTakeRct;
    private Rect confStrRct;

    private Rect confMsgRct;
    public GUIStyle confMsgStl;
    public Texture bgConfirm;

    public Material hangarMat;

    public AudioClip snd_error;

    public float fontProp;

    /// <summary>
    /// Index into slots of the current slot; many methods index slots with it without a range
    /// check, so it must stay between 0 and slots.Length - 1.
    /// </summary>
    private int slotIndex;
    public int SlotIndex
    {
        get { return slotIndex; }
    }
    

    public static Hangar Instance
    {
        get { return Hangar.instance; }
    }

    void Awake()
    {
        if (Hangar.instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Hangar.instance = this;
    }

	// Use this for initialization
	void Start () {
        state = states.BRIEFING;

        AirplaneInfo[] infos = PlaneManager.Instance.airplanesInfos;
        
        //creates slots locally for each playerAirplaneSlot
        slots = new HangarSlot[infos.Length];
        // Each slot gets its id before its own Start runs, because Start reads the saved prefs
        // keyed by that id; Load may then overwrite AirplaneId from those prefs.
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = new HangarSlot();
            slots[i].AirplaneId = i;
            
            slots[i].id = i;
            slots[i].Start();
        }
        SetupButtons();
        ShowBriefing();

        //first slot is intended for the first plane
        if (!slots[0].IsOccupied)
        {
            // PlaneBrought also saves, so slot 0 is stored as holding plane 0 from the first visit
            // on.
            slots[0].PlaneBrought(0);
        }

        //show the plane that must go
        Player playa = Player.Instance;
        int planePlayaId = playa.PlaneIndex;
        int hangarSelected = playa.SlotIndex;
        Debug.Log(hangarSelected); 
        // A lost plane only frees its slot when it is not plane 0, so the first plane is never
        // removed this way.
        if (playa.LostAirplane && planePlayaId != 0)
        {
            slots[hangarSelected].LostPlane(planePlayaId);
        }
        else
        {
            AirplaneStore.Instance.InstantiatePlane(hangarSelected);
        }

        // Font size follows screen width, e.g. fontProp 0.03 on a 1920-wide screen gives 57 after
        // the int cast drops the .6.
        confMsgStl.fontSize = (int)(fontProp * Screen.width);
	}
	
	// Update is called once per frame
	void Update () {
        // Only the first touch is checked. In TAKEOFF any touch skips the animation: the coroutine
        // is stopped, the screen fades and the mission loads at once.
        if (Input.touchCount > 0)
        {
            switch (state)
            {
                case states.BRIEFING:
                        backBtn.CheckTouch(Input.GetTouch(0));
                break;

                case states.FRONTVIEW:
                        takeOffBtn.CheckTouch(Input.GetTouch(0));
                        storeBtn.CheckTouch(Input.GetTouch(0));
                        backBtn.CheckTouch(Input.GetTouch(0));
                        if (slots[slotIndex].IsOccupied)
                        {
                            armsBtn.CheckTouch(Input.GetTouch(0));
                        }
                break;

                case states.AMMO:
                        takeOffBtn.CheckTouch(Input.GetTouch(0));
                break;
                case states.TAKEOFF:
                         StopCoroutine("TakeOffAnim");
                         fade.fadeOut();
                         LeaveToMission();
                break;    
            }
        }
	}

    private void FirstShow(int sltId)
    {
        slotIndex = sltId;
        AirplaneStore.Instance.SelectedPlane(slotIndex);
    }

    /// <summary>
    /// The current slot is told it is being left before the index moves.
    /// </summary>
    private void ShowSlot(int sltId)
    {
        slots[slotIndex].OnLeft();
        slotIndex = sltId;
    }

    public void SetSlot(int sltId)
    {
        slotIndex = sltId;
    }

    /// <summary>
    /// Wraps around: with 5 slots, index 4 goes to 0; PreviewSlot likewise wraps 0 to 4.
    /// </summary>
    private void NextSlot()
    {
        if (slotIndex + 1 < slots.Length)
        {
            ShowSlot(slotIndex + 1);
        }
        else
        {
            ShowSlot(0);
        }
        
    }

    private void PreviewSlot()
    {
        if (slotIndex - 1 >= 0)
        {
            ShowSlot(slotIndex - 1);
        }
        else
        {
            ShowSlot(slots.Length - 1);
        }
    }

    /// <summary>
    /// FRONTVIEW and STORE both go back to the briefing, while BRIEFING saves and leaves to the
    /// mission map. The cancel sound plays in every state, including those with no branch.
    /// </summary>
    private void Back()
    {
        switch (state)
        {
            case states.BRIEFING:
                LeaveToMap();
                break;
            case states.FRONTVIEW:
                ShowBriefing();
                break;
            case states.STORE:
                ShowBriefing();
                break;
        }
        AudioHolder.Instance.Cancel();
    }

    public void SelectedSlot(int id)
    {
        state = states.FRONTVIEW;
        FirstShow(id);
    }

    public void ShowStore()
    {
        slots[slotIndex].OnLeft();
        state = states.STORE;
        AirplaneStore.Instance.ShowStore();
        AudioHolder.Instance.Click();
    }
    

    private void ShowWeaponStore()
    {
        state = states.AMMO;
        WeaponsStore.Instance.ShowStore(slots[slotIndex].Weapons);
    }


    /// <summary>
    /// The slot's plane is set to slotIndex itself, relying on slot i standing for plane i as built
    /// in Start.
    /// </summary>
    public void SelectAirplane()
    {
        slots[slotIndex].SetID(slotIndex);
        ShowWeaponStore();
    }

    /// <summary>
    /// Leaving the weapon store returns to the plane store and its status panel rather than the
    /// front view.
    /// </summary>
    public void BackFromWeaponStore()
    {
        ShowStore();
        AirplaneStore.Instance.ShowStatus();
    }

    public void BackFromPlaneStore()
    {
        Back();
    }

    public void FinishedBriefing()
    {
        orbitControll.ResetTransform();
        orbitControll.gameObject.SetActive(true);
        ShowStore();
    }


    public void ShowBriefing()
    {
        state = states.BRIEFING;
        orbitControll.gameObject.SetActive(false);
        BriefingScreen.Instance.ShowSlides();
    }

    public void ShowHangar()
    {
        state = states.FRONTVIEW;
    }

    

    /// <summary>
    /// Copies the amounts into the current slot and saves them to prefs straight away.
    /// </summary>
    public void AddAmmo(CAmmoContainer[] ammo)
    {
        slots[slotIndex].AddAmmo(ammo);
        slots[slotIndex].SaveAmmo();
    }

    /// <summary>
    /// Slot and plane share the same index here.
    /// </summary>
    public void PlaneBrought(int planeIndx)
    {
        slotIndex = planeIndx;
        slots[slotIndex].PlaneBrought(planeIndx);
    }

    /// <summary>
    /// Only occupied slots count, so a slot whose plane was lost no longer matches even though its
    /// airplaneIndex is unchanged.
    /// </summary>
    public bool AlreadyHave(int planeIndx)
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i].AirplaneIndex == planeIndx && slots[i].IsOccupied) return true;
        }
        return false;
    }

    /// <summary>
    /// An empty slot only plays the click. With zero total ammo the state becomes CONFIRM, whose
    /// OnGUI dialog offers to take off anyway or open the weapon store; otherwise take-off starts
    /// directly.
    /// </summary>
    private void TakeOff()
    {
        if (slots[slotIndex].IsOccupied)
        {
            if (state == states.AMMO || state == states.CONFIRM)
            {
                WeaponsStore.Instance.Hide(false);
            }

            if (slots[slotIndex].TotalAmmo() == 0)
            {
                state = states.CONFIRM;
            }
            else
            {
                ConfirmTakeOff();
            }
            
        }
        AudioHolder.Instance.Click();
    }

    /// <summary>
    /// The state is set to TAKEOFF before the coroutine starts, so Update's touch branch can cut
    /// the animation short.
    /// </summary>
    private void ConfirmTakeOff()
    {
        AirplaneStore.Instance.HidePlayerMoney();
        WeaponsStore.Instance.Hide(false);
        state = states.TAKEOFF;
        slots[slotIndex].TakeOff();
        StartCoroutine("TakeOffAnim");
    }
    
    /// <summary>
    /// Waits frame by frame until the elevator animation stops, plays the takeoff clip, swaps the
    /// orbit camera for the look-at camera, fades at half the clip length and leaves after the full
    /// length.
    /// </summary>
    IEnumerator TakeOffAnim()
    {
        //let the elevator reach the top before playing the animation
        
        while (elevator.animation.isPlaying) yield return 0;

        planeSpot.animation.Play("takeoff");
        orbitControll.enabled = false;
        camLook.enabled = true;
        
        yield return new WaitForSeconds(planeSpot.animation["takeoff"].length*0.5f);
        //take off anim
        
        fade.fadeOut();
        
        yield return new WaitForSeconds(planeSpot.animation["takeoff"].length*0.5f);
        LeaveToMission();
    }

    /// <summary>
    /// Player records the plane and slot, so the next hangar Start can show that slot or empty it
    /// if the plane was lost.
    /// </summary>
    private void LeaveToMission()
    {
        Player.Instance.PlaneIndex = slots[slotIndex].AirplaneId;
        Player.Instance.SlotIndex = slotIndex;
        Player.Instance.Save();

        Application.LoadLevel("LoadingScreen");
    }
    private void LeaveToMap()
    {
        Player.Instance.Save();

        Application.LoadLevel("MissionScreen");
    }

    void SetupButtons()
    {
        // Each button is made square from its height, and the take-off button is pushed flush to
        // the right screen edge.
        takeOffBtnRct = RectUtility.PropToRect(takeOffBtnPos);

        takeOffBtnRct.width = takeOffBtnRct.height;
        takeOffBtnRct.x = Screen.width - takeOffBtnRct.width;

        backBtnRct = RectUtility.PropToRect(backBtnPos);
        backBtnRct.width = backBtnRct.height;

        storeBtnRct = RectUtility.PropToRect(storeBtnPos);
        storeBtnRct.width = storeBtnRct.height;

        armsBtnRct = RectUtility.PropToRect(armsBtnPos);
        armsBtnRct.width = armsBtnRct.height;

        backBtn = new TouchButton(backBtnRct, backTex, backTexOn);
        takeOffBtn = new TouchButton(takeOffBtnRct, takeOffTex, takeOffOn);
        storeBtn = new TouchButton(storeBtnRct, storeTex, null);
        armsBtn = new TouchButton(armsBtnRct, armsTex, null);

        // Each button's action is bound to its onExit event.
        backBtn.onExit = new TouchButton.TouchEvent(Back);
        takeOffBtn.onExit = new TouchButton.TouchEvent(TakeOff);
        storeBtn.onExit = new TouchButton.TouchEvent(ShowStore);
        armsBtn.onExit = new TouchButton.TouchEvent(ShowWeaponStore);
        
        confirmRct = RectUtility.PropToRect(confirmProp);
        
        // The dialog buttons reuse the take-off and store button sizes. Take-off sits 20% in from
        // the dialog's left edge; the other button's right edge sits 20% in from the dialog's
        // right, e.g. dialog x 100, width 500, button width 80 gives x = 100 + 500 - 100 - 80 =
        // 420. Both start at the dialog's vertical middle.
        confTakeRct = new Rect(takeOffBtnRct);
        confTakeRct.x = confirmRct.x + 0.2f * confirmRct.width;
        confTakeRct.y = confirmRct.y + confirmRct.height * 0.5f;

        confStrRct = new Rect(storeBtnRct);
        confStrRct.x = confirmRct.x + confirmRct.width - 0.2f * confirmRct.width - confStrRct.width;
        confStrRct.y = confirmRct.y + confirmRct.height*0.5f;



        // The message rect is placed relative to confirmRct and drawn inside BeginGroup, so its
        // coordinates are local to the dialog.
        confMsgRct = RectUtility.PropToRect(new Rect(20, 10, 60, 40),confirmRct);
        

    }

    /// <summary>
    /// Draws the current state's buttons; their touches are handled in Update, except in CONFIRM,
    /// where GUI.Button does both drawing and clicking.
    /// </summary>
    void OnGUI()
    {
        switch (state)
        {
            case states.FRONTVIEW:
                GUI.DrawTexture(backBtnRct, backTex);
                if (slots[slotIndex].IsOccupied)
                {
                    GUI.DrawTexture(storeBtnRct, storeTex);
                    GUI.DrawTexture(takeOffBtnRct, takeOffTex);
                    GUI.DrawTexture(armsBtnRct, armsTex);
                }
                break;
            case states.BRIEFING:
                GUI.DrawTexture(backBtnRct, backTex);
            break;
            case states.CONFIRM:
                GUI.DrawTexture(confirmRct, bgConfirm);
                if (GUI.Button(confTakeRct, takeOffTex, GUIStyle.none))
                {
                    ConfirmTakeOff();
                }
                // The second dialog button shows the arms texture and opens the weapon store.
                if (GUI.Button(confStrRct, armsTex, GUIStyle.none))
                {
                    ShowWeaponStore();
                }

                GUI.BeginGroup(confirmRct);
                GUI.Label(confMsgRct,"You are out of ammo.",confMsgStl);
                GUI.EndGroup();
                
                break;
            case states.AMMO:
                GUI.DrawTexture(takeOffBtnRct, takeOffTex);
            break;

        }
    }

}
