/*
 * Stand-in for the game's analytics service, which is not part of this build: nothing is sent.
 * Login and SendMissionResult are recorded in Records, in order (and each result in Results),
 * and logged with Debug.Log as "Analytics: login" and "Analytics: mission N success|failure".
 */
using System.Collections.Generic;
using UnityEngine;

public class Analytics
{
	static Analytics instance;
	public static Analytics Instance
	{
		get
		{
			if (instance == null)
				instance = new Analytics();
			return instance;
		}
	}

	List<string> records = new List<string>();
	List<MissionResult> results = new List<MissionResult>();

	public List<string> Records { get { return records; } }
	public List<MissionResult> Results { get { return results; } }

	public void Login()
	{
		Record("login");
	}

	public void SendMissionResult(MissionResult result)
	{
		results.Add(result);
		Record("mission " + result.missionID + (result.success ? " success" : " failure"));
	}

	void Record(string text)
	{
		records.Add(text);
		Debug.Log("Analytics: " + text);
	}
}
