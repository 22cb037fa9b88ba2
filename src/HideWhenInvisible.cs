/*
 * Calls onHide, if set, when no camera sees this renderer during play.
 */
using UnityEngine;

public class HideWhenInvisible : MonoBehaviour
{
	
	public delegate void HideEvent();
	public HideEvent onHide;
	
	void OnBecameInvisible()
	{
		if (onHide != null && Application.isPlaying)
		{
			onHide();
		}
    }
}
