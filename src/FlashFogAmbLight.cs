/*
 * Singleton that briefly whitens the scene. Flash sets a timer to 1, and each frame Update lowers
 * it by speed times frame time. Meanwhile, ambient light and fog colour blend from white back
 * toward the values saved in Start, and they are restored exactly once the timer runs out.
 */
using UnityEngine;

public class FlashFogAmbLight : MonoBehaviour {
  
  private static FlashFogAmbLight instance;
	
  public static FlashFogAmbLight Instance {
    get { return instance; }
  }
  
  void Awake() {
    if(instance != null) {
      Destroy(gameObject);
      return;
    }
    instance = this;
  }
  
  Color origAmbLight;
  Color origFog;
  
  public float speed;
  
  float flashTime;
  
  bool flash;
	
  // Use this for initialization
  void Start () {
    origFog = RenderSettings.fogColor;
    origAmbLight = RenderSettings.ambientLight;
  }
  
  // Update is called once per frame
  void Update () {
    if(flash) {
      if(flashTime > 0) {
        // The fade lasts about 1/speed seconds; with speed 2 it takes half a second.
        flashTime -= speed * Time.deltaTime;
        RenderSettings.ambientLight = Color.Lerp(origAmbLight, Color.white, flashTime);
        RenderSettings.fogColor = Color.Lerp(origFog, Color.white, flashTime);
      } else {
        RenderSettings.ambientLight = origAmbLight;
        RenderSettings.fogColor = origFog;
        flash = false;
      }
    }
  }
  
  public void Flash() {
    flashTime = 1;
    flash = true;
  }
}
