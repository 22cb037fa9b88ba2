// The weapon, bullet and enemy prefabs the mission scenes use, built once.
using UnityEngine;

public static class CombatPrefabs
{
	// The prefab fired by weapon i of the catalogue (none until the mission scenes are built).
	public static Transform Weapon(int i) { return null; }
}
