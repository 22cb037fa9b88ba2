/*
 * Loops forever through the offsets array, setting the main texture offset of the renderer's
 * material to each entry in turn and waiting 1/fps seconds between frames; an empty array ends
 * the loop at once.
 */
using UnityEngine;
using System.Collections;

public class TextureAnim : MonoBehaviour {
  public float fps;
  
  public MeshRenderer rend;
  
  public Vector2[] offsets;
  public Vector2[] tilings;

  private float interval;

  WaitForSeconds seconds;
	
  // Use this for initialization
  void Start () {
    // With fps zero the interval stays 0, so the texture advances once per frame instead of
    // dividing by zero.
    if(fps != 0)
      interval = 1 / fps;
    
    seconds = new WaitForSeconds(interval);
    Play();
  }
  
  // Update is called once per frame
  void Update () {
	
  }

  public void Play() {
    StartCoroutine("CPlay");
  }

  public IEnumerator CPlay() {
    while(offsets.Length > 0) {
      for (int i = 0; i < offsets.Length; i++)
      {
        rend.material.SetTextureOffset("_MainTex", offsets[i]);
        yield return new WaitForSeconds(interval);
      }
    }
  }
}
