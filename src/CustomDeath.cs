/*
 * Destroys a vehicle in stages: it hides the intact mesh and spawns a big explosion. It then
 * flings pre-placed debris pieces with random torque and a forward push, and can flash the scene.
 * After a delay, each piece is swapped for its own explosion, one per second, before everything is
 * removed. Start must run before Die so that each piece's explosion already exists, hidden and
 * attached.
 */
using UnityEngine;
using System.Collections;

public class CustomDeath : MonoBehaviour {
  public GameObject baseMesh;
  public Debris[] pieces;

  public Transform bigExplosion;
  
  public bool useFlash;

  public float destroyTime = 5.0f;
  
  protected float speed;
  
  protected FlashFogAmbLight flash;
    
  // Use this for initialization
  void Start () {
    foreach (Debris d in pieces) {
      d.explosion = Instantiate(d.explosion
                                , d.piece.transform.position
                                , d.piece.transform.rotation) as Transform;
      // Parenting keeps the hidden explosion following its piece until it is released when the
      // piece is destroyed.
      d.explosion.parent = d.piece.transform;
      d.explosion.gameObject.SetActive(false);
      d.piece.SetActive(false);
    }

    if(useFlash) {
      flash = FlashFogAmbLight.Instance;
    }
  }
  
  void FixedUpdate () {
  
  }
  
  public virtual void Die(float speed) {
    this.speed = speed;
    baseMesh.SetActive(false);
    // Turning the collider off stops further hits while the death coroutine runs.
    collider.enabled = false;
    StartCoroutine("WaitAndDie");
  }
  
  protected virtual IEnumerator WaitAndDie() {
    Instantiate(bigExplosion, transform.position, transform.rotation);
    foreach(Debris d in pieces) {
      d.piece.SetActive(true);
      // Static pieces are shown in place and get no torque or force.
      if(d.staticExplosion) {continue;}
      float rnd = Random.Range(-d.torque, d.torque);
      d.piece.rigidbody.AddRelativeTorque(d.torqueRot * rnd, ForceMode.Impulse);
      // The vehicle's speed at death is added to each piece's force, so faster wrecks throw debris
      // harder.
      d.piece.rigidbody.AddRelativeForce(d.forceDir * (d.force + speed), ForceMode.Impulse);
    }
    
    if(flash) {
      flash.Flash();
    }
    
    yield return new WaitForSeconds(destroyTime);
    
    foreach (Debris d in pieces) {
      d.explosion.parent = null;
      d.explosion.gameObject.SetActive(true);
      Destroy(d.piece);
      yield return new WaitForSeconds(1.0f);
    }
    
    foreach (Debris d in pieces) {
      Destroy(d.explosion.gameObject);
    }

    Destroy(gameObject);
  }
}
