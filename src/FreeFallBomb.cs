/*
 * A bomb steered toward a fixed ground point. StartUp stores the point and speed, places camObj
 * camHeigth above the point facing down, and deactivates the previous bomb's camera. Each physics
 * step turns the bomb toward the point and moves it forward. Impact runs once, when the bomb drops
 * below y 0.5, comes within 1 unit, or touches any trigger. It damages Enemy-tagged colliders and
 * removes the bomb and camera 2 seconds after the explosion spawns.
 */
using UnityEngine;
using System.Collections;

public class FreeFallBomb : MonoBehaviour {
	public Transform explosionPref;
	public Transform camObj;
	public int camHeigth;
	public float explosionRadius;
	public int damage;
	
	public float rotationSpeed;
	
	float g;
	float speed;
	Vector3 target;
	bool exploded=false;
	
	public static FreeFallBomb lastActive;
	// Use this for initialization
	void Start () {
		g = -Physics.gravity.y;
	}
	
	
	public void StartUp(Vector3 tgt, float speed)
	{
		target = tgt;
		this.speed = speed;
		camObj.parent = null;
		camObj.transform.position = target;
		camObj.transform.position += Vector3.up * camHeigth;
		camObj.eulerAngles = new Vector3(90, 0, 0);
		
		if (lastActive)
		{
			lastActive.camObj.gameObject.SetActive(false);
		}
		lastActive = this;
	}

	void FixedUpdate()
	{
		if (exploded) return;
		
		//rotate bomb towards the target
		Vector3 dist = target - transform.position;
		Quaternion lookAt = Quaternion.LookRotation(dist);
		// The Slerp fraction sets the turn rate: rotationSpeed 5 with a 0.02 step closes 10% of
		// the remaining angle per step.
		transform.rotation = Quaternion.Slerp(transform.rotation, lookAt, Time.deltaTime * rotationSpeed);
		
		transform.Translate( Vector3.forward * speed * Time.deltaTime);
		
		if (transform.position.y < 0.5f || Vector3.Distance(transform.position, target) < 1) 
			Impact();
		
	}
	
	void OnTriggerEnter()
	{
		Impact();
	}
	
	void Impact()
	{
		if (exploded) return;
		
		exploded = true;
		
		Vector3 pos = transform.position;
		pos.y -= 5;
		Collider[] radiusObjs = Physics.OverlapSphere(pos, explosionRadius);
		
		for (int i=0; i<radiusObjs.Length; i++)
		{
			if (radiusObjs[i].CompareTag("Enemy"))
			{
				
				radiusObjs[i].gameObject.GetComponent<DamageReceiver>().ApplyDamage(damage);
				
			}
		}		
		
		StartCoroutine("Detonate");
	}
	
	IEnumerator Detonate()
	{
		Instantiate(explosionPref, transform.position, transform.rotation);	
		yield return new WaitForSeconds(2);
		Destroy(camObj.gameObject); 
		Destroy(gameObject);			
	}
}
