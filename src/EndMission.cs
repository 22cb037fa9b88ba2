/*
 * Runs the end-of-mission screen. MissionEnded computes rewards and the rank badge, stops gameplay
 * systems and stages the camera. It then plays either an animated debrief that reveals each stat
 * and saves progress, or a short failure notice. A successful final mission first plays the ending
 * sequence, with the debrief as its callback. Once a coroutine sets waitingConfirm, Update waits
 * for a click and reloads through GameController, while Start keeps the component disabled until
 * MissionEnded.
 */
using UnityEngine;
using System.Collections;

public class EndMission : MonoBehaviour {
	private static EndMission instance;
	
	public GameObject ejectedPilot;
	public GameObject badgesPref;
	public Rect backgroundRct;
	public Rect statsTextRct;
	public Rect leftColumnProp;
	public Rect rightColumnProp;
	Rect leftColumnRect;
	Rect rightColumnRect;
	public Color bgColor;
	public Color textColor;
	public Color pointsColor;
	public Color titleColor;
	public Color goldColor;
	public Color failingColor;
	public float textProp;
	float txtSize;
	float spacing;
	public float showStatsInterval;
	public float yOffset;
	public float badgeProp;
	
	public string[] statsNames;	
	string[] statsScores;
	
	public string[] badgesNames;
	public string[] badgesFileNames;
	
	UIText uiText;
	UIText uiTextCentered;
	UISprite backgroundSpt;
	UITextInstance[] statsNamesInstances;
	UITextInstance[] statsScoresInstances;
	int[] yPos;
	/// <summary>
	/// Sum of every reward line, built by CalcScores and added to the player's score at the end of
	/// the debrief.
	/// </summary>
	int totalScoreEarned = 0;
	int badgeIndex = 0;
	
	public int enemiesKilledBonus;
	public int killstreakBonus;
	public int remainingArmorBonus;
	public OcclusionArea occlusion;
	public bool endGame;
	
	bool waitingConfirm = false;
	
	public static EndMission Instance {
		get {
			return instance;
		}
	}
	
	void Awake()
	{
		if(instance!=null)
		{
			Destroy(gameObject);
			return;
		}
		
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		ejectedPilot.SetActive(false);
		SetSizes();
		enabled = false;
		waitingConfirm = false;
	}
	
	/// <summary>
	/// CalcScores must run first because it fills statsScores and the mission result fields that
	/// the debrief, the saved result and the analytics report read. CreateUI must run before
	/// MissionClear or MissionFailed, which show its background sprite. Begin sets FinishedTheGame,
	/// so the ending sequence plays only for the first completed final mission.
	/// </summary>
	public void MissionEnded()
	{		
		CalcScores();
		CreateUI();
		PrepareScreen();
		
		enabled = true;
		if(Player.Instance.currentMission.success)
		{
			if(endGame && !Player.Instance.FinishedTheGame)
				EndingSequence.Instance.Begin(MissionClear);
			else
				MissionClear();
		}
		else
			MissionFailed();
		
		Player.Instance.RemainingMissiles();
		Analytics.Instance.SendMissionResult(Player.Instance.currentMission);
	}
	
	// Update is called once per frame
	void Update () {
		if(waitingConfirm)
		{
			if (Input.GetMouseButtonDown(0))
			{
				 enabled = false;
				 GameController.Instance.Load(false);	
			}
		}
	}
	
	private void PrepareScreen()
	{
		MoverController.Instance.enabled = false;
		
		AirplaneMotion.Instance.enabled = false;
		AirplaneCombat.Instance.enabled = false;
		
		EnemyCameraControl.Instance.Disable();
		MinimapCamera.Instance.OnPause();
		AvatarPlayback.Instance.Disable();		
		RadarCamera.Instance.gameObject.SetActive(false);		
		ScreenInput.Instance.Deactivate();
		
		FollowAirplane.Instance.EndMission();	
		ArrowPointerController.Instance.enabled = false;
		
		HUD.Instance.StopConstantWarning();
		HUD.Instance.Disable();
		
		LockTarget.Instance.Disable();
		
		ScoreManager.Instance.Disable();
		
		// A lost airplane shows the ejected pilot and hides the plane. Otherwise the plane is
		// reset to the origin at yOffset height with no rotation, so the rotating camera animation
		// frames it.
		if(Player.Instance.currentMission.lostAirplane)
		{
			FollowAirplane.Instance.cam1.animation.Play("cameraPilot");
			ejectedPilot.SetActive(true);
			AirplaneMotion.Instance.gameObject.SetActive(false);
		}
		else
		{
			AirplaneMotion.Instance.transform.position = new Vector3(0, yOffset, 0);
			AirplaneMotion.Instance.ResetPlanePosition();
			AirplaneMotion.Instance.transform.rotation = Quaternion.identity;
			
			// Moves the follow camera in its own local space: 20 units back and 6 + yOffset units
			// up from its current position.
			FollowAirplane.Instance.transform.Translate(0, 6+yOffset, -20);
			FollowAirplane.Instance.cam1.animation.Play("cameraRotating");
		}
		
		MusicController.Instance.MissionEnded(Player.Instance.currentMission.success);
	}
	
	/// <summary>
	/// Converts the proportional rects into pixels and splits the left column into one row per
	/// stat: a 600 pixel column with six stats gives 100 pixel spacing. Text size is textProp times
	/// that height.
	/// </summary>
	private void SetSizes()
	{
		statsTextRct = RectUtility.PropToRect(statsTextRct);
		leftColumnRect = RectUtility.PropToRect(leftColumnProp);
		rightColumnRect = RectUtility.PropToRect(rightColumnProp);
		
		
		
		
		int length = statsNames.Length;
		yPos = new int[length];
		statsNamesInstances = new UITextInstance[length];
		
		spacing = leftColumnRect.height / length;
		txtSize = textProp * leftColumnRect.height;
		
	}
	
	private void CreateUI()
	{
		 backgroundRct = RectUtility.PropToRect(backgroundRct);
		 backgroundSpt = UIManager.Instance.uiHangarEnd.addSprite("background.png", (int)backgroundRct.x, (int)backgroundRct.y);
		 backgroundSpt.setSize(backgroundRct.width, backgroundRct.height);
		 backgroundSpt.color = bgColor;
		 backgroundSpt.zIndex = 20;
		 backgroundSpt.hidden = true;
		 
		 uiText = new UIText(UIManager.Instance.uiText, "Arimo", "Arimo_0.png");
		 uiText.alignMode = UITextAlignMode.Left;
		 
		 uiTextCentered = new UIText(UIManager.Instance.uiText, "Arimo", "Arimo_0.png");
		 uiTextCentered.alignMode = UITextAlignMode.Center;
		
		// badgeProp holds a fraction of the background width until here and a pixel size
		// afterwards.
		badgeProp = backgroundRct.width * badgeProp;

	}
	
	private void MissionClear()
	{		
		backgroundSpt.hidden = false;
		StartCoroutine("MissionClearStats");
	}
	
	/// <summary>
	/// Reveals each stat row in turn, waiting showStatsInterval between a name and its score and
	/// again before the next row. It then shows the total, rank, badges and prompt. Progress is
	/// saved only at the end, just before clicks are accepted.
	/// </summary>
	private IEnumerator MissionClearStats()
	{		 
		 UITextInstance uti = uiText.addTextInstance(MissionManager.Instance.CurrentMission.missionName+"\n\nMISSION CLEAR",0,0, txtSize);
		 uti.parentUIObject = backgroundSpt;
		 uti.positionFromCenter(-0.4f, -0.0f);
		 uti.color = titleColor;
		
		 // Skips the last stat, which is the total and gets its own gold styling below.
		 for(int i=0; i<statsNames.Length-1;i++)
		 {
			yPos[i] =  (int)(leftColumnRect.y + spacing*i);
		 
			statsNamesInstances[i] = uiText.addTextInstance(statsNames[i], (int)leftColumnRect.x, yPos[i], txtSize);
			statsNamesInstances[i].color = textColor;
			statsNamesInstances[i].zIndex = -10;
			
			yield return new WaitForSeconds(showStatsInterval);
			statsScoresInstances[i] = uiText.addTextInstance(statsScores[i],(int)rightColumnRect.x, yPos[i], txtSize);
			statsScoresInstances[i].color = pointsColor;
			statsScoresInstances[i].scaleFromTo(showStatsInterval*0.8f, new Vector3(1.5f,1.5f,1.5f),uti.scale, Easing.Circular.easeOut);
			
			yield return new WaitForSeconds(showStatsInterval);
		 }
		
		 int index = (statsNames.Length-1);
		yPos[index] =  (int)(leftColumnRect.y + spacing*index);
	 
		statsNamesInstances[index] = uiText.addTextInstance(statsNames[index], (int)leftColumnRect.x, yPos[index], txtSize);
		statsNamesInstances[index].color = goldColor;
		
		
		statsScoresInstances[index] = uiText.addTextInstance(statsScores[index],(int)rightColumnRect.x, yPos[index], txtSize);
		statsScoresInstances[index].color = goldColor;
		statsScoresInstances[index].autoRefreshPositionOnScaling = false;
		statsScoresInstances[index].scaleTo(0.5f,new Vector3(1.5f,1.5f,1.5f),Easing.Bounce.easeOut);
		
		float yRnk = yPos[index]+(0.2f*yPos[index]);
		UITextInstance t = uiTextCentered.addTextInstance("Rank: "+badgesNames[badgeIndex],0,0, txtSize);
		t.parentUIObject = backgroundSpt;
		t.positionFromCenter(0.13f, -0.0f);
		UIHorizontalLayout hLayout = new UIHorizontalLayout(0);
		hLayout.parentUIObject = backgroundSpt;
		hLayout.beginUpdates();
		
		// Every badge is laid out in one row; all but the earned one are faded to 10% alpha.
		for(int i=0; i<badgesFileNames.Length;i++)
		{
			UISprite sptTmp = UIManager.Instance.uiHangarEnd.addSprite(badgesFileNames[i],0,0);
			sptTmp.setSize(badgeProp, badgeProp);
			sptTmp.parentUIObject = backgroundSpt;
			
			if(i != badgeIndex)
			{
				Color col = sptTmp.color;
				col.a = 0.1f;
				sptTmp.color = col;
			}
			
			hLayout.addChild(sptTmp);
		}
		
		
		
		hLayout.zIndex = -10;
		hLayout.positionFromCenter(0.175f, -0.3f);
		hLayout.endUpdates();
		yield return new WaitForSeconds(0.5f);
		 UITextInstance uta = uiTextCentered.addTextInstance((endGame ? "GAME COMPLETED" : "MISSION COMPLETED"),0,0, txtSize+txtSize*0.5f);
		 uta.parentUIObject = backgroundSpt;
		 uta.positionFromCenter(0.35f, -0.0f);
		 uta.autoRefreshPositionOnScaling = false;
		 uta.scaleFromTo(0.5f, new Vector3(1.5f,1.5f,1.5f),uta.scale,Easing.Bounce.easeOut);
		 
		yield return new WaitForSeconds(2);
		 UITextInstance utat = uiTextCentered.addTextInstance("[Touch to Proceed]",0,0, txtSize);
		 utat.scaleFromTo(0.5f, new Vector3(1.5f,1.5f,1.5f),utat.scale,Easing.Circular.easeOut);
		  utat.parentUIObject = backgroundSpt;
		 utat.positionFromCenter(0.4f, -0.0f);
		 
		 
		// waitingConfirm is set only after the score is added and saved, so a click can trigger a
		// reload only after the save.
		Player.Instance.Score += totalScoreEarned;
		Player.Instance.AddMissionResult(badgeIndex);
		Player.Instance.SaveStatus();
		 
		waitingConfirm = true;
	}
	
	private void MissionFailed()
	{
		backgroundSpt.hidden = false;
		StartCoroutine("MissionFailing");
	}
	
	private IEnumerator MissionFailing()
	{
		UITextInstance uti = uiTextCentered.addTextInstance("MISSION FAILED",0,0, txtSize+txtSize*0.5f);
		uti.parentUIObject = backgroundSpt;
		uti.color = failingColor;		
		uti.positionCenter();
		uti.autoRefreshPositionOnScaling = false;
		uti.scaleFromTo(1.5f, new Vector3(1.5f,1.5f,1.5f),uti.scale,Easing.Circular.easeOut);
		yield return new WaitForSeconds(2);
		 UITextInstance utat = uiTextCentered.addTextInstance("[Touch to Proceed]",0,0, txtSize);
		 utat.scaleFromTo(0.5f, new Vector3(1.5f,1.5f,1.5f),utat.scale,Easing.Circular.easeOut);
		 utat.parentUIObject = backgroundSpt;
		 utat.positionFromCenter(0.4f, -0.0f);
		
		waitingConfirm = true;
	}
	
	private void EndAd()
	{
		UIManager.Instance.uiGameplay.gameObject.SetActive(true);
		UIManager.Instance.uiText.gameObject.SetActive(true);
		UIManager.Instance.uiHangarEnd.gameObject.SetActive(true);
		waitingConfirm = true;
	}
	
	
 	/// <summary>
 	/// Fills statsScores in a fixed order that needs at least six stats: kills bonus, mission
 	/// score, killstreak bonus, armor bonus, mission reward and total. It also appends each
 	/// measured value to the matching name. It records kills percent, killstreak and remaining
 	/// armour in the player's mission result. Scores are formatted as currency for the current
 	/// culture.
 	/// </summary>
 	private void CalcScores()
	{
		Mission mission = MissionManager.Instance.CurrentMission;
		ScoreManager scoreManager = ScoreManager.Instance;
		
		MissionResult missionResult = Player.Instance.currentMission;
		
		statsScores = new string[statsNames.Length];
		statsScoresInstances = new UITextInstance[statsNames.Length];
		
		float prop = 0;
		
		int temp = 0;
		int aux = 0;
		
		// The kills bonus scales with the killed proportion: with KillsProp 0.5 and a bonus of
		// 1000 it adds 500.
		temp = (int)(mission.KillsProp*enemiesKilledBonus);
		Debug.Log(mission.KillsProp);
		totalScoreEarned += temp;
		statsNames[0] += "  "+mission.KillsBalance;
		statsScores[0] = temp.ToString("C");
		missionResult.enemiesDestroyed = (int)(100*mission.KillsProp);
				
		totalScoreEarned += scoreManager.TotalMissionScore;
		statsScores[1] = scoreManager.TotalMissionScore.ToString("C");
		
		temp = scoreManager.MaxMultiplier;
		statsNames[2] += "  "+temp;
		statsScores[2] = (killstreakBonus*temp).ToString("C");
		totalScoreEarned += (killstreakBonus*temp);
		
		missionResult.killstreak = scoreManager.MaxMultiplier;
		
		prop = AirplaneMotion.Instance.LifePercent;
		float normZeroOne = AirplaneMotion.Instance.LifeNormalized;
		// The armor bonus is the bonus times remaining life, doubled at full life: with a bonus of
		// 1000, 0.75 life gives 750 and full life gives 2000.
		aux = (int)(normZeroOne*remainingArmorBonus);
		
		if(normZeroOne == 1)
			aux += aux;			
		
		statsNames[3] += "  "+(int)prop+"%";
		statsScores[3] = aux.ToString("C");
		totalScoreEarned += aux;
		missionResult.remainingArmour = (int)prop;
		
		statsScores[4] = mission.reward.ToString("C");
		totalScoreEarned += mission.reward;
		
		
		
		statsScores[5] = totalScoreEarned.ToString("C");
		
		// Rank adds the whole thirds of kills to the whole halves of life, minus one, floored at
		// zero. KillsProp 0.5 and life 0.6 give 1 + 1 - 1 = 1, while KillsProp 1 at full life
		// gives 3 + 2 - 1 = 4.
		temp = ((int)(mission.KillsProp*3) + (int)(normZeroOne*2)) -1;
		
		badgeIndex = (temp < 0) ? 0 : temp;
		
	}
}
