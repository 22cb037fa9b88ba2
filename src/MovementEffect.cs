/*
 * Singleton that drives the playback speed of one named animation on both the inner and outer
 * objects. Start applies startSpeed, SetSpeed replaces the speed and AddSpeed offsets it, always
 * on both so the two stay in step.
 */
using UnityEngine;

public class MovementEffect : MonoBehaviour {
	
  public static MovementEffect instance;
	
  public static MovementEffect Instance { get { return instance; } }
  
  void Awake() {
    if (instance != null) {
      Destroy(this.gameObject);
      return;
    }

    instance = this;
  }
  public GameObject inner, outer;
  public string animName;
	
  public float startSpeed = 1;
  // Use this for initialization
  void Start () {
    inner.animation[animName].speed = startSpeed;
    outer.animation[animName].speed = startSpeed;
  }

  public void SetSpeed(float spd) {
    inner.animation[animName].speed = spd;
    outer.animation[animName].speed = spd;
  }
	
  public void AddSpeed(float spd) {
    inner.animation[animName].speed += spd;
    outer.animation[animName].speed += spd;
  }
}
