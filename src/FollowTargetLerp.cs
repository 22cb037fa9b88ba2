/*
 * Moves and turns its object a part of the way towards the target each frame, so it trails the
 * target smoothly. ResetTransform puts it back where it started.
 */
using UnityEngine;

public class FollowTargetLerp : MonoBehaviour
{
	public Transform target;
	public float speed = 2.0f;

	Vector3 startPosition;
	Quaternion startRotation;

	void Awake()
	{
		startPosition = transform.position;
		startRotation = transform.rotation;
	}

	void LateUpdate()
	{
		if (target == null)
			return;

		transform.position = Vector3.Lerp(transform.position, target.position, speed * Time.deltaTime);
		transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, speed * Time.deltaTime);
	}

	public void ResetTransform()
	{
		transform.position = startPosition;
		transform.rotation = startRotation;
	}
}
