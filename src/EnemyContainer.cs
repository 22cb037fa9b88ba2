/*
 * Spawns enemies from a list of prefabs at a list of spawn points. Each list is cycled separately
 * and wraps back to its start. With three prefabs and two points, successive calls place prefabs
 * 0, 1 and 2 at points 0, 1 and 0.
 */
using UnityEngine;

#region EnemyContainer
public class EnemyContainer : MonoBehaviour
{
	public Transform[] prefabs;
	public Transform[] spawnPoints;
    public bool isTarget;

    public bool IsReady { get { return (prefabs != null && prefabs.Length > 0 && 
        spawnPoints != null && spawnPoints.Length > 0); } }

	private int prefindex;
	private int spwindex;

	void Start(){
		spwindex = 0;
		prefindex = 0;
	}

	public GameObject Spawn(){
		Transform tf = Instantiate(prefabs[prefindex], spawnPoints[spwindex].position, spawnPoints[spwindex].rotation) as Transform;
		prefindex ++;
		spwindex ++;
        if (isTarget)
            tf.GetComponent<DamageReceiver>().isMissionTarget = true;
		if(spwindex >= spawnPoints.Length)
			spwindex = 0;
		if(prefindex >= prefabs.Length)
			prefindex = 0;

        return tf.gameObject;
	}
}
#endregion
