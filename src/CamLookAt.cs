/*
 * Keeps its object turned towards the target, after the frame's movement.
 */
using UnityEngine;

public class CamLookAt : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target)
			transform.LookAt(target);
	}
}
