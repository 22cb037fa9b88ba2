using UnityEngine;
using System.Collections;

/// <summary>
/// Flies the player's rigidbody: each frame reads yaw and pitch from accelerometer or touch
/// joystick as StateKeeper selects, eases released input back toward zero and halves the aim
/// sensitivity when a forward ray hits the aim-assist layers. Each physics step, once IsStart is
/// true, sets the velocity to throttle along the plane's forward axis and either rotates by the
/// input or auto-levels the roll. Throttle starts at the airplane's speed; StartBoost and StopBoost
/// run a READY, BOOSTING, FADING, COOLDOWN state machine that ramps throttle and camera field of
/// view up and back down.
/// </summary>
public class MoverController : MonoBehaviour
{
	private static MoverController instance;
	public static MoverController Instance
	{
		get { return instance; }
	}
	
	private bool isStart = false;
	public bool IsStart {
        get { return isStart; } 
        // Until the game starts the body is kinematic, so physics does not move it.
        set { isStart = value; rigidbody.isKinematic = !value; }
	}
	
    private bool invertY;
	private float yaw = 0;	
	public float Yaw { get { return yaw; } }
	
	private float pitch = 0;
	public float Pitch { get { return pitch; } }

    private float lastYaw;
    private float lastPitch;
			
	public float throttle = 0;	
	private float lastThrottle;
	private Vector3 moveDirection = Vector3.zero;
	
	private int easing = 1;
    private float easingFactor;

    private Vector3 jsInitPos;
	private Rect jsMoveArea;
    private Vector2 pos;	
    private Vector2 size;
	
    private float deltaAim = 0.2f;
    private float aimSensitivity;
	private float currentSensitivity;

    private float agility;
        
    private float normalSpeed;
    private float maxBoost;
	
    private float zRotation;
	
	// Boost Stuffs
	private float boostTime;
	private float boostCooldown;
	
	enum BoostStates
	{ 
		READY, 
		BOOSTING, 
		FADING,
		COOLDOWN
	}
	private BoostStates boostState;
		
	public LayerMask aimAssistMask;	
	public LayerMask detectCollision;
	
	Sprite joystickSprite;	
	public AudioClip boostAudio;
	
	public ScreenInput screenInput;
	VirtualJoystickRegion joystick;
	Camera[] cameras;
	AudioSource _audio;		
	RaycastHit hit;
	
	// Use this for initialization
	void Awake()
	{
		if (instance != null)
			return;
		
		instance = this;
	}	
	
	void Start () 
	{       
		moveDirection = transform.TransformDirection(Vector3.forward);		
        currentSensitivity = StateKeeper.Instance.Sensitivity;        
		
		Airplane airplane = PlaneManager.Instance.Airplane;
		
		// Get the speed and boost speed
		throttle = airplane.speed;
		normalSpeed = airplane.speed;
		maxBoost = airplane.boostSpeed;
		agility = airplane.agility;
		
		// Get boost times
		boostTime = airplane.boostTime;
		boostCooldown = airplane.boostCooldown;
		boostState = BoostStates.READY;
        invertY = StateKeeper.Instance.invertY;
		
		FollowAirplane.Instance.GetCameras(ref cameras);		
		
		_audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update()
	{
		lastYaw = yaw;
        lastPitch = pitch;
		switch(StateKeeper.Instance.MMControl)
		{
			case MovementControl.Accelerometer:
				yaw = GameInput.Instance.horizontal;
				pitch = GameInput.Instance.vertical;
				break;
			case MovementControl.TouchPad:
				yaw = VirtualJoystickRegion.VJRnormals.x;
				pitch = VirtualJoystickRegion.VJRnormals.y;
				break;
			default:
				yaw = GameInput.Instance.horizontal;
				pitch = GameInput.Instance.vertical;
				break;
		}
        if(invertY) pitch = -pitch;

        easingFactor = easing * Time.deltaTime;
		// When input returns exactly to zero, the last value decays by easing times deltaTime per
		// frame instead of snapping; 0.5 with a 0.02 step becomes 0.48, until it reaches 0.08 or
		// less.
		if (yaw == 0 && Mathf.Abs (lastYaw) > 0.08f)
            yaw = lastYaw > 0 ?lastYaw - easingFactor : lastYaw + easingFactor;
		
        if (pitch == 0 && Mathf.Abs (lastPitch) > 0.08f)
            pitch = lastPitch > 0 ? lastPitch - easingFactor : lastPitch + easingFactor;
		
        #region Aiming at enemy
        RaycastHit hit;
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        currentSensitivity = StateKeeper.Instance.Sensitivity;
        // Aim sensitivity is reset every frame and only halved while the plane points at something
        // on aimAssistMask.
        if (Physics.Raycast(transform.position, forward, out hit, Mathf.Infinity, aimAssistMask))
            currentSensitivity = StateKeeper.Instance.Sensitivity * 0.5f;
        #endregion
	}
	
	void FixedUpdate() 
	{
        if (!isStart) return;

	    Vector3 move = Vector3.zero;
			
		// Forwards
		moveDirection = transform.TransformDirection(Vector3.forward);
		// Throttle is used directly as speed, so velocity is overwritten each step rather than
		// accelerated.
		rigidbody.velocity = throttle * transform.forward;
		
		zRotation = transform.rotation.eulerAngles.z;
		zRotation = Mathf.Abs(zRotation);
		// Auto-levelling applies only when both inputs are under 0.3 and the roll is more than 5
		// degrees from level.
		if(Mathf.Abs(pitch) < 0.3f && Mathf.Abs(yaw) < 0.3f && zRotation > 5.0f && zRotation < 355.0f)
		{
			// Rolls above 180 increase toward 360 and rolls below 180 decrease toward 0, each at
			// 0.8 times agility degrees per second; 350 climbs toward 355 and stops there.
			if(zRotation >= 180.0f)
				transform.Rotate(Vector3.forward * Time.deltaTime * agility * 0.8f, Space.Self);
			if(zRotation < 180.0f)
				transform.Rotate(-Vector3.forward * Time.deltaTime * agility * 0.8f, Space.Self);
		}
		else
		{
			// Pitch turns around the plane's right axis and yaw around its up axis, scaled by
			// agility and deltaTime, applied in world space.
			move = pitch * transform.right + yaw * transform.up;
			move *= Time.deltaTime * agility;
			moveDirection += move;
			transform.Rotate(move, Space.World);
		}
	}
		
	public void Boost()
	{}	
	
	public void StartBoost()
	{
		// A boost can start from READY, or from FADING after cancelling the fade; during BOOSTING
		// or COOLDOWN the call does nothing.
		if (boostState == BoostStates.READY || boostState == BoostStates.FADING)
		{
			if (boostState == BoostStates.FADING) StopCoroutine("BoostFade");
			
			boostState = BoostStates.BOOSTING;
			StartCoroutine("BoostStart");
		}
	}
	
	public void StopBoost()
	{
		// Releasing only matters during BOOSTING: the fade starts without COOLDOWN, so the boost
		// becomes ready again after fading instead of waiting out the cooldown.
		if (boostState == BoostStates.BOOSTING)
		{
			StopCoroutine("BoostStart");
			StartCoroutine("BoostFade");
		}
	}
	
	public void Bounce(Vector3 pos)
	{
		Vector3 bounce = new Vector3(0, 80, 0);
		// Lifts the plane 80 units and rotates out its pitch around the right axis.
		transform.position += bounce;
		transform.Rotate(Vector3.right * -transform.rotation.eulerAngles.x);
		Camera.main.gameObject.GetComponent<ShakeEffect>().CameraShake(0.5f);
	}
	
	IEnumerator BoostStart()
	{
		if (StateKeeper.Instance.SoundOn)
        {
            _audio.clip = boostAudio;
            _audio.Play();
        }
		PlaneManager.Instance.Airplane.StartBoost();
		
		// The pre-boost throttle is stored here as the level BoostFade ramps back down to.
		lastThrottle = throttle;
		
		while (throttle < maxBoost)
		{
			// Throttle climbs 100 per second and field of view 9 degrees per second, capped at 80,
			// until maxBoost is reached.
			throttle += 100 * Time.deltaTime;
            for (int i = 0; i < cameras.Length; i++)
                if (cameras[i].fov < 80) cameras[i].fov += 9 * Time.deltaTime;
                else cameras[i].fov = 80;

            MovementEffect.Instance.AddSpeed(throttle / maxBoost * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		
		// The last frame can overshoot, so throttle is clamped to maxBoost.
		if (throttle > maxBoost) throttle = maxBoost;
		
		PlaneManager.Instance.Airplane.TrailOn();
		ScreenInput.Instance.GrowBoost(boostTime);
        yield return new WaitForSeconds(boostTime);		
		
		// Reset States
		boostState = BoostStates.COOLDOWN;
		StartCoroutine("BoostFade");
		
    }
	
	// Smoothly reset Cameras FOV and speed
	IEnumerator BoostFade()
	{
		// Entered from StopBoost the state becomes FADING and the boost gauge shrinks over 2
		// seconds; after a full boost COOLDOWN is kept.
		if (boostState != BoostStates.COOLDOWN)
		{
			boostState = BoostStates.FADING;
			ScreenInput.Instance.ShrinkBoost(2);
		}
		
		PlaneManager.Instance.Airplane.EndBoost();
		while (throttle > lastThrottle)
		{
			throttle -= 100 * Time.deltaTime;
            for (int i = 0; i < cameras.Length; i++)
                if (cameras[i].fov > 60) cameras[i].fov -= 9 * Time.deltaTime;
                else cameras[i].fov = 60;

            MovementEffect.Instance.AddSpeed(-throttle / maxBoost * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		
		// After ramping down, throttle is reset to the airplane's normal speed rather than the
		// stored value.
		throttle = normalSpeed;
		
		PlaneManager.Instance.Airplane.TrailOff();
		// Field of view keeps easing to 60 even after throttle has settled; only the first camera
		// is checked to end the loop.
		while (cameras[0].fov > 60)
        {
			for (int i = 0; i < cameras.Length; i++)
				if (cameras[i].fov > 60) cameras[i].fov -= 9 * Time.deltaTime;
				else cameras[i].fov = 60;
			yield return new WaitForEndOfFrame();
		}
		if (boostState == BoostStates.COOLDOWN)
		{
			ScreenInput.Instance.ShrinkBoost(boostCooldown);
        	yield return new WaitForSeconds(boostCooldown);
		}
		
		boostState = BoostStates.READY;
    }
}
