/*
 * Enemy missile. It flies as the player's guided missile does (MissileController): it speeds up
 * from the launching plane's speed to maxSpeed, homes on its target until minAimDistance, and
 * explodes on what its cast strikes, or vanishes when its lifetime is over. Starter takes the
 * launch speed from the enemy instead of the player's plane. A hit on the player (its hitbox,
 * tagged "DestructiveCollider", or its "Player"-tagged body) damages the player's plane.
 */
using UnityEngine;

public class MissileControllerAI : MissileController
{
	public void Starter(GameObject target, float speed)
	{
		if (!isFreeFlight)
		{
			this.target = target;
		}

		currentSpeed = speed;
		sqrMinAimDistance = minAimDistance * minAimDistance;
		stop = false;

		audio.Play();
		StartCoroutine("LifeControl");
		StartCoroutine(SpeedRaise());
	}

	protected override void TargetHit(Vector3 pos, Quaternion rot, GameObject hitObj)
	{
		if (hitObj.CompareTag("DestructiveCollider") || hitObj.CompareTag("Player"))
		{
			AirplaneMotion.Instance.ApplyDamage(damage);
			AirplaneMotion.Instance.MetalHit();
		}
	}
}
