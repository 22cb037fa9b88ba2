/*
 * Adds up the score of the mission's kills. A kill within streakTime seconds of the one before
 * raises the multiplier by one, otherwise it starts again at one; each reward counts times the
 * multiplier. MaxMultiplier is the highest multiplier reached (0 before any kill). Disable stops
 * the counting.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
	static ScoreManager instance;
	public static ScoreManager Instance { get { return instance; } }

	public float streakTime = 5.0f;

	int totalMissionScore;
	int multiplier;
	int maxMultiplier;
	float lastKillTime;

	public int TotalMissionScore { get { return totalMissionScore; } }
	public int MaxMultiplier { get { return maxMultiplier; } }

	void Awake()
	{
		instance = this;
	}

	public void Scored(int reward)
	{
		if (!enabled)
			return;

		if (multiplier > 0 && Time.time - lastKillTime <= streakTime)
			multiplier++;
		else
			multiplier = 1;
		lastKillTime = Time.time;

		if (multiplier > maxMultiplier)
			maxMultiplier = multiplier;

		totalMissionScore += reward * multiplier;
	}

	public void Disable()
	{
		enabled = false;
	}
}
