/*
 * Makes a muzzle flash flicker. Each physics step it gives the object a random uniform X/Y scale
 * between 0.5 and scaleFactor, and a random roll about local Z of up to rotationFactor degrees.
 */
using UnityEngine;

public class MuzzleController : MonoBehaviour {

  public float scaleFactor;
  public float rotationFactor;
  
  private Vector3 startScale;
  private Quaternion startRot;
  
  // Use this for initialization
  void Start () {
	  startScale = transform.localScale;
    startRot = transform.localRotation;
  }
  
  void FixedUpdate () {
	  transform.localScale = startScale;
    transform.rotation = startRot;
    float f = Random.Range(0.5f, scaleFactor);
    float z = Random.Range(0, rotationFactor);
    transform.localRotation = Quaternion.Euler(Vector3.forward * z);
    transform.localScale = new Vector3(f, f, 1);
  }
}
