/*
 * Singleton that shows at most one enemy camera view at a time. Show is ignored while a view is
 * showing. Hide animates the current view off when given that same controller, and otherwise
 * deactivates the given controller's view at once, leaving the current one showing. Disable
 * switches off whichever controller was last current.
 */
using UnityEngine;

public class EnemyCameraControl : MonoBehaviour {
  private static EnemyCameraControl instance;
  
  public static EnemyCameraControl Instance { get { return instance; } }
  
  void Awake() {
    if (instance != null) {
      Destroy(this.gameObject);
      return;
    }

    instance = this;
  }
  
  bool showing;
  public EnemyController current;
  
  public void Show(EnemyController cont) {
    if(showing) {return;}
    showing = true;
    current = cont;
    current.Activating();
  }
  
  public void Hide(EnemyController cont) {
    if(object.ReferenceEquals(current, cont)) {
      current.AnimateCameraOff();
      showing = false;
    } else {
      cont.DeactivateCamera();
    }
  }
  
  public void Hide() {
    if(showing) {
      current.AnimateCameraOff();
      showing = false;
    }
  }
  
  public void Disable() {
    if(current) {
      current.DeactivateCamera();
    }
  }
}
