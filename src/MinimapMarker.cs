/*
 * Keeps a minimap icon above the object it started under. It detaches from that parent, then every
 * half second moves to the parent's x and z at height 7000, turned only by its yaw. It destroys
 * itself once the parent is gone.
 */
using UnityEngine;
using System.Collections;

public class MinimapMarker : MonoBehaviour
{
	Transform target;

	void Start ()
	{
		target = transform.parent;
		transform.parent = null;
		StartCoroutine("SetPosition");
	}

	void Stop()
	{
		StopCoroutine("SetPosition");
		Destroy(gameObject);
	}

	IEnumerator SetPosition()
	{
		while (true)
		{
			if (target == null)
			{
				Stop();
			}
			else
			{
				Vector3 pos = target.position;
				transform.localPosition = Vector3.zero;
				transform.position = new Vector3(pos.x, 7000, pos.z);
				transform.rotation = Quaternion.Euler(Vector3.up*target.rotation.eulerAngles.y);
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
