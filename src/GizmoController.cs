/*
 * Draws a half-transparent blue box over the collider's bounds, or a unit cube at the position if
 * there is no collider.
 */
using UnityEngine;

public class GizmoController : MonoBehaviour 
{		
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(0,0,1,0.5f);
	
		Vector3 size = Vector3.one;
		Vector3 pos = transform.position;
		
		if (collider)
		{
			size = collider.bounds.size;
			pos = collider.bounds.center;
		}
		
		Gizmos.DrawCube(pos, size);
	}
}
