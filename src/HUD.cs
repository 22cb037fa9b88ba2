/*
 * Drives the heads-up display: a damage icon whose fill and colour follow the player's life and
 * that blinks when life is low, an optional life bar for a target being defended, and timed
 * messages. Start builds every sprite once from proportional rects; PlayerDamaged, DefendTargetHit
 * and the message methods only update them. The showMessage and constant flags make messages share
 * one slot, with currentSprite pointing at the sprite being animated. A one-shot message is
 * ignored while another is showing, and a constant warning takes over the slot and holds it until
 * stopped.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 0219

public class HUD : MonoBehaviour
{
    private static HUD instance;
    public static HUD Instance {
        get { return instance; }
    }

    public Rect lifeProp;
    public Rect targetDestBottomProp;
    public float msgDuration;
    public float targetDestY;
    public Color     tgtStarttLifeCol;
    public Color     tgtEndLifeCol;
    
    private Rect lifePos = new Rect();
    private Rect bgPos = new Rect();
    private float bgHgt = 0;
    private float bgY = 0;
    private float planeNormLife = 0.0f;
    private float lifeBlinker = 0;
    private bool lifeShow = true;
    private Color bgColor;
    private UIToolkit gameplayIcons;
    private UITextInstance lifeText;
    private UITextInstance tgtName;
    private UIText uiText;
    private UISprite bgSprite = null;
    private UISprite planeSprite = null;
    private UISprite targetDestroyed = null;
    private UISprite warning = null;
    private UISprite currentSprite = null;
    private UISprite tgtBg = null;
    private UISprite tgtBar = null;
    private UIAbsoluteLayout tgtLifePos;
    
    private bool showMessage = false;
    private bool constant = false;
    private bool tgtLifeShow = false;
    private GameObject player;
    private AirplaneMotion plane;

    private void Awake()
    {
        if (instance) {
            UnityEngine.GameObject.Destroy(this.gameObject);
            return;
        }
        instance = this;
    }
    
    // Use this for initialization
    private void Start()
    {
        player = GameObject.FindWithTag("Player");
        // The Player tag may sit on a child, in which case the parent is used as the airplane root
        // that carries AirplaneMotion.
        if (player.transform.parent != null) player = player.transform.parent.gameObject;
        plane = player.GetComponent<AirplaneMotion>();
        planeNormLife = plane.LifeNormalized;

        lifePos = RectUtility.PropToRect(this.lifeProp);
        // Made square by its height and centred horizontally.
        lifePos.width = lifePos.height;
        lifePos.x = Screen.width * 0.5f - lifePos.width * 0.5f;
        // The background is the icon rect nudged right and down and shrunk by 8% in width and 5%
        // in height so it sits inside the icon. Its height and y are kept for later use.
        bgPos = new Rect(lifePos);
        bgPos.x += bgPos.x*0.01f;
        bgPos.width -= bgPos.width*0.08f;
        bgPos.y += 0.01f*Screen.height;
        bgPos.height -= bgPos.height*0.05f;
        bgHgt = bgPos.height;
        bgY = bgPos.y;

        gameplayIcons = UIManager.Instance.uiGameplay;
        bgSprite = gameplayIcons.addSprite("DamageIconBG.png", (int)bgPos.x, (int)bgPos.y);
        // Zero height shows no damage at start; PlayerDamaged grows it.
        bgSprite.setSize(bgPos.width, 0);
        bgSprite.zIndex = 20;
 
        planeSprite = gameplayIcons.addSprite("life_icon.png", (int)lifePos.x, (int)lifePos.y);
        planeSprite.setSize(lifePos.width, lifePos.height);
        planeSprite.zIndex = 20;

        uiText = new UIText(UIManager.Instance.uiText, "Arimo", "Arimo_0.png");
        lifeText = uiText.addTextInstance("100%", 0, 0, this.lifePos.height*0.01f);
        lifeText.alignMode = UITextAlignMode.Center;
        lifeText.parentUIObject = planeSprite;
        lifeText.positionCenter();
        
        targetDestroyed = gameplayIcons.addSprite("TargetDestroyed.png", 0, 0);
        // The proportional rect is overwritten in place with pixel values, which the warning
        // sprite below reuses, so Start must run only once.
        targetDestBottomProp = RectUtility.PropToRect(targetDestBottomProp);
        targetDestroyed.setSize(targetDestBottomProp.width, targetDestBottomProp.height);
        targetDestroyed.centerize();
        targetDestroyed.positionFromBottom(targetDestY);
        targetDestroyed.hidden = true;
        
        warning = gameplayIcons.addSprite("warning_short.png", 0, 0);
        warning.setSize(targetDestBottomProp.width, targetDestBottomProp.height);
        warning.centerize();
        warning.positionFromBottom(targetDestY);
        warning.hidden = true;
    }
    
    public void CreateTgtLifeBar(string targetName) {
        tgtBg = gameplayIcons.addSprite("simplelifebar.png", 0, 0);
        tgtBg.centerize();
        // One sixth of the screen width and half the damage background's height.
        tgtBg.setSize(0.16666f*Screen.width, bgHgt*0.5f);
        tgtBg.positionFromTopRight(0.05f, 0.25f);
        // The background takes the end colour and the bar on top the start colour, so more end
        // colour shows as the bar shrinks.
        tgtBg.color = tgtEndLifeCol;
        tgtBar = gameplayIcons.addSprite("simplelifebar.png", 0, 0);
        tgtBar.parentUIObject = tgtBg;
        tgtBar.setSize(0.16666f*Screen.width, bgHgt*0.5f);
        tgtBar.positionFromLeft(0, 0);
        tgtBar.color = tgtStarttLifeCol;
        tgtBg.zIndex = -10;
        tgtBar.zIndex = -10;
        
        tgtName = uiText.addTextInstance(targetName, 0, 0, this.lifePos.height*0.01f);
        tgtName.alignMode =  UITextAlignMode.Center;
        tgtName.parentUIObject = tgtBg;
        tgtName.positionFromCenter(-1, 0);
        tgtLifeShow = true;
    }
    
    /// <summary>
    /// The bar's width is normLife times the background width, so 0.5 gives half. CreateTgtLifeBar
    /// must have run first.
    /// </summary>
    public void DefendTargetHit(float normLife) {
        tgtBar.setSize(normLife*tgtBg.width, tgtBar.height);
    }
    
    public void HideTgtLifebar() {
        if (!tgtLifeShow) return;
        tgtBg.hidden = true;
        tgtBar.hidden = true;
        tgtName.hidden = true;
        tgtLifeShow = false;
    }

    private void FixedUpdate()
    {     
        if (player == null || GameController.Instance.IsPaused) return;
        
        // Blinking runs only while the last recorded life is at or below 0.35; that value changes
        // only in Start and PlayerDamaged.
        if(planeNormLife > 0.35f) return;
        
        // Toggles the background every 0.25 s, counting down with deltaTime.
        if (lifeBlinker <= 0) {
            lifeBlinker = 0.25f;
            lifeShow = lifeShow == true ? false : true;
            bgSprite.hidden = lifeShow;
        }
        lifeBlinker -= Time.deltaTime;
    }
    
    public void PlayerDamaged()
    {
        planeNormLife = plane.LifeNormalized;
        // Clamped to [0,1] because it is used as both a lerp factor and a fill. Example at 0.4:
        // the colour is 40% of the way from red to yellow, the background fills 60% of its height,
        // and the text shows "40%". The int cast truncates, so 0.999 shows "99%".
        planeNormLife = planeNormLife > 1.0f ? 1.0f : planeNormLife;
        planeNormLife = planeNormLife < 0.0f ? 0.0f : planeNormLife;
        bgColor = Color.Lerp(Color.red, Color.yellow, planeNormLife);
        bgSprite.color = bgColor;
        bgSprite.setSize(this.bgPos.width, this.bgPos.height - (this.bgPos.height*planeNormLife));
        lifeText.text = (int)(planeNormLife*100.0f) + "%";
    }
    
    public void Disable()
    {
        this.enabled = false;
        // StopCoroutine with a name stops only coroutines that were started by name, as these are.
        StopCoroutine("ShowMessage");
        StopCoroutine("ShowBlinkingMessage");
        StopCoroutine("ShowConstantWarning");
        bgSprite.hidden  = true;
        planeSprite.hidden  = true;
        targetDestroyed.hidden = true;
        warning.hidden = true;
        lifeText.hidden = true;
        if (tgtLifeShow) {
            tgtBg.hidden = true;
            tgtBar.hidden = true;
            tgtName.hidden = true;
        }
    }
    
    public void TargetDestroyed()
    {
        // Only one message shows at a time; calls made while another is showing are dropped.
        if (showMessage == true)
            return;
        showMessage = true;
        currentSprite = targetDestroyed;
        StartCoroutine("ShowMessage");
    }
    
    public void Warning()
    {
        if (showMessage == true)
            return;
        showMessage = true;
        currentSprite = warning;
        StartCoroutine("ShowBlinkingMessage");
    }
    
    public void ConstantWarning()
    {
        if (constant || !this.enabled)
            return;
        // A one-shot message in progress is stopped and hidden and its slot taken over. The
        // constant flag turns repeat calls into no-ops until StopConstantWarning.
        if (showMessage)
        {
            StopCoroutine("ShowMessage");
            StopCoroutine("ShowBlinkingMessage");
            currentSprite.hidden = true;
        }
        showMessage = true;
        constant = true;
        currentSprite = warning;
        StartCoroutine("ShowConstantWarning");
    }
    
    public void StopConstantWarning()
    {
        if (!constant) return;
        StopCoroutine("ShowConstantWarning");
        currentSprite.hidden = true;
        constant = false;
        showMessage = false;
    }
    
    public void TargetHit()
    {
    }
    
    public void MissileMissed()
    {
    }
    
    public void NoAmmo()
    {
    }
    
    private IEnumerator ShowBlinkingMessage()
    {
        float animDur = 0.5f;
        currentSprite.hidden = false;
        // Four fade-in and fade-out cycles of 0.5 s each, 4 s in total, then the slot is freed.
        for (int i=0; i < 4; ++i)
        {
            currentSprite.alphaFromTo(animDur, 0, 1.0f, Easing.Linear.easeIn);
            yield return new WaitForSeconds(animDur);
            currentSprite.alphaFromTo(animDur, 1.0f, 0, Easing.Linear.easeIn);
            yield return new WaitForSeconds(animDur);
        }
        currentSprite.hidden = true;
        showMessage = false;
    }
    
    private IEnumerator ShowConstantWarning()
    {
        float animDur = 0.5f;
        currentSprite.hidden = false;
        // Loops until StopConstantWarning stops this coroutine.
        while (true)
        {
            currentSprite.alphaFromTo(animDur, 0, 1.0f, Easing.Linear.easeIn);
            yield return new WaitForSeconds(animDur);
            currentSprite.alphaFromTo(animDur, 1.0f, 0, Easing.Linear.easeIn);
            yield return new WaitForSeconds(animDur);
        }
    }
    
    private IEnumerator ShowMessage()
    {
        float animDur = 0.5f;
        currentSprite.hidden = false;
        currentSprite.alphaFromTo(animDur, 0, 1.0f, Easing.Linear.easeIn);
        // msgDuration counts from the start of the fade-in, so it includes that 0.5 s; the whole
        // message lasts msgDuration plus 0.5 s.
        yield return new WaitForSeconds(msgDuration);
        currentSprite.alphaFromTo(animDur, 1.0f, 0, Easing.Linear.easeIn);
        yield return new WaitForSeconds(animDur);
        currentSprite.hidden = true;
        showMessage = false;
    }
}
