/*
 * Fires the player's weapons from the ammo slots WeaponManager supplies. Start takes the launch
 * points from PlaneManager's plane, spawning it if none exists yet. Shoot spends one round of the
 * current slot, starts its cooldown, and launches a guided missile, a bomb or an unguided missile.
 * NextAmmo and PrevAmmo step to the next non-empty slot and switch LockTarget between single and
 * multi targeting. Q refills every slot, F shoots and comma cycles the ammo.
 */
using UnityEngine;

public class AirplaneCombat : MonoBehaviour
{
	static AirplaneCombat instance;

	public static AirplaneCombat Instance
	{
		get { return instance; }
	}

	public CAmmoContainer[] missiles;
	public float delay;
	public AudioClip switchAmmo;
	public AudioClip noAmmo;

	/// <summary>
	/// mPosId is the launch point for the next missile, and ammoId is the current slot.
	/// </summary>
	int mPosId;
	int ammoId;
	AudioSource weaponAudio;
	MissileController lastCameraMissile;
	Transform[] mPositions;
	LockTarget lockTarget;

	Touch missileTouch;
	Touch ammoChangeTouch;
	Rect missileArea;
	Rect ammoChangeArea;

	/// <summary>
	/// True while a cooldown runs; Shoot refuses to fire until CoolingDown clears it.
	/// </summary>
	bool coolDown;

	public CAmmoContainer CurrentMissile
	{
		get { return missiles[ammoId]; }
	}

	public int CurrentMissileID
	{
		get { return ammoId; }
	}

	void Awake()
	{
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	void Start ()
	{
		lockTarget = LockTarget.Instance;
		weaponAudio = transform.Find("Sounds").GetComponent<AudioSource>();

		if (!StateKeeper.Instance.SoundOn)
		{
			weaponAudio.mute = true;
		}

		missiles = WeaponManager.Weapons;

		mPositions = PlaneManager.Instance.Airplane.missileLaunchPos;
	}

	void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Q))
		{
			for (int i = 0; i < missiles.Length; i++)
			{
				missiles[i].amount = 20;
			}
		}

		if (Input.GetKeyUp(KeyCode.F))
		{
			Shoot();
		}

		if (Input.GetKeyUp (KeyCode.Comma))
		{
			NextAmmo();
		}
	}

	public void NextAmmo()
	{
		weaponAudio.clip = switchAmmo;
		weaponAudio.Play();

		// Targets locked for the old weapon are dropped before switching.
		lockTarget.ClearTargets();

		ammoId++;
		if (ammoId >= missiles.Length)
			ammoId = 0;

		// Skips empty slots for at most one full lap, and falls back to slot 0 if all are empty.
		// For example, amounts {0,5,0} starting from slot 1 pass the empty slots 2 and 0, then
		// stop on 1.
		int i = 0;
		for (; i < missiles.Length && missiles[ammoId].amount == 0; i++)
		{	
			ammoId++;
			
			if (ammoId >= missiles.Length)
				ammoId = 0;
		}

		if (i >= missiles.Length)
			ammoId=0;
		
		if (missiles[ammoId].isMulti)
			lockTarget.SetMultiTarget();
		else
			lockTarget.SetSingleTarget();
	}
	
	public void PrevAmmo()
	{
		weaponAudio.clip = switchAmmo;
		weaponAudio.Play();
	
		lockTarget.ClearTargets();

		ammoId--;
		if (ammoId<0)
			ammoId = missiles.Length-1;

		int i = 0;
		for (; i < missiles.Length && missiles[ammoId].amount == 0; i++)
		{	
			ammoId--;

			if (ammoId<0)
				ammoId = missiles.Length-1;
		}

		if (i >= missiles.Length)
			ammoId=0;

		if (missiles[ammoId].isMulti)
			lockTarget.SetMultiTarget();
		else
			lockTarget.SetSingleTarget();

	}

	public void Shoot()
	{
		// An empty slot or a running cooldown plays the no-ammo sound instead of firing.
		if (CurrentMissile.amount <= 0 || coolDown)
		{
			weaponAudio.clip = noAmmo;
			weaponAudio.Play();
			return;
		}

		CAmmoContainer _megaContainer = CurrentMissile;
		// The round is spent before launch, so it counts even when no target is locked.
		_megaContainer.amount--;

		if (_megaContainer.cooldown > 0)
		{
			CoolDown(_megaContainer.cooldown);
		}
		
		if (_megaContainer.type == AmmoType.GUIDED_MISSILE)
		{
			GameObject nTarget = lockTarget.NearestTarget();
			
			if (nTarget != null)
				FireMissile(nTarget);
			else 
				FireMissile();
		}
		else if (_megaContainer.type == AmmoType.BOMB)
		{
			GameObject nTarget = lockTarget.NearestTarget();
			
			if (nTarget != null)
				DropBomb(nTarget);
			else 
				DropBomb();
		}
		else if (_megaContainer.type == AmmoType.UNGUIDED_MISSILE)
		{
			FireMissile(null);
		}
	}
	
	/// <summary>
	/// Also tells ScreenInput to show the countdown. CoolingDown, started by name, clears the flag
	/// after t seconds.
	/// </summary>
	void CoolDown(float t)
	{
		coolDown = true;
		ScreenInput.Instance.MissileCooldowm(t);
		StartCoroutine("CoolingDown", t);
	}

	System.Collections.IEnumerator CoolingDown(float t)
	{
		yield return new WaitForSeconds(t);
		coolDown = false;
	}

	/// <summary>
	/// Bombs spawn at the plane itself rather than at a launch point, and receive the current
	/// throttle.
	/// </summary>
	void DropBomb(GameObject target)
	{
		Transform miss = Instantiate(CurrentMissile.prefab, transform.position, transform.rotation) as Transform;
		miss.GetComponent<Bomb>().StartUp(target.transform, MoverController.Instance.throttle);
	}
	
	void DropBomb()
	{
		Transform miss = Instantiate(CurrentMissile.prefab, transform.position, transform.rotation) as Transform;
		miss.GetComponent<Bomb>().StartUp(MoverController.Instance.throttle);
	}

	void FireMissile(GameObject tgt)
	{
		Transform miss = Instantiate(CurrentMissile.prefab, mPositions[mPosId].position, transform.rotation) as Transform;
	
		// Launch points are used in turn, so with two points the missiles alternate between them.
		mPosId++;
		if (mPosId >= mPositions.Length)
			mPosId = 0;

		if (miss)
		{
			MissileController mic = miss.GetComponent<MissileController>();
			
			if (mic != null)
			{
				// Marks this plane as the shooter before Starter launches at tgt, or without a
				// target when tgt is null.
				mic.Owner = gameObject;
				mic.Starter(tgt);	
			}
		}
	}

	void FireMissile()
	{
		Transform miss = Instantiate(CurrentMissile.prefab, mPositions[mPosId].position, transform.rotation) as Transform;
			
		mPosId++;
		if (mPosId >= mPositions.Length)
			mPosId = 0;
			
		if (miss)
		{
			MissileController mic = miss.GetComponent<MissileController>();
			
			if (mic != null)
			{
				mic.Owner = gameObject;
				mic.Starter(null);	
			}
		}
	}
}
