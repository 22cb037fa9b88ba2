/*
 * The chase-camera rig. Each LateUpdate it moves onto its target (the player's airplane) and
 * turns smoothly towards the target's heading, carrying its cameras, which sit behind and above
 * it as children. One of its camera objects is active at a time and Switch moves to the next, as
 * SwitchCamera does; the arrow camera draws the objective arrows when enabled. EndMission stops
 * the following and puts the rig back at the origin, unturned, with cam1 on.
 */
using UnityEngine;

public class FollowAirplane : MonoBehaviour
{
	static FollowAirplane instance;
	public static FollowAirplane Instance { get { return instance; } }

	public Transform target;
	public Camera cam1;
	public Camera[] cameras;
	public Camera arrowCam;
	public float turnSpeed = 5.0f;

	int current;

	void Awake()
	{
		instance = this;

		if (cameras == null || cameras.Length == 0)
			cameras = new Camera[] { cam1 };

		current = 0;
		for (int i = cameras.Length - 1; i >= 0; i--)
		{
			if (cameras[i].gameObject.activeSelf)
				current = i;
		}

		if (arrowCam)
			arrowCam.enabled = false;
	}

	void Start()
	{
		if (target == null)
		{
			GameObject player = GameObject.FindWithTag("Player");
			if (player)
				target = player.transform;
		}

		if (target)
		{
			transform.position = target.position;
			transform.rotation = target.rotation;
		}
	}

	void LateUpdate()
	{
		if (target == null)
			return;

		transform.position = target.position;
		transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, turnSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Hands over the cameras Switch goes through.
	/// </summary>
	public void GetCameras(ref Camera[] cams)
	{
		cams = cameras;
	}

	public void Switch()
	{
		current = (current + 1) % cameras.Length;
		for (int i = 0; i < cameras.Length; i++)
		{
			cameras[i].gameObject.SetActive(i == current);
		}
	}

	/// <summary>
	/// Shakes the camera that is on for the given seconds.
	/// </summary>
	public void CameraShake(float time)
	{
		Camera cam = cameras[current];
		ShakeEffect shake = cam.GetComponent<ShakeEffect>();
		if (shake == null)
			shake = cam.gameObject.AddComponent<ShakeEffect>();
		shake.CameraShake(time);
	}

	public void EnableArrowCam(bool enable)
	{
		if (arrowCam)
			arrowCam.enabled = enable;
	}

	public void EndMission()
	{
		enabled = false;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;

		for (int i = 0; i < cameras.Length; i++)
		{
			cameras[i].gameObject.SetActive(cameras[i] == cam1);
			if (cameras[i] == cam1)
				current = i;
		}
		cam1.gameObject.SetActive(true);
		EnableArrowCam(false);
	}
}
