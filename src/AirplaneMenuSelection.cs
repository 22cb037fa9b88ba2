/*
 * Builds a horizontally scrolling row of airplane buttons from PlaneManager's airplane list,
 * coloured by generation, named when unlocked, padlocked when locked and checkmarked when the
 * Hangar already holds that plane. Touching an unlocked button goes through BtnAction to Selected,
 * which shrinks the previous pick, grows the new one in a coroutine and tells AirplaneStore which
 * index is chosen. Show and Hide slide the whole row vertically by animYAmnt relative to the
 * position recorded in Start, so Start must have run before either is called. While a selection is
 * growing, Update keeps refreshing the container's layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AirplaneMenuSelection : MonoBehaviour {

    /// <summary>
    /// Singleton reference set in Awake; a second copy destroys its own GameObject, so Instance
    /// keeps pointing at the first one.
    /// </summary>
    protected static AirplaneMenuSelection instance;

    public UIToolkit airplaneIcons;
    public UIToolkit textToolkit;
    public UIToolkit hangarIcons;

    public Rect horizontalLayoutPos;
    public float buttonHeightProp;
    public float animationTime;

    public Color firstGenCol;
    public Color secondGenCol;
    public Color thirdGenCol;

    public int animYAmnt;
    public int animXAmnt;
    public int bracketAnimAmnt;

    /// <summary>
    /// Index into buttons of the highlighted plane; -1 means nothing has been chosen yet.
    /// </summary>
    private int selectedIndex;

    private List<UIButton> buttons;
    private List<UITextInstance> namesList;
    private UIScrollableHorizontalLayout horizontalLayout;
    private Vector3 startPos;
    private Vector3 leftBracketStartPos;
    private Vector3 rightBracketStartPos;
    /// <summary>
    /// True from a new selection until BtnAnim finishes, so Update refreshes the layout every frame
    /// while the button grows.
    /// </summary>
    private bool updateLayout;
    /// <summary>
    /// Side length in pixels of every square button: buttonHeightProp times screen height, e.g. 0.2
    /// on a 1080-pixel-tall screen gives 216.
    /// </summary>
    private float btnDimension;

    public static AirplaneMenuSelection Instance
    {
        get { return AirplaneMenuSelection.instance; }
    }

    void Awake()
    {
        if (AirplaneMenuSelection.instance != null)
        {
            Destroy(gameObject);
            return;
        }
        AirplaneMenuSelection.instance = this;
    }

	// Use this for initialization
	void Start () {
        selectedIndex = -1;
        buttons = new List<UIButton>();
        namesList = new List<UITextInstance>();
        
        AirplaneInfo[] infos = PlaneManager.Instance.airplanesInfos;
        PlaneManager planeMan = PlaneManager.Instance;



        btnDimension = buttonHeightProp * Screen.height;

        

        Rect organizedRct = RectUtility.PropToRect(horizontalLayoutPos);
        horizontalLayout = new UIScrollableHorizontalLayout(10);
        horizontalLayout.beginUpdates();

        horizontalLayout.edgeInsets = new UIEdgeInsets((int)(organizedRct.height * 0.5f));
        horizontalLayout.setSize(organizedRct.width, organizedRct.height);
        horizontalLayout.position = new Vector3(organizedRct.x, -organizedRct.y, 0);
        horizontalLayout.alignMode = UIAbstractContainer.UIContainerAlignMode.Center;
        horizontalLayout.verticalAlignMode = UIAbstractContainer.UIContainerVerticalAlignMode.Middle;
        horizontalLayout.allowTouchBeganWhenMovedOver = false;


        UIText text = new UIText(textToolkit, "Arimo", "Arimo_0.png");
        text.wrapMode = UITextLineWrapMode.MinimumLength;
        // Names wrap at 90% of the button width so the label stays inside the button.
        text.lineWrapWidth = btnDimension - btnDimension * 0.1f;
        text.alignMode = UITextAlignMode.Center;

        UITextInstance txt;
        UISprite tmp;

        // A button-sized sprite is added as the layout's first child, before any plane button; the
        // buttons and namesList lists still use the same index as infos.
        UISprite tmpSprt = airplaneIcons.addSprite("alphabg.png", 0, 0);
        tmpSprt.setSize(btnDimension, btnDimension);
        tmpSprt.zIndex = 15;
        horizontalLayout.addChild(tmpSprt);
        
        for (int i = 0; i < infos.Length; i++)
        {
            AirplaneInfo tmpInfo = infos[i];
            if (string.IsNullOrEmpty(tmpInfo.storeTextureName))
            {
                Debug.Log(tmpInfo.pName);
            }
            UIButton btn = UIButton.create(airplaneIcons, tmpInfo.storeTextureName, tmpInfo.storeTextureName, 0, 0);
            btn.beginUpdates();
            btn.centerize();
            btn.setSize(btnDimension, btnDimension);
            // userData carries the infos index back through BtnAction to Selected.
            btn.userData = i;

            // Only unlocked planes get a visible name and a touch handler; locked ones show a
            // padlock sprite instead and can't be selected by touch.
            bool unlocked = planeMan.CheckRequisites(i);

            // A text instance is made for every plane, left empty for locked ones, so namesList
            // keeps one entry per plane index.
            txt = text.addTextInstance(string.Empty, 0, 0, btnDimension * 0.005f);

            if (unlocked)
            {
                txt.text = tmpInfo.pName;
                txt.parentUIObject = btn;
                txt.positionFromTop(0.1f, 0.02f);
                btn.onTouchUpInside += BtnAction;
            }
            else
            {
                
                tmp = hangarIcons.addSprite("CADEADO.png", 0, 0, -10);
                tmp.setSize(btnDimension, btnDimension);
                tmp.parentUIObject = btn;
                tmp.positionCenter();
            }

            // A generation other than these three leaves the default colours.
            switch (tmpInfo.generation)
            {
                case Airplane.Generation.FIRST:
                    btn.color = firstGenCol;
                    txt.color = firstGenCol;
                    break;
                case Airplane.Generation.SECOND:
                    btn.color = secondGenCol;
                    txt.color = secondGenCol;
                    break;
                case Airplane.Generation.THIRD:
                    btn.color = thirdGenCol;
                    txt.color = thirdGenCol;
                    break;
            }

            //For how many slots exist, does Airplane with this ID exis
            if (Hangar.Instance.AlreadyHave(i))
            {
                tmp = hangarIcons.addSprite("checkmark.png", 0, 0, -10);

                float checkmarkDim = btnDimension*0.25f;
                tmp.setSize(checkmarkDim, checkmarkDim);
                tmp.parentUIObject = btn;
                tmp.positionFromBottomRight(0.05f,0.05f);
            }
            
            btn.touchDownSound = AudioHolder.Instance.click;
            btn.endUpdates();

            buttons.Add(btn);
            
            horizontalLayout.addChild(btn);
            
            
            namesList.Add(txt);
        }

        horizontalLayout.addChild(new UISpacer((int)btnDimension,(int)btnDimension*4));


        horizontalLayout.endUpdates();
        horizontalLayout.endUpdates();
        // startPos records the laid-out position that Show and Hide animate against; the row then
        // starts shifted right by animXAmnt and hidden.
        startPos = horizontalLayout.position;
        horizontalLayout.position = new Vector3(startPos.x + animXAmnt, startPos.y,startPos.z);

        horizontalLayout.hidden = true;
        for (int i = 0; i < namesList.Count; i++)
        {
            namesList[i].hidden = true;
        }
        

        // Replaces the inspector value: the show/hide slide distance becomes 80% of screen height,
        // e.g. 864 pixels on a 1080-pixel screen.
        animYAmnt = (int) (0.8f * Screen.height);
	}

    void Update()
    {
        if (updateLayout)
        {
            horizontalLayout.transformChanged();
        }
    }

    /// <summary>
    /// Grows the selected button to 1.5 times over animationTime, then does one last layout refresh
    /// and clears updateLayout so Update stops refreshing.
    /// </summary>
    IEnumerator BtnAnim()
    {
        Debug.Log(selectedIndex);
        UIButton tmpBtn = buttons[selectedIndex];
        tmpBtn.scaleTo(animationTime, new Vector3(1.5f, 1.5f, 1.5f), Easing.Linear.easeIn);
        yield return new WaitForSeconds(animationTime);
        horizontalLayout.transformChanged();
        updateLayout = false;
    }
    
    void BtnAction(UIButton btn)
    {
        Selected((int) btn.userData);
        
    }


    /// <summary>
    /// Choosing the same index again skips the animation but still notifies AirplaneStore. BtnAnim
    /// is started by name so StopCoroutine("BtnAnim") can cancel a grow still running for an
    /// earlier pick.
    /// </summary>
    public void Selected(int indx)
    {
        if (selectedIndex != indx)
        {
            if (selectedIndex != -1)
            {
                buttons[selectedIndex].scaleTo(animationTime, new Vector3(1, 1, 1), Easing.Linear.easeIn);
            }
            selectedIndex = indx;
            StopCoroutine("BtnAnim");
            StartCoroutine("BtnAnim");
            updateLayout = true;
        }


        AirplaneStore.Instance.SelectedPlane(selectedIndex);

    }
    
    
    /// <summary>
    /// Stops a pending Hiding coroutine first, since otherwise it could hide the row after it has
    /// been shown again. The row slides up from animYAmnt below startPos while fading in over half
    /// a second.
    /// </summary>
    public void Show()
    {
        StopCoroutine("Hiding");
        horizontalLayout.hidden = false;
        
        Vector3 tmp = new Vector3(startPos.x,startPos.y, startPos.z);
        tmp.y -= animYAmnt;
        horizontalLayout.positionFromTo(0.5f, tmp, startPos, Easing.Sinusoidal.easeOut);
        horizontalLayout.alphaFromTo(0.5f, 0, 1, Easing.Linear.easeIn);
        for (int i = 0; i < namesList.Count; i++)
        {
            namesList[i].hidden = false;
        }
    }

    /// <summary>
    /// Mirror of Show: slides down and fades out over half a second, and Hiding sets hidden again
    /// after animationTime.
    /// </summary>
    public void Hide()
    {
        horizontalLayout.hidden = true;
        Vector3 tmp = new Vector3(startPos.x,startPos.y, startPos.z);
        tmp.y -= animYAmnt;
        horizontalLayout.positionFromTo(0.5f, startPos,tmp , Easing.Sinusoidal.easeOut);
        horizontalLayout.alphaFromTo(0.5f, 1, 0, Easing.Linear.easeIn);
        StartCoroutine("Hiding");
    }

    IEnumerator Hiding()
    {
        yield return new WaitForSeconds(animationTime);
        horizontalLayout.hidden = true;
    }

    /// <summary>
    /// Adds the checkmark for a plane after Start has built the row; it is 1.5 times the size of
    /// those made in Start, i.e. 0.375 of btnDimension.
    /// </summary>
    public void AddCheckmark(int index)
    {

        UISprite tmp = hangarIcons.addSprite("checkmark.png", 0, 0, -10);

        float checkmarkDim = btnDimension * 0.25f*1.5f;
        tmp.setSize(checkmarkDim, checkmarkDim);
        tmp.parentUIObject = buttons[index];
        tmp.positionFromBottomRight(0.05f, 0.05f);
    }

    /// <summary>
    /// Scrolls by selectedIndex button widths, e.g. index 3 with 216-pixel buttons scrolls to -648;
    /// the leading sprite and any spacing are not counted.
    /// </summary>
    public void CenterLayoutOnSelectd()
    {
        horizontalLayout.scrollTo(-(int)(selectedIndex*btnDimension), true);
    }

}
