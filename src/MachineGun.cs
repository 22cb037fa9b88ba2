using UnityEngine;
using System.Collections;

/// <summary>
/// Fires the player's machine gun: G down starts, G up stops. Starting activates the airplane's
/// cannon transforms, plays the looped gun audio and runs a coroutine that pulls bullets from
/// AmmoPool at each cannon's position and rotation.
/// </summary>
public class MachineGun : MonoBehaviour 
{
	public int originalClips;
	private AudioSource gunAudio;
	
	public float fireRate = 20;
	public float accuracy = 0.2f;
	public int bulletsPerClip = 40;
	public int clips = 20;
	public float reloadTime = 0.5f;
	
	private int bulletsLeft;
	private Transform[] canonPositions;

    public int BulletsLeft { get { return bulletsLeft; } }
	
	Touch mgunTouch;
	float spriteCoefficient;
	Rect mgunArea;
	
	void Start () 
	{
		gunAudio = transform.Find("MachinegunAudio").GetComponent<AudioSource>();
		if (!StateKeeper.Instance.SoundOn) gunAudio.mute = true;
		
		// Ammo counters are set from inspector values; the cannon points come from PlaneManager's
		// current airplane and start hidden.
		bulletsLeft = bulletsPerClip;
		originalClips = clips;
		canonPositions = PlaneManager.Instance.Airplane.cannonPos;
		
		for (int i = 0; i < canonPositions.Length; i++)
			canonPositions[i].gameObject.SetActive(false);
	}
	
	void Update () 
	{       
        if (Input.GetKeyDown(KeyCode.G)) StartShooting();
        else if (Input.GetKeyUp(KeyCode.G)) StopShooting();
	}
	
	public void StartShooting()
	{
		for (int i = 0; i < canonPositions.Length; i++)
			canonPositions[i].gameObject.SetActive(true);
		
		gunAudio.Play ();
		StartCoroutine("Fire");
	}
	
	public void StopShooting()
	{
		for (int i = 0; i < canonPositions.Length; i++)
			canonPositions[i].gameObject.SetActive(false);
		
        gunAudio.Stop();
        StopCoroutine("Fire");
	}
	
	IEnumerator Fire()
	{
		// One wait follows every single shot, so cannons fire in turn and the total is fireRate
		// bullets per second; at 20 that is one shot every 0.05 seconds.
		float timeBetweenFires = 1 / fireRate;
		while (true)
		{
			for (int i = 0; i < canonPositions.Length; i++)
			{
				AmmoPool.Instance.PopPlayerBullet(
					canonPositions[i].position, 
					canonPositions[i].rotation);
				
				yield return new WaitForSeconds(timeBetweenFires);
			}
		}
	}
}
