/*
 * One airplane of the player's profile, at its plane index in Player.plane: whether the player
 * owns it.
 */
using System;

[Serializable]
public class PlayerPlane
{
	public bool purchased;
}
