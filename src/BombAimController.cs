/*
 * Marks where a bomb would land while a bomb is the current ammo. Each physics step casts a ray
 * straight down against mask, from the viewer's local point (0, 500, distance), and moves the
 * marker to the hit. With other ammo the marker is hidden. AimPosition exposes the marker's
 * position to BombController.
 */
using UnityEngine;

public class BombAimController : MonoBehaviour {
	public Transform aimPointprefab;
	public float distance;
	public LayerMask mask;
	static BombAimController instance;
	Transform aimPoint;
	GameObject viewer;
	float g;
	Vector3 viewPos;
	
	public static BombAimController Instance
	{
		get { return instance; }
	}
	
	public Vector3 AimPosition
	{
		get { return aimPoint.position; }
	}
	
	void Awake()
	{
		if (instance != null) return;
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		g = -Physics.gravity.y;
		
		aimPoint = Instantiate(aimPointprefab, transform.position, transform.rotation) as Transform;
		aimPoint.parent = transform;
		aimPoint.gameObject.SetActive(false);
		viewer = GameObject.FindGameObjectWithTag("Player");
	}
	
	void FixedUpdate()
	{
		if (AirplaneCombat.Instance.CurrentMissile.type != AmmoType.BOMB)
		{
			aimPoint.gameObject.SetActive(false);
			return;
		}
		
		viewPos = viewer.transform.TransformPoint(0, 500, distance);
		
		RaycastHit info;
		if (Physics.Raycast(viewPos, -Vector3.up, out info, Mathf.Infinity, mask))
		{
			aimPoint.position = info.point;
		}
		
		// Only yaw is kept, so the marker lies flat on the ground.
		aimPoint.rotation = Quaternion.Euler(0, aimPoint.rotation.eulerAngles.y, 0);

		aimPoint.gameObject.SetActive(true);
	}
}
