/*
 * Helpers shared by the game. Die is run as a coroutine by its caller (GameController): it plays
 * the mission's failure message on a failure, waits the delay in game time and then ends the
 * stage, which opens the debrief. TimeFormatter writes seconds as "m:ss", and SafeConvertInt32
 * reads a whole number, giving 0 for text that is not one.
 */
using UnityEngine;
using System.Collections;

public static class StaticMethods
{
	public static IEnumerator Die(float delay, bool success)
	{
		if (!success && MissionManager.Instance && MissionManager.Instance.CurrentMission)
			MissionManager.Instance.CurrentMission.FailedMessage();

		yield return new WaitForSeconds(delay);

		if (GameController.Instance)
			GameController.Instance.EndStage();
	}

	public static string TimeFormatter(float seconds)
	{
		int whole = seconds > 0 ? (int)seconds : 0;
		return (whole / 60) + ":" + (whole % 60).ToString("00");
	}

	public static int SafeConvertInt32(string text)
	{
		int value;
		if (int.TryParse(text, out value))
			return value;
		return 0;
	}
}
