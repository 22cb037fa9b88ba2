/*
 * Lets a hit object show an impact effect by spawning its hitParticle prefab and triggering that
 * prefab's particle emitter.
 */
using UnityEngine;

public enum HitNames 
{
	enemyShip, playerShip, scenario, enemyAirplane
}

public class HitableObject : MonoBehaviour 
{
	public HitNames hitName;
	public Transform hitParticle;
		
	public void Hit (RaycastHit hit)
	{
		// The effect is rotated so its up axis follows the surface normal; the position-only
		// overload below leaves it unrotated.
		Transform trans = Instantiate(hitParticle, hit.point, Quaternion.FromToRotation(Vector3.up,hit.normal)) 
									as Transform;
		trans.GetComponent<ParticleEmitter>().Emit();
	}
	
	public void Hit (Vector3 pos)
	{
		Transform trans = Instantiate(hitParticle, pos, Quaternion.identity) 
									as Transform;
		trans.GetComponent<ParticleEmitter>().Emit();
	}
}
