/*
 * Kind of a mission. Only DEFEND changes behaviour: an escorted follower reaching its goal wins it
 * (MissionManager.FollowerArrived). The text shown for a mission comes from Mission.typeText.
 */
public enum MissionType
{
	ATTACK,
	DEFEND
}
