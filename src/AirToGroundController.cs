/*
 * Adds splash damage to the base missile's hit handling, then hides the missile model and pulls
 * the camera back. Only the newest instance's camera survives, because Awake destroys the camObj
 * of the instance stored in lastActive.
 */
using UnityEngine;

public class AirToGroundController : MissileController
{
	public static AirToGroundController lastActive;
	
	public GameObject camObj;
	public GameObject missile;
	public float explosionRadius=150;
	
	protected override void Awake()
	{
		base.Awake();	
		
		if (lastActive)
			Destroy(lastActive.camObj);
		
		lastActive = this;
	}
	
	
	public override void Starter(GameObject target) 
	{
		base.Starter(target);
	}	
	//method called when destruction
	protected override void TargetHit(Vector3 pos, Quaternion rot, GameObject hitObj)
	{
		base.TargetHit(pos, rot, hitObj);
		Collider[] radiusObjs = Physics.OverlapSphere(pos, explosionRadius);
		
		for (int i=0; i<radiusObjs.Length; i++)
		{
			// The directly struck object is skipped, so this loop only damages other Enemy-tagged
			// colliders within explosionRadius, using the inherited damage value.
			if (radiusObjs[i].CompareTag("Enemy") && radiusObjs[i].gameObject!=hitObj)
				radiusObjs[i].SendMessage("ApplyDamage",damage);
		}
		
		missile.SetActive(false);
		if (camObj)
		{	
			// Moves the camera 80 units back along its parent's z axis, widening the view of the
			// impact.
			camObj.transform.localPosition-= Vector3.forward*80;
		}
	}
	

}
