/*
 * Events the pilot video queue reacts to. VideoPlayback keeps them as numbers, with -1 for none,
 * so every value is zero or more.
 */
public enum VideoEvent
{
	INCOMING_MISSILE,
	PLANE_HIT,
	PLAYER_OUTSIDE_MAP,
	TARGET_DESTROYED,
	MISION_COMPLETE
}
