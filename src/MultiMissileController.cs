/*
 * Carrier missile that takes the owner's speed and flies toward its target at 1.5 times that
 * speed. After dispatchTime seconds CarryFurther stops it and spawns amount cartridge missiles
 * around its position. Each cartridge gets the same owner and a target taken round-robin from
 * LockTarget's locked enemies, and then the carrier is destroyed. Hitting anything in mask before
 * then destroys the carrier without spawning anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MultiMissileController : MissileController
{
	public Transform cartrigePrefab;
	
	public int amount;
	
	public float dispatchTime;

	/// <summary>
	/// This empty Awake runs in place of the base one, so no explosion object is pre-spawned for
	/// the carrier.
	/// </summary>
	void Awake()
	{
	}
	
	public override void Starter( GameObject target ) 
	{
		this.target = target;
		currentSpeed = airplaneMotion.Speed; 
		
		audio.Play();
		StartCoroutine("CarryFurther");
		
		stop = false;
	}
	
	void FixedUpdate()
    {
        if(stop)
            return;
		
		
		Vector3 lastPos = transform.position;
        transform.Translate( Vector3.forward * (1.5f * currentSpeed) * Time.deltaTime );
		
		
        RaycastHit hit;
        if( Physics.CapsuleCast( lastPos, transform.position, 0.2f, transform.forward, out hit, 
						(transform.position - lastPos).magnitude, (int) mask) )
        {
			StopCoroutine("CarryFurther");
			stop = true;
            Destroy(gameObject);
        }
		
		if(target == null)
			return;
		
        transform.LookAt( target.transform );
    }
	
	IEnumerator CarryFurther()
	{		
		yield return new WaitForSeconds(dispatchTime);
		
		List<GameObject> targets;
		
		targets = LockTarget.Instance.LockedEnemies();
		stop = true;
		
		int i = 0; // amount counter;
		int j = 0; // targets counter;
		
		while(i < amount)
		{	
			
			Transform newMissile = Instantiate(cartrigePrefab, 
			transform.position + new Vector3( Random.Range(-5f, 5f), Random.Range(-5f, 5f), Random.Range(-5f, 5f)),
			transform.rotation) as Transform;
			
			MissileController ctrl = newMissile.GetComponent<MissileController>();
			
			// Wraps the target index for round-robin; for example, 5 cartridges over 2 targets go
			// to targets 0, 1, 0, 1, 0.
			if(j >= targets.Count)
				j = 0;
			
			if(ctrl != null)
			{
				ctrl.Owner = Owner; // garantir que receberá dados do player, para calcular velocidade, etc..
				
				if(targets.Count > 0)
					ctrl.Starter( targets[j] );
				else
					ctrl.Starter( null );
					
				// The target index advances only when the spawned cartridge has a
				// MissileController.
				j++;
			}
			
			i++;
		}		
		Destroy(gameObject);	
	}
	
}
