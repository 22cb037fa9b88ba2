/*
 * One piece of a wreck for CustomDeath: the hidden piece (with a Rigidbody) shown and thrown at
 * death, the explosion prefab that replaces it later, and the push it gets: an impulse along
 * forceDir of force plus the wreck's speed, and a random torque of up to torque about torqueRot.
 * A static piece is shown in place without a push.
 */
using UnityEngine;
using System;

[Serializable]
public class Debris
{
	public GameObject piece;
	public Transform explosion;

	public Vector3 forceDir;
	public float force;

	public Vector3 torqueRot;
	public float torque;

	public bool staticExplosion;
}
