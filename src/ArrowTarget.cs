/*
 * Each frame, rescales this marker in proportion to its distance from the mover's transform; Start
 * also enables the arrow camera.
 */
using UnityEngine;

public class ArrowTarget : MonoBehaviour {

  private Transform target;
  private Transform transf;
  private float distance;
  private float size;
  
  public float distConst;
  
  void Start() {
    target = MoverController.Instance.transform;
    transf = transform;
    FollowAirplane.Instance.EnableArrowCam(true);
  }
  
  void Update() {
    distance = Vector3.Distance(transf.position, target.position);
    // For example, a distance of 200 with distConst 0.01 gives a uniform scale of 2.
    size = distance * distConst;
    transf.localScale = Vector3.one * size;
  }
}
