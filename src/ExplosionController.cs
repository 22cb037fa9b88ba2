/*
 * Plays an explosion sound chosen by distance to the player aircraft. The near clip is used within
 * distance and the far clip beyond it, and the sound is muted when sound is off. The object is
 * destroyed once timeToDestroy has passed and playback has ended.
 */
using UnityEngine;
using System.Collections;

public class ExplosionController : MonoBehaviour {

  public AudioClip farSound;
  public AudioClip nearSound;
  
  public float distance;
  
  public float timeToDestroy = 5f;

  public bool explodeOnStart = true;
	// Use this for initialization
  void Start () 
  {
    if(!StateKeeper.Instance.SoundOn)
      audio.mute = true;
    if(explodeOnStart)
    {
      MakeExplosionCustom();
    }
    Debug.Log("start explosion controller");
  }
	
  public void MakeExplosionCustom()
  {
    GameObject go = AirplaneMotion.Instance.gameObject;
    if(go)
    {
      Debug.Log("there os a player");
      // For example, with distance 100, a player 150 units away hears farSound.
      if(Vector3.Distance(go.transform.position, transform.position) > distance)
      {
        audio.clip = farSound;
      }
      else
      {
        audio.clip = nearSound;
      }
      audio.Play();
    }
    StartCoroutine(WaitAndDie());
  }
  
  IEnumerator WaitAndDie()
  {
    yield return new WaitForSeconds(timeToDestroy);
    // Destruction waits for playback to end, so a clip longer than timeToDestroy is never cut off.
    while(audio.isPlaying)
    {
      yield return new WaitForEndOfFrame();
    }
    Destroy(gameObject);
  }
}
