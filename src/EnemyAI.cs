/*
 * Base of an enemy's behaviour (AirplaneAI, Bunker). It holds what the rest of the game reads from
 * an enemy: its kind for weapon locks, the reward for killing it, its speed, the layers it treats
 * as ground ahead, its camera and life bar controller and its DamageReceiver. Start calls OnStart
 * and FixedUpdate calls OnFixedUpdate, for subclasses that do not declare those messages
 * themselves. The controller's enemyName is set to the enemy's object name, without "(Clone)".
 */
using UnityEngine;

public abstract class EnemyAI : MonoBehaviour
{
	public TargetType type;
	public int reward;
	public float velo;
	public LayerMask groundTouchMask;
	public EnemyController controller;

	[HideInInspector]
	public DamageReceiver damageReceiver;

	void Start()
	{
		// A subclass that overrides OnStart (Bunker) does not reach the base one, so the controller
		// is named here as well.
		NameController();
		OnStart();
	}

	void FixedUpdate()
	{
		OnFixedUpdate();
	}

	/// <summary>
	/// AirplaneAI calls this from its own Start, which hides the one above.
	/// </summary>
	protected virtual void OnStart()
	{
		NameController();
		damageReceiver = GetComponent<DamageReceiver>();
	}

	protected virtual void OnFixedUpdate()
	{
	}

	/// <summary>
	/// Called once by DamageReceiver when the enemy's hit points run out. The base stops the
	/// per-step behaviour; AirplaneAI stops its attack instead.
	/// </summary>
	public virtual void Destroyed()
	{
		enabled = false;
	}

	/// <summary>
	/// Without a controller set in the prefab, the one on a child (the enemy camera object) is used.
	/// </summary>
	void NameController()
	{
		if (controller == null)
		{
			controller = GetComponentInChildren<EnemyController>();
		}

		if (controller != null)
		{
			controller.enemyName = name.Replace("(Clone)", string.Empty);
		}
	}
}
