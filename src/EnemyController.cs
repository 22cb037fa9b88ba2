/*
 * Runs one enemy's picture-in-picture camera HUD. Start shifts and enlarges the camera viewport,
 * then builds a matching frame, a hidden life bar and a name label. ActivateCamera fades in the
 * bar and asks EnemyCameraControl to show the view, which calls back Activating. The frame then
 * grows vertically, and only afterwards are the name and camera shown. On death, DetachCamera
 * tints and shakes the view, turns it off and destroys this object.
 */
using System.Collections;
using UnityEngine;

public class EnemyController : MonoBehaviour {
  private bool isCamActive;

  Rect labelPos;
  public GameObject camObj;
  
  UISprite camFrame;

  UITextInstance enemyname;
  UIProgressBar lifeBar;
  
  [HideInInspector]
  public string enemyName;
	
  //used to return the cam to original state after unlocked
  Vector3 position;
  Vector3 scale;

  DamageReceiver damageReceiver;
	
  void Start() {
    Rect pixRect = camObj.camera.pixelRect;
    // The viewport is lowered by 5% of screen height, then widened and heightened by 15%; for
    // example, 200x100 becomes 230x115.
    pixRect.y -= Screen.height * 0.05f;
    camObj.camera.pixelRect = pixRect;
    pixRect.width += pixRect.width * 0.15f;
    pixRect.height += pixRect.height * 0.15f;
    camObj.camera.pixelRect = pixRect;
    //get frame position from camera
    pixRect.y = Screen.height - pixRect.y - pixRect.height;

    // Raises the frame top by 5% of that y and adds the same amount to its height; 85 gives 4.25.
    float small = pixRect.y * 0.05f;
    pixRect.y -= small;
    pixRect.height += small;

    camFrame = UIManager.Instance.GetEnemyCameraFrame(
      0,
      (int)pixRect.y,
      pixRect.width + (pixRect.width * 0.06f),
      pixRect.height + (pixRect.height * 0.1f)
    );
    camFrame.autoRefreshPositionOnScaling = true;
    
    Rect lifeRct = new Rect(0, 0, 4, 1.2f);
    lifeRct = RectUtility.PropToRect(lifeRct);
    // The proportional width is replaced by 6% of screen height.
    lifeRct.width = Screen.height * 0.06f;
    lifeBar = UIProgressBar.create(UIManager.Instance.uiGameplay,
                          "simplelifebar.png",
                          (int)lifeRct.x,
                          (int)lifeRct.y,
                          false,
                          -5
      );
    ((UISprite)lifeBar).setSize(lifeRct.width, lifeRct.height);
    lifeBar.UpdateWidth();
    ((UISprite)lifeBar).color = UIManager.Instance.enemyLifeNormColor;
    lifeBar.zIndex = -15f;
    ((UISprite)lifeBar).hidden = true;
    
    
    // The rect is reused to place the name label above the frame's top, nudged right by 2% of
    // screen width.
    lifeRct.width = pixRect.width;
    lifeRct.y = pixRect.y - lifeRct.height;
    lifeRct.x += pixRect.x;
    
    Rect curRct = lifeRct;
    curRct.x += 0.02f * Screen.width;
    enemyname = UIManager.Instance.GetEnemyText((int)curRct.x,
                                                (int)curRct.y,
                                                curRct.width,
                                                curRct.height * 1.5f);
    // The rest position and scale are saved because the show and hide coroutines squash the frame
    // and reset its position on every step.
    position = camFrame.position;
    scale = new Vector3(camFrame.scale.x, camFrame.scale.y, camFrame.scale.z);
    
    // A high depth and a depth-only clear make this camera draw last, over the scene, as an inset.
    camObj.camera.depth = 100;
    camObj.camera.clearFlags = CameraClearFlags.Depth;
    
    DeactivateCamera();
  }
	
	void FixedUpdate() {
	  // Turns this object toward the player aircraft only while the view is active.
	  if(isCamActive && camObj != null) {
      transform.LookAt(AirplaneMotion.Instance.transform);
    }
	}

  public void SetLifebarValue(float val){
    lifeBar.value = val;
    ((UISprite)lifeBar).color = Color.Lerp(UIManager.Instance.enemyLifeDangerColor,
                                           UIManager.Instance.enemyLifeNormColor,
                                           val);
    if(val == 0) { enemyname.hidden = true; }
  }
	
  public void lifeBarPosition(Vector3 refPos, float iconHalf){
    // Places the bar's bottom one icon height below refPos.y and its left edge half an icon left
    // of refPos.x.
    lifeBar.pixelsFromBottomLeft(
      (int)(refPos.y - iconHalf * 2),
      (int)(refPos.x - iconHalf));
  }
	
  public void HideLifeBar(bool hide) {
    ((UISprite)lifeBar).hidden = hide;
  }
	
  public void ActivateCamera() {
    ((UISprite)lifeBar).hidden = false;
    // The life bar is unhidden and faded in even if Show then ignores this controller because
    // another view is already showing.
    lifeBar.alphaFromTo(1.5f, 0, 1, Easing.Linear.easeIn);
    EnemyCameraControl.Instance.Show(this);
  }
  
  public void Activating() {
    isCamActive = true;
    
    // The camera stays off while the frame grows and is enabled at the end of ShowingIn.
    camObj.camera.enabled = false;
    camFrame.hidden = false;
    ShowIn();
  }
  
  private void ShowIn() {
    // The opposite coroutine is stopped first so the two never change the frame's scale at the
    // same time.
    StopCoroutine("ShowingOff");
    StartCoroutine("ShowingIn");
  }
  
  IEnumerator ShowingIn() {
    float scaleY = scale.y;
    camFrame.localScale = new Vector3(camFrame.localScale.x, 0, camFrame.localScale.z);
    // Grows the frame by 0.1 every 0.015 s, about ten steps for a rest scale of 1. The position is
    // reset each step to keep the frame anchored.
    while(camFrame.localScale.y < scaleY) {
      camFrame.localScale = new Vector3(camFrame.localScale.x, camFrame.localScale.y + 0.1f, camFrame.localScale.z);
      camFrame.position = position;
      yield return new WaitForSeconds(0.015f);
    }
    enemyname.text = enemyName;
    enemyname.hidden = false;
    camObj.camera.enabled = true;
  }
  
  IEnumerator ShowingOff() {
    // Shrinks until the height is no more than 0.1, then fully deactivates the view.
    while(camFrame.localScale.y > 0.1f) {
      camFrame.localScale = new Vector3(camFrame.localScale.x, camFrame.localScale.y - 0.1f, camFrame.localScale.z);
      camFrame.position = position;
      yield return new WaitForSeconds(0.015f);
    }
    DeactivateCamera();
  }
  
  
  public void CameraOff() {
    ((UISprite)lifeBar).hidden = true;
    // Only an active view is handed to EnemyCameraControl, which decides whether to animate it
    // off.
    if(isCamActive) {
      EnemyCameraControl.Instance.Hide(this);
    }
  }
  
  public void AnimateCameraOff() {
    camObj.camera.enabled = false;
    enemyname.hidden = true;
    ((UISprite)lifeBar).hidden = true;
    StopCoroutine("ShowingIn");
    StartCoroutine("ShowingOff");
  }
  
  public void DeactivateCamera() {
    camObj.camera.enabled = false;
    isCamActive = false;
    camFrame.hidden = true;
    enemyname.hidden = true;
  }
  
  public void DetachCamera() {
    // Removes the parent object from LockTarget's targets and turns the camera background red
    // before shaking it.
    LockTarget.Instance.RemoveTarget(transform.parent.gameObject);
    camObj.camera.clearFlags = CameraClearFlags.SolidColor;
    camObj.camera.backgroundColor = Color.red;
    StartCoroutine(AfterDeathLock());
  }
  
  /// <summary>
  /// Largest random offset, in local units, applied to the camera during the death shake.
  /// </summary>
  private float shakeDelta = 1;
  
  IEnumerator AfterDeathLock() {
    Vector3 pos = camObj.transform.localPosition;
    float shake = 0;
    // Runs for 25 physics steps. Each step offsets the camera by one random amount on all three
    // axes, then restores it, so the shake always ends at the original position.
    for(int i = 0; i < 25; i++) {
      shake = Random.Range(-shakeDelta, shakeDelta);
      camObj.transform.localPosition = new Vector3(pos.x + shake, pos.y + shake, pos.z + shake);
      yield return new WaitForFixedUpdate();
      camObj.transform.localPosition = pos;
    }
    CameraOff();
    // The one-second wait before destroying the object gives the hide animation time to run.
    yield return new WaitForSeconds(1);
    Destroy(gameObject);
  }
}
