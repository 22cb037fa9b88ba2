/*
 * Plays the assigned particle system when a trigger collider whose tag is in the tags list enters;
 * other tags are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleOnTrigger : MonoBehaviour {
  public ParticleSystem particle;
  public List<string> tags;
  
  // Use this for initialization
  void Start () {
    
  }
  
  // Update is called once per frame
  void Update () {
    
  }
  
  void OnTriggerEnter(Collider other) {
    if(tags.Contains(other.tag)) {
      particle.Play();
    }
  }
}
