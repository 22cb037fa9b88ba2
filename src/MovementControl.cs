/*
 * The flight control schemes a player can pick; StateKeeper.MMControl holds the chosen one and
 * saves it as its number.
 */
public enum MovementControl
{
	TouchPad,
	Accelerometer,
	GamePad,
	LeftStick
}
