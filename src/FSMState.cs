/*
 * One state of an enemy plane's state machine (AirplaneAI). AirplaneAI calls OnInit once at start,
 * OnFixedUpdate every physics step while the state is current, and OnExit when it leaves the state
 * for a manoeuvre. A state that has nothing to do in a step, such as State_Maneuvering whose
 * manoeuvre steers by itself, keeps these as they are.
 */
using UnityEngine;

public abstract class FSMState : MonoBehaviour
{
	public virtual void OnInit()
	{
	}

	public virtual void OnFixedUpdate()
	{
	}

	public virtual void OnExit()
	{
	}
}
