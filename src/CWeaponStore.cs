/*
 * One weapon offered in the store, as MissionManager.getStoreAndConfig builds it from the weapon
 * data: its name, price and the amount shipped per purchase.
 */
using System;

[Serializable]
public class CWeaponStore
{
	public string name;
	public int price;
	public int shipAmount;
}
