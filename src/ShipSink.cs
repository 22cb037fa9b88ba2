/*
 * Replaces the debris death with a sinking animation. Die plays the named clip on the base mesh
 * and spawns the explosion. Once the clip's length has passed, the parent object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class ShipSink : CustomDeath {
  public GameObject rootGameObject;
  
  public string animName;
  
  // Use this for initialization
  void Start () {
	  
  }
  
  // Update is called once per frame
  void Update () {
	  
  }
  
  public override void Die (float speed) {
    this.speed = speed;
    baseMesh.animation.Play(animName);
    StartCoroutine("WaitAndDie");
  }
  
  protected override IEnumerator WaitAndDie() {
    Instantiate(bigExplosion, transform.position, transform.rotation);
    yield return new WaitForSeconds(baseMesh.animation[animName].length);
    Destroy(transform.parent.gameObject);
  }
}
