/*
 * Holds the scene's UIToolkit layers behind one static instance and builds enemy display elements
 * on them. Each call for an enemy camera frame adds a new sprite to the hangar-end layer. The
 * enemy name text is built once and then reused. DisableAll and EnableAll switch the text,
 * gameplay and input layers together and leave the hangar-end layer as it is.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    #region VARIABLES
    private static UIManager instance;

    public UIToolkit uiText;
    public UIToolkit uiGameplay;
    public UIToolkit uiHangarEnd;
    public UIToolkit screenInput;

    public Color enemyNameColor;
    public Color enemyLifeNormColor;
    public Color enemyLifeDangerColor;
    private UISprite enemyCamFrame;
	private UIText enemyText;
    private UITextInstance enemyTextInstance;

    #endregion

    public static UIManager Instance
	{
		get{ return instance;}
	}

    void Awake()
    {
        if (instance != null) { Destroy(this.gameObject); return; }
        instance = this;
    }

	void Start () {
	
	}

    public UISprite GetEnemyCameraFrame(int x, int y, float w, float h)
    {
        UISprite uis = uiHangarEnd.addSprite("pilots_camera.png", x, y);
        uis.setSize(w, h);

        return uis;
    }

	public UITextInstance GetEnemyText(int x, int y, float w, float h)
	{
		// Only the first call builds the text, so later calls ignore their position and size and
		// return the same hidden instance.
		if (enemyText == null)
		{
			enemyText = new UIText(uiText,"Arimo", "Arimo_0.png");
			enemyText.wrapMode = UITextLineWrapMode.MinimumLength;
            // The wrap width keeps 94% of the given width, so w = 200 gives 188.
            enemyText.lineWrapWidth = w - (w * 0.06f);
            enemyTextInstance = enemyText.addTextInstance("00", x, y, h * 0.035f, -1, enemyNameColor, UITextAlignMode.Right, UITextVerticalAlignMode.Middle);
            enemyTextInstance.hidden = true;
        }

        return enemyTextInstance;
	}

	public void DisableAll(){
		uiText.gameObject.SetActive(false);
		uiGameplay.gameObject.SetActive(false);        
        screenInput.gameObject.SetActive(false);
	}
	
	public void EnableAll(){
		uiText.gameObject.SetActive(true);
		uiGameplay.gameObject.SetActive(true);        
        screenInput.gameObject.SetActive(true);
	}
}
