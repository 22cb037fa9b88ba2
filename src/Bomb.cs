/*
 * A dropped bomb that falls, then homes onto a target and damages nearby enemies. StartUp with a
 * target places camObj camHeigth above the target looking straight down, deactivates the previous
 * bomb's camera, and calls the speed overload, which starts DropOut. The bomb falls under gravity
 * with the aircraft's velocity for 4 seconds, then homes kinematically in FixedUpdate unless it
 * has no target (free fall, camera off). Any trigger contact runs Impact, and Detonate removes the
 * bomb and its camera 2 seconds after spawning the explosion.
 */
using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour {
	public Transform explosionPref;
	public Transform camObj;
	public int camHeigth;
	public float explosionRadius;
	public int damage;
	float speed;
	Transform target;
	bool follow=false;
	bool freeFall=false;
	bool exploded=false;
	
	public string animName;
	public GameObject animObj;
	
	public AudioClip launchSound;
	public AudioClip explosionSound;
	
	
	static Bomb lastActive;
	// Use this for initialization
	void Start () {
	
	}
	
	public void StartUp(Transform target, float speed)
	{
		this.target = target;
		camObj.parent = null;
		camObj.transform.position = target.position;
		camObj.transform.position += Vector3.up * camHeigth;
		camObj.eulerAngles = new Vector3(90, 0, 0);
		
		if (lastActive)
		{
			lastActive.camObj.gameObject.SetActive(false);
		}
		lastActive = this;
		
		StartUp(speed);
		
	}
	
	public void StartUp(float speed)
	{
		// A launch speed of 100 becomes 80 here; DropOut replaces it with the aircraft throttle
		// once homing starts.
		this.speed = speed * 0.8f;
		if (target == null)
		{
			camObj.gameObject.SetActive(false);
			freeFall = true;
		}
		
		StartCoroutine("DropOut");	
	}
	
	IEnumerator DropOut()
	{
		audio.clip = launchSound;
		audio.Play();
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		rigidbody.velocity = MoverController.Instance.rigidbody.velocity;
		
		yield return new WaitForSeconds(0.5f);
		
		animObj.animation.Play(animName);

		yield return new WaitForSeconds(3.5f);
		
		if (!freeFall)
		{
			follow = true;
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
			speed = MoverController.Instance.throttle;
		}	
		
	}
	
	void FixedUpdate()
	{
		if (! follow) return;
		
		transform.LookAt(target);
		transform.Translate( Vector3.forward * speed * Time.deltaTime);
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("Hitted: " + other.name);
		Impact();
	}
	
	void Impact()
	{
		// Several trigger contacts can arrive, and this guard keeps damage and detonation to one.
		if (exploded) return;
		
		exploded = true;
		
		Vector3 pos = transform.position;
		// The damage sphere is centred 5 units below the bomb.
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
