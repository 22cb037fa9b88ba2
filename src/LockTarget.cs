/*
 * Marks the enemies ahead of the player and locks the ones the current missile can be guided to.
 * Every frame each "Enemy"-tagged enemy that is alive, within maxDist, on screen and inside the
 * maxAngle cone ahead of the player gets a LockedInfo slot with a marker sprite over it. An enemy
 * whose kind fits the current missile's targetType (any kind for NONE) and that stays inside the
 * narrower lockAngle cone for lockTime is locked, nearest first: one in single mode, up to the
 * missile's hitableAmount in multi mode. A locked enemy shows the lock ring, its life bar under
 * the marker and its camera; it is unlocked when it leaves the lock cone. NearestTarget and
 * LockedEnemies hand the locks to the weapons.
 */
using UnityEngine;
using System.Collections.Generic;

public class LockTarget : MonoBehaviour
{
	static LockTarget instance;

	public static LockTarget Instance
	{
		get { return instance; }
	}

	public float maxDist = 3000;
	/// <summary>
	/// Full width in degrees of the cone ahead of the player in which enemies are marked.
	/// </summary>
	public float maxAngle = 60;
	/// <summary>
	/// Full width in degrees of the cone in which marked enemies can be locked.
	/// </summary>
	public float lockAngle = 30;
	public float lockTime = 0.7f;
	public int slots = 8;
	public string markerSprite = "target.png";
	public string lockSprite = "lock.png";
	/// <summary>
	/// Size of the marker and the lock ring as a proportion of the screen height.
	/// </summary>
	public float markerSize = 0.06f;
	public Color lockColor = Color.red;

	List<LockedInfo> infos = new List<LockedInfo>();
	/// <summary>
	/// Seconds each slot's enemy has been lockable without a break, by slot index.
	/// </summary>
	List<float> lockableTime = new List<float>();
	bool multi;
	float half;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		UIToolkit layer = UIManager.Instance.uiGameplay;
		float size = markerSize * Screen.height;
		half = size * 0.5f;

		for (int i = 0; i < slots; i++)
		{
			LockedInfo info = new LockedInfo();

			info.sprite = layer.addSprite(markerSprite, 0, 0);
			info.sprite.setSize(size, size);
			info.sprite.centerize();
			info.sprite.hidden = true;

			info.lockspt = layer.addSprite(lockSprite, 0, 0);
			info.lockspt.setSize(size, size);
			info.lockspt.hidden = true;

			// Far in the past, so the first Lock is not refused by the relock delay.
			info.timeUnlocked = -1000;

			infos.Add(info);
			lockableTime.Add(0);
		}
	}

	void Update()
	{
		if (AirplaneMotion.Instance == null || Camera.main == null)
			return;

		Transform player = AirplaneMotion.Instance.transform;
		Camera cam = Camera.main;
		CAmmoContainer missile = AirplaneCombat.Instance.CurrentMissile;

		// Slots of enemies that died, vanished or left the view are freed.
		for (int i = 0; i < infos.Count; i++)
		{
			if (InUse(infos[i]) && !IsVisible(infos[i].go, player, cam))
			{
				Release(i);
			}
		}

		// Newly visible enemies take free slots; with all slots taken the rest stay unmarked.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int e = 0; e < enemies.Length; e++)
		{
			if (SlotOf(enemies[e]) >= 0 || !IsVisible(enemies[e], player, cam))
				continue;

			int free = SlotOf(null);
			if (free < 0)
				break;

			LockedInfo info = infos[free];
			info.go = enemies[e];
			info.ai = enemies[e].GetComponent<EnemyAI>();
			info.ShowEnemyPos();
			lockableTime[free] = 0;
		}

		// Markers follow their enemies; locked ones stay locked only while lockable.
		int locks = 0;
		for (int i = 0; i < infos.Count; i++)
		{
			LockedInfo info = infos[i];
			if (!InUse(info))
				continue;

			Vector3 screenPos = cam.WorldToScreenPoint(info.go.transform.position);
			info.sprite.pixelsFromBottomLeft((int)(screenPos.y - half), (int)(screenPos.x - half));

			info.lockable = Fits(info.ai, missile) && InCone(info.go, player, lockAngle);
			lockableTime[i] = info.lockable ? lockableTime[i] + Time.deltaTime : 0;

			if (!info.locked)
				continue;

			if (!info.lockable)
			{
				info.Unlock(lockColor);
				continue;
			}

			info.AlignLock();
			info.ai.controller.lifeBarPosition(screenPos, half);
			locks++;
		}

		// Locks the nearest enemies that have been lockable long enough, up to the mode's count.
		int maxLocks = 1;
		if (multi && missile.hitableAmount > 1)
			maxLocks = missile.hitableAmount;

		bool[] refused = new bool[infos.Count];
		while (locks < maxLocks)
		{
			int next = -1;
			float nextDist = Mathf.Infinity;
			for (int i = 0; i < infos.Count; i++)
			{
				LockedInfo info = infos[i];
				if (!InUse(info) || info.locked || !info.lockable || refused[i] || lockableTime[i] < lockTime)
					continue;

				float dist = Vector3.Distance(player.position, info.go.transform.position);
				if (dist < nextDist)
				{
					nextDist = dist;
					next = i;
				}
			}

			if (next < 0)
				break;

			Vector3 screenPos = cam.WorldToScreenPoint(infos[next].go.transform.position);
			if (infos[next].Lock(lockColor, screenPos, half))
			{
				infos[next].ai.controller.lifeBarPosition(screenPos, half);
				locks++;
			}
			else
			{
				refused[next] = true;
			}
		}
	}

	/// <summary>
	/// The locked enemy nearest the player, or null when none is locked.
	/// </summary>
	public GameObject NearestTarget()
	{
		GameObject nearest = null;
		float nearestDist = Mathf.Infinity;

		for (int i = 0; i < infos.Count; i++)
		{
			if (!infos[i].locked || infos[i].go == null)
				continue;

			float dist = Vector3.Distance(AirplaneMotion.Instance.transform.position, infos[i].go.transform.position);
			if (dist < nearestDist)
			{
				nearestDist = dist;
				nearest = infos[i].go;
			}
		}

		return nearest;
	}

	/// <summary>
	/// A new list of the locked enemies, in slot order.
	/// </summary>
	public List<GameObject> LockedEnemies()
	{
		List<GameObject> locked = new List<GameObject>();

		for (int i = 0; i < infos.Count; i++)
		{
			if (infos[i].locked && infos[i].go != null)
			{
				locked.Add(infos[i].go);
			}
		}

		return locked;
	}

	/// <summary>
	/// Unlocks every locked enemy; the markers stay and the lock time starts again.
	/// </summary>
	public void ClearTargets()
	{
		for (int i = 0; i < infos.Count; i++)
		{
			if (infos[i].locked && infos[i].ai != null)
			{
				infos[i].Unlock(lockColor);
			}

			lockableTime[i] = 0;
		}
	}

	public void SetSingleTarget()
	{
		multi = false;
	}

	public void SetMultiTarget()
	{
		multi = true;
	}

	/// <summary>
	/// Frees the slot of an enemy that is dying. Its camera is not turned off here: the enemy's
	/// controller does that itself after its death shake.
	/// </summary>
	public void RemoveTarget(GameObject target)
	{
		int i = SlotOf(target);
		if (i >= 0)
		{
			infos[i].Reset();
			lockableTime[i] = 0;
		}
	}

	/// <summary>
	/// Unlocks and hides everything and stops marking, for the end of the mission.
	/// </summary>
	public void Disable()
	{
		for (int i = 0; i < infos.Count; i++)
		{
			if (InUse(infos[i]))
			{
				Release(i);
			}
		}

		enabled = false;
	}

	/// <summary>
	/// Unlocks the slot's enemy when it is locked and still exists, then empties the slot.
	/// </summary>
	void Release(int i)
	{
		LockedInfo info = infos[i];

		if (info.locked && info.ai != null)
		{
			info.Unlock(lockColor);
		}

		info.Reset();
		lockableTime[i] = 0;
	}

	/// <summary>
	/// Index of the slot holding go, or of the first free slot for null; -1 when there is none.
	/// </summary>
	int SlotOf(GameObject go)
	{
		for (int i = 0; i < infos.Count; i++)
		{
			if (ReferenceEquals(infos[i].go, go))
				return i;
		}

		return -1;
	}

	/// <summary>
	/// A slot stays in use until Reset empties it, also when its enemy was destroyed meanwhile
	/// (a destroyed enemy compares equal to null, an emptied slot holds no reference at all).
	/// </summary>
	bool InUse(LockedInfo info)
	{
		return !ReferenceEquals(info.go, null);
	}

	bool IsVisible(GameObject enemy, Transform player, Camera cam)
	{
		if (enemy == null || !enemy.activeInHierarchy)
			return false;

		DamageReceiver receiver = enemy.GetComponent<DamageReceiver>();
		if (receiver == null || receiver.hitPointsLeft <= 0)
			return false;

		if (Vector3.Distance(player.position, enemy.transform.position) > maxDist)
			return false;

		if (!InCone(enemy, player, maxAngle))
			return false;

		Vector3 viewPos = cam.WorldToViewportPoint(enemy.transform.position);
		return viewPos.z > 0 && viewPos.x >= 0 && viewPos.x <= 1 && viewPos.y >= 0 && viewPos.y <= 1;
	}

	bool InCone(GameObject enemy, Transform player, float angle)
	{
		return Vector3.Angle(player.forward, enemy.transform.position - player.position) <= angle * 0.5f;
	}

	/// <summary>
	/// Only an enemy with an AI and a camera controller can be locked, since the lock turns that
	/// camera on.
	/// </summary>
	bool Fits(EnemyAI ai, CAmmoContainer missile)
	{
		if (ai == null || ai.controller == null)
			return false;

		return missile.targetType == TargetType.NONE || ai.type == missile.targetType;
	}
}
