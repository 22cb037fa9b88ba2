/*
 * Runs the mission selection screen. Start sizes the back button and loading text from screen
 * proportions and sets every camera's field of view from the aspect ratio. Touches go to each
 * MissionInfo unless a load or an ad is in progress. Choosing a mission stores its ID on the
 * player and loads the hangar scene a second later. The back button instead carries this object
 * into the title scene, calls StartGame there and then destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectMission : MonoBehaviour 
{
    #region VARIABLES
    private static SelectMission instance;

    public MissionInfo[] mInfos;
    public List<int> freeVersionMissisons;
    public List<GameObject> toDeactivate;

    public Rect backBtnProp;
    public GUIStyle backStyle;
    public Rect textProp;
    public float textSizeProp;
    public GUIStyle textStyle;

    private Rect backBtnRct;
    private Rect textRct;

    private bool loading;
    private bool showingAd;

    public Camera[] cameras;
    public float fovConstant;
    
    #endregion

    #region PROPERTIES
    public static SelectMission Instance
    {
        get { return instance; }
    }
    #endregion

    void Awake()
    {
        if (instance != null) { Destroy(this.gameObject); return; }
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        CreateButtons();
        SetCamerasFov();
    }

    void CreateButtons()
    {
        backBtnRct = RectUtility.PropToRect(backBtnProp);
        // The width is forced to the height, which makes the back button square.
        backBtnRct.width = backBtnRct.height;

        textRct = RectUtility.PropToRect(textProp);
        // The font size scales with screen width, so 0.05 × 800 gives 40.
        textStyle.fontSize = (int)(textSizeProp * Screen.width);

    }

    void SetCamerasFov()
    {
        Debug.Log((float)Screen.width/(float)Screen.height);
        // Wider screens get a narrower field of view; fovConstant 100 at 16:9 gives 100 / 1.78 ≈
        // 56.
        float fov = fovConstant / ((float)Screen.width/(float)Screen.height);
        for (int i = 0; i < cameras.Length; i++)
        {
            
            cameras[i].fov = fov;
        }
    }

    // Update is called once per frame
    void Update()
    {   
        if (loading || showingAd) return;

        if (Input.touchCount > 0)
        {
            foreach (Touch t in Input.touches)
            {
                foreach (MissionInfo item in mInfos)
                {
                    item.CheckTouch(t);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            SetCamerasFov();
        }
    }

    public void ChooseLevel(int missionID)
    {
        DeactivateOnLoad();
        Player.Instance.nextMissionID = missionID;
        StartCoroutine("WaitToChoose");
    }

    IEnumerator WaitToChoose()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevelAsync("HangarScreen");
    }

    public void DeactivateOnLoad() {
        // Setting loading stops touch handling and replaces the back button with the loading
        // label.
        loading = true;
        foreach (GameObject item in toDeactivate) {
            item.SetActive(false);
        }
    }

    public void HideAll()
    {
        for (int i = 0; i < mInfos.Length; i++)
        {
            if (mInfos[i].ShowingDialog)
            {
                mInfos[i].HideDialog();
            }
        }
    }

    public void BackFromAd()
    {
        showingAd = false;
        for (int i = 0; i < mInfos.Length; i++)
        {
            mInfos[i].ActivateButtons();
        }
    }

    void OnGUI() 
    {
        if (showingAd) return;

        if (loading)
        {
            GUI.Label(textRct, "Loading...", textStyle);
        }
        else
            if (GUI.Button(backBtnRct, string.Empty, backStyle))
            {
                DeactivateOnLoad();
                AudioHolder.Instance.Cancel();
                StartCoroutine("LoadingTitle");
            }
	}

    IEnumerator LoadingTitle()
    {
        // This must come before the load, because the coroutine would stop if its object were
        // destroyed with the old scene.
        DontDestroyOnLoad(gameObject);
        yield return Application.LoadLevelAsync("TitleScreen");

        // Waits one frame at a time until the title scene's instance exists.
        while (!TitleScreen.Instance)
            yield return 0;

        TitleScreen.Instance.StartGame();
        Destroy(this.gameObject);
    }
}
