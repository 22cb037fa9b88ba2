/*
 * Moves an object along a chain of waypoints on each physics step. Start begins at waypointOffset,
 * faces that waypoint and records the starting height; nothing moves if no waypoints are set.
 * FixedUpdate turns toward the current waypoint and advances on it until it is within
 * wptPrecision, then moves on to the next, either looping to the first or stopping at the end. On
 * stopping, a follower tagged DefendTarget sends FollowerArrived to callbackAtArrival, and
 * MissionManager answers that by completing defend missions.
 */
using UnityEngine;

public class PathFollower : MonoBehaviour 
{
    public Transform[] wpts;
    private int wpindx;

    public int waypointOffset;
    public float speed;
    public bool smoothRotation;
    public float rotationDamping;
    public float wptPrecision;
    public bool loop;
    public bool dontChangeY;

    public GameObject callbackAtArrival;

    private Transform transf;
    private Vector3 inicialPosition;
    private Vector3 desiredPosition;
    private Vector3 desiredRotation;
    private Quaternion lookRotation;

    private bool follow;


    void Start()
    {
        if (wpts != null && wpts.Length > 0)
        {
            wpindx = waypointOffset;
            desiredPosition = wpts[wpindx].position;
            follow = true;
            transf = transform;
            transf.LookAt(desiredPosition);
            inicialPosition = new Vector3(transf.position.x, transf.position.y, transf.position.z);

        }
    }

	void FixedUpdate () 
    {
        if (follow)
        {
            // The height is pinned, so the waypoint is taken at the starting height too.
            if (dontChangeY)
                desiredPosition.y = inicialPosition.y;

            if (Vector3.Distance(transf.position, desiredPosition) > wptPrecision)
            {
                if (smoothRotation)
                {
                    lookRotation = Quaternion.LookRotation(desiredPosition - transf.position);
                    // The Slerp fraction is deltaTime × rotationDamping, so 0.02 × 5 turns 10% of
                    // the remaining angle per step.
                    transf.rotation = Quaternion.Slerp(transf.rotation, lookRotation, Time.deltaTime * rotationDamping);
                }
                else transf.LookAt(desiredPosition);

                // The move is along local forward, so the heading decides the direction; a speed
                // of 10 moves 0.2 units per 0.02 s step.
                transf.Translate(Vector3.forward * speed * Time.deltaTime);

                if (dontChangeY)
                {
                    // Pins the height to the starting Y after the move.
                    transf.position = new Vector3(transf.position.x, inicialPosition.y, transf.position.z);
                }
            }
            else
            {
                wpindx++;
                if (wpindx >= wpts.Length)
                {
                    if (loop)
                    {
                        wpindx = 0;
                        desiredPosition = wpts[wpindx].position;
                    }
                    else
                    {
                        Debug.Log("Arrived at destination");
                        if(gameObject.tag.Equals("DefendTarget") && callbackAtArrival != null)
                            callbackAtArrival.SendMessage("FollowerArrived", SendMessageOptions.DontRequireReceiver);
                        follow = false;
                    }
                }
                else
                {
                    desiredPosition = wpts[wpindx].position;
                }
            }
        }
	}
}
