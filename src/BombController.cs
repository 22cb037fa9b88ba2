/*
 * Flies a released bomb in a straight line to the point BombAimController marks, then explodes
 * there. Start detaches the child camera, places it aimCameraHeight above the impact point looking
 * down, and destroys the previous bomb's camera. The aircraft's velocity at release sets the
 * speed. Each physics step linecasts along that step's path. Once the bomb is at or below a hit
 * point, it spawns the explosion, damages Enemy-tagged colliders in explosionRadius, tells the
 * camera to self-destruct and destroys itself.
 */
using UnityEngine;

public class BombController : MonoBehaviour
{
    public Transform explosionPrefab;
    public float damage = 500.0f;
    public float explosionRadius = 250f;
    public LayerMask mask;
    public float aimCameraHeight = 10.0f;
    private Vector3 oldPosition;
	[HideInInspector]
	public Transform camObj;
    private Vector3 impactPoint;
    private Vector3 iv;
    private bool isHit = false;


    public static BombController lastActive;
	
    // Use this for initialization
    void Start()
    {

        if (lastActive)
            Destroy(lastActive.camObj.gameObject);

        lastActive = this;

        camObj = this.GetComponentInChildren<Camera>().gameObject.transform;
        camObj.parent = null;
        iv = MoverController.Instance.rigidbody.velocity;
        // A stationary aircraft would give a speed of zero; subtracting up makes the magnitude 1,
        // so the bomb still moves.
        if (iv == Vector3.zero) iv -= Vector3.up;

        impactPoint = new Vector3(BombAimController.Instance.AimPosition.x, BombAimController.Instance.AimPosition.y, BombAimController.Instance.AimPosition.z);

        camObj.position = impactPoint + Vector3.up * aimCameraHeight;
        camObj.eulerAngles = new Vector3(90, 0, 0);
        transform.LookAt(impactPoint);
    }

    void FixedUpdate()
    {
        Vector3 start = transform.position;
        transform.Translate(Vector3.forward * Time.deltaTime * iv.magnitude);

        RaycastHit info;
        if (Physics.Linecast(start, transform.position, out info, mask))
        {
            if (transform.position.y <= info.point.y)
            {
                // The explosion goes at the aimed impactPoint rather than the linecast hit, tilted
                // to the hit surface's normal.
                Transform d = Instantiate(explosionPrefab, impactPoint, Quaternion.FromToRotation(Vector3.up, info.normal)) as Transform;

                d.GetComponent<ExplosionController>().MakeExplosionCustom();

                //Send a message to all the objects within the explosion radius
                Collider[] radiusObjs = Physics.OverlapSphere(impactPoint, explosionRadius);
                foreach (Collider cols in radiusObjs)
                {
                    if (cols.CompareTag("Enemy"))
                    {
                        if (!isHit)
                        {
                            isHit = true;
                        }

                        cols.SendMessage("ApplyDamage", damage);

                    }

                }

                if (camObj)
                {
                    camObj.GetComponent<BombCameraController>().SelfDestruct();
                }

                Destroy(gameObject);

            }
        }
    }
}
