/*
 * Takes the damage of bullets, missiles and bombs for an enemy or target and counts its death.
 * ApplyDamage lowers hitPointsLeft and the enemy's life bar. When the hit points run out, once:
 * the AI is told and switched off, the kill is scored, the mission is told (TargetDestroyed for
 * one of its targets, EnemyKilled otherwise), the HUD shows it and the enemy camera is detached.
 * Then the object dies: through its CustomDeath (debris or sinking) when it has one, otherwise
 * with the explosion prefab, its mesh hidden and its collider off, and is destroyed a moment later.
 */
using UnityEngine;

public class DamageReceiver : MonoBehaviour
{
	public float hitPoints;
	public bool isMissionTarget;
	public Transform explosion;

	[HideInInspector]
	public float hitPointsLeft;
	[HideInInspector]
	public CustomDeath customDeath;
	[HideInInspector]
	public Renderer objRenderer;
	[HideInInspector]
	public EnemyAI ai;

	/// <summary>
	/// Seconds a plain death keeps the object, so that the enemy camera's death shake (half a
	/// second, then one more before its object goes) ends before the object is destroyed.
	/// </summary>
	const float plainDeathTime = 2.0f;

	bool dead;

	void Awake()
	{
		hitPointsLeft = hitPoints;
	}

	void Start()
	{
		customDeath = GetComponent<CustomDeath>();
		objRenderer = gameObject.GetComponentInChildren<Renderer>();
		ai = GetComponent<EnemyAI>();
	}

	// Gone from the scene: EnemyLabel, which keeps the enemies it found, lets it go.
	void OnDestroy()
	{
		if (EnemyLabel.Instance)
			EnemyLabel.Instance.RemoveEnemy(gameObject);
	}

	public void ApplyDamage(float damage)
	{
		if (dead)
			return;

		hitPointsLeft -= damage;
		if (hitPointsLeft < 0)
			hitPointsLeft = 0;

		if (ai != null && ai.controller != null)
		{
			ai.controller.SetLifebarValue(hitPoints > 0 ? hitPointsLeft / hitPoints : 0);
		}

		if (hitPointsLeft <= 0)
		{
			Die();
		}
	}

	void Die()
	{
		dead = true;

		if (ai != null)
		{
			ai.Destroyed();
			// AirplaneAI's Destroyed only stops the attack; switched off, the wreck no longer seeks
			// and engages the player.
			ai.enabled = false;
			GameController.Instance.ScoreEnemy(ai);
		}

		// Targets are taken from the mission's list rather than isMissionTarget, because the
		// mission also adds MissionTargets that are not flagged.
		Mission mission = MissionManager.Instance.CurrentMission;
		if (mission.targets.Contains(this))
		{
			mission.TargetDestroyed(this);
		}
		else
		{
			GameController.Instance.EnemyKilled();
		}

		HUD.Instance.TargetDestroyed();

		if (ai != null && ai.controller != null)
		{
			ai.controller.DetachCamera();
		}

		if (customDeath != null)
		{
			customDeath.Die(ai != null ? ai.velo : 0);
		}
		else
		{
			if (explosion != null)
			{
				Instantiate(explosion, transform.position, transform.rotation);
			}

			if (objRenderer != null)
			{
				objRenderer.enabled = false;
			}

			if (collider != null)
			{
				collider.enabled = false;
			}

			Destroy(gameObject, plainDeathTime);
		}
	}
}
