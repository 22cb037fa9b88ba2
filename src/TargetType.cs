/*
 * Kind of an enemy (EnemyAI.type) and kind a weapon can be locked on (CAmmoContainer.targetType):
 * planes are AIR, bunkers, vehicles and ships GROUND. A weapon with NONE takes any kind.
 */
public enum TargetType
{
	NONE,
	AIR,
	GROUND
}
