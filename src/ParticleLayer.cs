/*
 * Pulls a parented object toward the main camera once it is farther away than layerhieght, or
 * always when layerhieght is negative.
 */
using UnityEngine;

public class ParticleLayer : MonoBehaviour
{
	public float layerhieght;
	public bool scalehack;
	
	private Vector3 position;
	private Transform theParent;
	
	void Start ()
	{
		// The starting local position is the anchor that later placement is measured from.
		position = transform.localPosition;
	}	
	
	void LateUpdate() 
	{
		GameObject camera = Camera.main.gameObject;
		Vector3 dirVect = camera.transform.position - transform.position;
		float dirlen = dirVect.magnitude;
		
		if(transform.parent)
		{
			if (dirlen > layerhieght || layerhieght < 0)
			{
				if (scalehack)
				{
					transform.localScale = Vector3.one;
					transform.localPosition = Vector3.zero;
					
					theParent = transform.parent;
					transform.parent = Camera.main.transform;
					
					// Scalehack parents the object under the camera for a moment and scales the
					// camera by (dirlen - layerhieght) / dirlen, e.g. 100 and 20 give 0.8,
					// shrinking it toward the camera; moving it back under its old parent keeps
					// that result.
					Camera.main.transform.localScale = Vector3.one * (1.0f / dirlen * (dirlen - layerhieght));
					
					transform.parent = theParent;
					
					Camera.main.transform.localScale = Vector3.one;
				}	
				else
				{
					transform.position = transform.parent.TransformPoint(position) 
						+ (dirVect.normalized) * layerhieght;
				}
			}
		}
	}
}
