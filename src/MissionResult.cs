/*
 * The result of the mission being flown. Player.NewMission makes one for the chosen mission;
 * GameController records success and a lost airplane, and the debrief fills in the kills, the best
 * kill streak and the armour left before the result is counted and reported.
 */
public class MissionResult
{
	public int missionID;
	public bool success;
	public bool lostAirplane;
	public int enemiesDestroyed;	// percent of the mission's enemies
	public int killstreak;			// highest score multiplier reached
	public int remainingArmour;		// percent of the airplane's life left
}
