/*
 * Turns the on-screen compass toward the nearest remaining target of the current mission. A
 * once-per-second scan picks the closest non-null DamageReceiver to the player's mover, and a
 * 0.05-second loop aims this object at it and copies the resulting heading onto the compass
 * sprite. Missions that ignore the compass just get it zeroed and no repeating calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowPointerController : MonoBehaviour {	
	
	private static ArrowPointerController instance;
	
	UISprite compass;
    private Mission currentMission;
	
    private List<GameObject> objectives;
    private Transform target;
    private Transform origim;
	
	public static ArrowPointerController Instance
	{ get { return instance; } }
	
	void Awake()
	{
		// A second instance destroys its own GameObject so only one controller drives the compass.
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
        currentMission = MissionManager.Instance.CurrentMission;        
		compass = ScreenInput.Instance.CompassSpt;
        
        if (currentMission.ignoreCompass) compass.eulerAngles = Vector3.zero;
        else 
        {
            origim = MoverController.Instance.gameObject.transform;
            // Target selection runs at 1 Hz while pointing runs at 20 Hz, so the arrow tracks
            // movement smoothly without rescanning targets every update.
            InvokeRepeating("UpdateTarget", 0.5f, 1f);
            InvokeRepeating("PointTotarget", 0.5f, 0.05f);
        }
	}
	
    void UpdateTarget()
    {
        if (!this.enabled) return;
        DamageReceiver d;

        List<DamageReceiver> damages = currentMission.targets;
        
        if (damages != null && damages.Count > 0)
        {
            // Starts from the first entry, which may be null; the loop then replaces a null choice
            // with the first live one or keeps whichever live target is closer to the player.
            d = damages[0];
            target = d != null ? d.gameObject.transform : null;

	        for(int i = 0; i < damages.Count; i++)
            {
                if (d == null && damages[i] != null)
                {
                    d = damages[i];
                    target = d.gameObject.transform;
                }
                else if (damages[i] != null &&
                    Vector3.Distance(origim.position, damages[i].transform.position) <
                        Vector3.Distance(origim.position, d.transform.position))
                {
                    d = damages[i];
                    target = d.gameObject.transform;
                }
            }
        }
        else target = null;
    }

    void PointTotarget()
    {
        if (target == null)
        {
            compass.eulerAngles = Vector3.zero;
            return;
        }
        
        // LookAt yields a heading in this object's local Y angle; the compass rotates around Z by
        // its negative so the sprite points the same way on screen.
        transform.LookAt(target);
        compass.eulerAngles = Vector3.forward * -transform.localEulerAngles.y;
    }
}
