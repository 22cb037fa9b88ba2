/*
 * A weapon goal of a mission read from the missions config: the kind of weapon, how many times it
 * must hit, and the hits it takes to annoy.
 */
using System;

[Serializable]
public class CWeaponTarget
{
	public string weaponType;
	public int requiredAmount;
	public int hitsToAnnoy;
}
