/*
 * Spins the object each physics step by direction times speed, in degrees per second.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour {
  public float speed;
  public Vector3 direction;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
	  transform.Rotate(direction * speed * Time.deltaTime);
	}
}
