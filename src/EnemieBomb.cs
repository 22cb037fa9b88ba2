/*
 * Bomb that reacts only when it collides with an object carrying targetTag. It then damages the
 * DefendTarget object found at Start, optionally flashes the scene, spawns an explosion and an
 * unrotated fire, and destroys itself. Collisions with other tags do nothing.
 */
using UnityEngine;

public class EnemieBomb : MonoBehaviour {

  public string targetTag;
  
  public bool useFlash;
  
  public int damage;

  public Transform explosion;
  public Transform fire;
  
  private FlashFogAmbLight flash;
  
  void Start() {
    if(useFlash) {
      flash = FlashFogAmbLight.Instance;
    }
    deffTgt = GameObject.FindGameObjectWithTag("DefendTarget").GetComponent<DeffendTarget>();
  }
  
  void Update() {
    
  }
  
  private DeffendTarget deffTgt;
  
  void OnCollisionEnter(Collision collision) {
    if(collision.gameObject.CompareTag(targetTag))
    {
      deffTgt.ApplyDamage(damage);
      if(flash) {
        flash.Flash();
      }
      Instantiate(explosion, transform.position, transform.rotation);
      Instantiate(fire, transform.position, Quaternion.identity);
      Destroy(gameObject);
    }
  }
}
