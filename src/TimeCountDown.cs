/*
 * The time limit of a timed mission. It counts the current mission's timeLimitSec down on game
 * time and shows what is left as "m:ss" at the top of the HUD text, blinking in the last 30
 * seconds; at zero it calls the mission's TimeOut. A mission without a time limit removes it at
 * the start. Disable stops the count and hides it.
 */
using UnityEngine;

public class TimeCountDown : MonoBehaviour
{
	static TimeCountDown instance;
	public static TimeCountDown Instance { get { return instance; } }

	public float blinkBelow = 30.0f;
	public float blinkInterval = 0.25f;

	float remaining;
	float blinkTimer;
	UITextInstance timeTxt;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Mission mission = MissionManager.Instance.CurrentMission;
		if (mission.timeLimitSec <= 0)
		{
			Destroy(this);
			return;
		}

		remaining = mission.timeLimitSec;

		UIText text = new UIText(UIManager.Instance.uiText, "Arimo", "Arimo_0.png");
		timeTxt = text.addTextInstance(StaticMethods.TimeFormatter(remaining), 0, 0);
		timeTxt.textScale = 0.002f * Screen.height;
		timeTxt.positionFromTop(0.02f, 0.0f);
	}

	void Update()
	{
		remaining -= Time.deltaTime;

		if (remaining <= 0)
		{
			remaining = 0;
			timeTxt.text = StaticMethods.TimeFormatter(remaining);
			timeTxt.hidden = false;
			enabled = false;
			MissionManager.Instance.CurrentMission.TimeOut();
			return;
		}

		timeTxt.text = StaticMethods.TimeFormatter(remaining);

		if (remaining < blinkBelow)
		{
			blinkTimer -= Time.deltaTime;
			if (blinkTimer <= 0)
			{
				blinkTimer = blinkInterval;
				timeTxt.hidden = !timeTxt.hidden;
			}
		}
	}

	public void Disable()
	{
		enabled = false;
		if (timeTxt != null)
			timeTxt.hidden = true;
	}
}
