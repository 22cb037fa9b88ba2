/*
 * Keeps the machine-gun bullets of the player and of the enemies in two pools, so that firing
 * reuses inactive bullets instead of creating new ones. Start fills each pool with its prefab's
 * clones, inactive. Pop takes a free bullet (or clones one more when none is free), activates it
 * and starts it at the given place and heading; Push stops and deactivates it and frees it again.
 * PlayHitSound plays the sound of a bullet striking the player. DestroyBullets removes every
 * bullet at the end of the mission.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmmoPool : MonoBehaviour
{
	static AmmoPool instance;

	public static AmmoPool Instance
	{
		get { return instance; }
	}

	public Transform playerBulletPrefab;
	public Transform enemyBulletPrefab;
	public int playerBullets = 40;
	public int enemyBullets = 40;
	public AudioClip hitSound;

	List<BulletController> freePlayer = new List<BulletController>();
	List<BulletController> freeEnemy = new List<BulletController>();
	List<BulletController> all = new List<BulletController>();
	AudioSource hitAudio;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		hitAudio = GetComponent<AudioSource>();
		if (!StateKeeper.Instance.SoundOn)
		{
			hitAudio.mute = true;
		}

		for (int i = 0; i < playerBullets; i++)
		{
			BulletController b = Create(playerBulletPrefab);
			b.gameObject.SetActive(false);
			freePlayer.Add(b);
		}

		for (int i = 0; i < enemyBullets; i++)
		{
			BulletController b = Create(enemyBulletPrefab);
			b.gameObject.SetActive(false);
			freeEnemy.Add(b);
		}
	}

	public void PopPlayerBullet(Vector3 position, Quaternion rotation)
	{
		Pop(freePlayer, playerBulletPrefab, position, rotation);
	}

	public void PopEnemyBullet(Vector3 position, Quaternion rotation)
	{
		Pop(freeEnemy, enemyBulletPrefab, position, rotation);
	}

	public void PushPlayerBullet(BulletController b)
	{
		Push(freePlayer, b);
	}

	public void PushEnemyBullet(BulletController b)
	{
		Push(freeEnemy, b);
	}

	public void PlayHitSound()
	{
		if (hitSound != null)
		{
			hitAudio.clip = hitSound;
		}

		hitAudio.Play();
	}

	/// <summary>
	/// Bullets already destroyed elsewhere (GameController clears objects tagged "tiro" first) are
	/// skipped.
	/// </summary>
	public void DestroyBullets()
	{
		for (int i = 0; i < all.Count; i++)
		{
			if (all[i] != null)
			{
				Destroy(all[i].gameObject);
			}
		}

		all.Clear();
		freePlayer.Clear();
		freeEnemy.Clear();
	}

	BulletController Create(Transform prefab)
	{
		Transform t = Instantiate(prefab, transform.position, transform.rotation) as Transform;
		BulletController b = t.GetComponent<BulletController>();
		all.Add(b);
		return b;
	}

	void Pop(List<BulletController> free, Transform prefab, Vector3 position, Quaternion rotation)
	{
		BulletController b = null;

		// Bullets destroyed while pooled are dropped from the free list.
		while (b == null && free.Count > 0)
		{
			b = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
		}

		if (b == null)
		{
			b = Create(prefab);
		}

		b.gameObject.SetActive(true);
		b.StartedAt(position, rotation);
	}

	/// <summary>
	/// Only an active bullet is taken back, so a bullet pushed twice in one step (out of range and
	/// hitting something) is freed once.
	/// </summary>
	void Push(List<BulletController> free, BulletController b)
	{
		if (b == null || !b.gameObject.activeSelf)
			return;

		b.stop = true;
		b.gameObject.SetActive(false);
		free.Add(b);
	}
}
