/*
 * Missile variant whose hit handling is an area blast instead of the base DamageReceiver lookup.
 * On a hit it hides the mesh, spawns the explosion prefab at the hit point, and sends ApplyDamage
 * to every collider tagged Enemy or Player within explosionRadius. It then destroys itself at
 * once.
 */
using UnityEngine;

public class HighPowerMissileController : MissileController
{

    bool isHit = false;

    public float explosionRadius = 1000f;

	public override void Starter(GameObject target)
	{
		base.Starter(target); 
	}
	
	protected override void TargetHit(Vector3 pos, Quaternion rot, GameObject hitObj)
	{
        transform.GetComponentInChildren<MeshRenderer>().enabled = false;

        Instantiate(explosionPrefab,pos, rot);

        Collider[] collider = Physics.OverlapSphere(pos, explosionRadius);

        foreach (Collider col in collider)
        {
            // Colliders with any other tag are skipped, so scenery inside the radius takes no
            // damage.
            if(col.tag == "Enemy")
            {
                if (isHit == false)
                {
                    isHit = true;
                }

                // SendMessage with default options expects the collider's GameObject to have an
                // ApplyDamage receiver.
                col.SendMessage("ApplyDamage", damage);

            }else if (col.tag == "Player")
            {
                col.SendMessage("ApplyDamage", damage);
            }
        }

        Destroy(gameObject);

	}

	
}
