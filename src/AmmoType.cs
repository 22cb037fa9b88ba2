/*
 * What an ammo slot (CAmmoContainer.type) launches: AirplaneCombat.Shoot fires a guided missile at
 * the locked target, drops a bomb or fires an unguided missile. NONE is a slot with no weapon.
 */
public enum AmmoType
{
	NONE,
	GUIDED_MISSILE,
	UNGUIDED_MISSILE,
	BOMB
}
