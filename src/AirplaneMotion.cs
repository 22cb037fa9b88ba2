/*
 * Drives the visible player airplane: each physics step it eases toward the physics body driven by
 * MoverController and banks and shifts the airplane model from the yaw input. Start copies stats
 * from PlaneManager's Airplane, parents the PlaneManager object under this one and moves the
 * damage particle systems onto the model so they bank with it. Collisions and ApplyDamage lower
 * life, escalating from timed smoke to constant smoke and fire, and at zero spawn an explosion,
 * notify GameController, freeze the controller, camera and HUD, and deactivate this object.
 */
using UnityEngine;
using System.Collections;

public class AirplaneMotion : MonoBehaviour 
{
	private const float BaseRotateSpeed = 0.17f;
	/// <summary>
	/// Set by the first Awake only; a later instance keeps running but is not reachable through
	/// Instance.
	/// </summary>
	private static AirplaneMotion instance;
	public static AirplaneMotion Instance
	{
		get { return instance; }
	}
	
	public GameObject target;
	private Transform animatedFollower;
	public float damp;
		
	[HideInInspector]
	public float boostSpeed;
	
	public bool isEnabled = true;	
	public float life = 100;
	public int damage = 1;
	GameObject water;
	
	public int indexplane;
	public Component[] wheels;
	public Transform explosion;
	public Transform waterExplosion;
	public ParticleSystem damageSmoke;
	public ParticleSystem damageFire;
	public ParticleSystem metalHit;
	public ParticleSystem groundHitParticle;
	public AudioSource groundHitSound;
	private float smokeTime;
	private bool isEmitting;
	public Vector3 hitParticleRange;
	private Vector3 range;
	
	public float maxSpeed = 375f;
	public float decolaVelo = 1.35f;
	public float pousaVeloMin = 2.6f;	
	private float drag;
	private float lift; 
	private float speed = 0f;
	private float altitude;
	
	private float spriteCoefficient = 1;
	public bool isLanded = true;
	private float lastThrottle = 0f;
	
	public bool IsStall
	{
        // Counts as a stall whenever the plane is airborne and the controller's throttle, which is
        // its forward speed, is below 75.
        get { return !IsLanded && MoverController.Instance.throttle < 75; }
	}
	public float Drag {
		get { return drag; }
	}
	public float Lift {
		get { return lift; }
	}
	public float Speed {
		get { return speed; }
	}
	public float Altitude {
		get { return altitude; }
	}
	public float Life {
		get { return life; }
	}
	public float LifePercent {
		// Uses totalLife captured in Start, so 50 life left of 100 gives 50.
		get { return life / totalLife * 100; }
	}
	public float LifeNormalized {
		get { return life / totalLife; }
	}
	
	public bool IsLanded {
		get { return isLanded; }
		set { isLanded = value; }
	}
	
	float axisX = 0;
	float axisY = 0;	
	float axisYaw = 0;
	float axisSpeed = 0;
	
	Sprite guiSpeedSprite, guiAimSprite, steadyAim;
	GameObject aimObj;
	
	// Airplane DATA
	float totalLife;
	float agility;	
	
	Rect boostArea;
	Airplane airplane;
	
	void Awake()
	{
		// Only the first instance assigns itself; the audio is muted here when sound is switched
		// off in StateKeeper.
		if (instance != null) return;
		instance = this;
		
		if (!StateKeeper.Instance.SoundOn) audio.mute = true;
	}

	// Use this for initialization
	void Start () 
	{
		airplane = PlaneManager.Instance.Airplane;
		
		Transform pl = PlaneManager.Instance.transform;
		float locZ = airplane.transform.localPosition.z;
		// Moving PlaneManager under this object makes the airplane model follow this transform;
		// the 180-degree Z roll below is the neutral bank that FixedUpdate leans around.
		pl.parent = transform;
		pl.localPosition = Vector3.forward * PlaneManager.Instance.AdjustedVectorPos().z;
		pl.localRotation = Quaternion.Euler (0, 0, 180);		
		
		airplane.StartUpdateParts();
		// The airplane's defense becomes both current and maximum life, so LifePercent starts at
		// 100.
		life = airplane.defense;
		totalLife = life;
		
		animatedFollower = airplane.transform;		
		animatedFollower.Rotate(0, 0, 180, Space.Self);		
		
		maxSpeed = airplane.speed;
		boostSpeed = airplane.boostSpeed;
		agility = airplane.agility;
		
		// Re-parenting the effects to the model keeps smoke, fire and hit sparks attached as the
		// model rolls and shifts sideways.
		damageSmoke.transform.parent = animatedFollower.transform;
		damageFire.transform.parent = animatedFollower.transform;
		groundHitParticle.transform.parent = animatedFollower.transform;
		metalHit.transform.parent = animatedFollower.transform;
		
		water = GameObject.Find("water");	
		MoverController.Instance.IsStart = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// For debugging sake
		if (Input.GetKeyUp(KeyCode.F10)) ApplyDamage(25);		
		if (Input.GetKeyDown(KeyCode.U)) MetalHit();
	}
	
	void FixedUpdate () 
	{
		// The visible plane trails the physics target by a damp-scaled lerp in position but copies
		// its rotation exactly.
		transform.position = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime * damp);
		transform.rotation = target.transform.rotation;		
		
		speed = MoverController.Instance.rigidbody.velocity.magnitude;
		lastThrottle = MoverController.Instance.throttle;
		// Speed and throttle are still sampled before this return, so they stay current while the
		// controller has not started.
		if (!MoverController.Instance.IsStart) return;	
	
		float z = 180;
		float axisY = MoverController.Instance.Yaw;
		float absAxisY = Mathf.Abs(axisY);
		// Bank angle is 180 minus 50 per unit of yaw; yaw 1 gives 130, and yaw 2 would give 80,
		// which the clamp below lifts to 120.
		if (absAxisY > 0.01f)
			 z = 180-axisY*50;

		if (z <= 120)
		    z = 120;
		else if (z >= 240)
		    z = 240;

		
		animatedFollower.localEulerAngles = Vector3.Lerp(animatedFollower.localEulerAngles, new Vector3(0, 0, z), 0.1f * agility * Time.deltaTime);
		// The model also slides sideways and dips with yaw: yaw 1 eases it toward (6, -2, 0) in
		// local space, both lerps scaled by agility.
		animatedFollower.localPosition = Vector3.Lerp(animatedFollower.localPosition, new Vector3(axisY * 6, -absAxisY * 2, 0), 0.05f * agility * Time.deltaTime);		
	}
	
	void UpdateSound()
	{
		if (MoverController.Instance.throttle != lastThrottle) {
			audio.pitch = MoverController.Instance.throttle * 3;
			audio.volume = 9 + MoverController.Instance.throttle;		
			}
			
		if (Speed > 0 && (!audio.isPlaying))
			audio.Play ();
		else if (Speed <= 0)
			audio.Stop ();
	}
	
	
	///////////////////////
	// Collision things
	///////////////////////	
	public void OnCollisionEnter(Collision other)
	{
		// The controller is bounced up before damage is applied, so the position change happens
		// even on a fatal hit.
		MoverController.Instance.Bounce (other.contacts[0].point);
		// Terrain or water deals damage equal to the remaining life, which is always fatal;
		// anything else costs half of the total life.
		if (other.collider.CompareTag("Terrain") || other.collider.CompareTag ("water"))
			ApplyDamage(life); // Destroy the airplane
		else
			PlaneHit();
	}	
	public void	OnCollisionRayCast(Collider other){
		if (other.CompareTag("Terrain") || other.CompareTag ("water"))
			ApplyDamage(life); // Destroy the airplane
		else
			PlaneHit();
	}
	public void ApplyDamage(float damage)
	{
		// Early return makes hits after death do nothing, so the death sequence below runs once.
		if (life <= 0)
			return;		
		
		life -= damage;
		HUD.Instance.PlayerDamaged();
		FollowAirplane.Instance.CameraShake(0.5f);
		
		// The louder pilot message plays once life drops below half of the total life.
		if (life < totalLife * 0.5f)
			PilotMessages.Instance.PlayMessage(PilotMessages.Message.PLANE_HIT_HARD);
		else 
			PilotMessages.Instance.PlayMessage(PilotMessages.Message.PLANE_HIT);
		
		if (life <= 0)
		{
			life = 0;
            Instantiate(explosion, transform.position, transform.rotation);
			GameController.Instance.Dead();
			
			MoverController.Instance.enabled = false;
			FollowAirplane camera =  FollowAirplane.Instance;
			camera.enabled = false;
			// The detached camera is pushed 200 up and 400 back in its own space to frame the
			// explosion.
			camera.transform.Translate(new Vector3 (0, 200, -400), Space.Self);
			HUD.Instance.Disable();
			gameObject.SetActive(false);
		}
		if (life < 90)
		{
			// At 25 or less the timed smoke coroutine is stopped and smoke and fire play with no
			// end time.
			if (life <= 25)
			{
                StopCoroutine("Smoking");
			    damageSmoke.Play ();            
				damageFire.Play ();
			}
			else 
			{
				// The parameter, not the damage field, decides the smoke time: a hit of 25 on 100
				// life leaves 75 and adds 5 seconds, a hit of 10 adds 0.5.
				if (damage > 10) AddSmoke(5.0f);
				else AddSmoke(0.5f);
			}
		}

	}
	
	/// <summary>
	/// Extra time is added to the shared smokeTime; when Smoking already runs it only extends the
	/// current emission.
	/// </summary>
	private void AddSmoke(float t)
	{
		smokeTime += t;
		if (isEmitting)
			return;
		
		isEmitting = true;
		StartCoroutine("Smoking");
	}
	
	IEnumerator Smoking()
	{
		damageSmoke.Play ();
		
		float timer = 0.0f;
		// smokeTime is re-read each frame, so AddSmoke calls made during the loop lengthen it.
		while (timer < smokeTime)
		{
			timer += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		smokeTime = 0.0f;
		damageSmoke.Stop ();
		isEmitting = false;
	}
	
	public void PlaneHit()
	{
		ApplyDamage (totalLife * 0.5f);
		groundHitSound.Play();
	}
	
	public void MetalHit()
	{
		// Each axis gets an independent random offset within plus or minus hitParticleRange, so
		// sparks appear at a varied point on the model.
		range.x = Random.Range(-hitParticleRange.x, hitParticleRange.x);	
		range.y = Random.Range(-hitParticleRange.y, hitParticleRange.y);
		range.z = Random.Range(-hitParticleRange.z, hitParticleRange.z);	
		
		metalHit.transform.localPosition = range;
		metalHit.Play();
	}

    IEnumerator HitSmoke()
    {
        damageSmoke.Play();
        yield return new WaitForSeconds(groundHitParticle.duration);
        damageSmoke.Stop();
    }
	
	public void ResetPlanePosition()
	{
		// Restores the neutral 180-degree roll used by the banking code.
		animatedFollower.localRotation = Quaternion.Euler(0, 0, 180);
		airplane.enabled = false;
		airplane.ResetAnimatedParts();
	}
}
