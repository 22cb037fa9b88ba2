/*
 * Readies a mission target at start. It restores full hit points and caches the target's death
 * handler, renderer and AI, and takes a Bunker as the AI when there is no EnemyAI.
 */
using UnityEngine;

public class MissionTarget : DamageReceiver 
{
	// Use this for initialization
	void Start () 
	{
		hitPointsLeft = hitPoints;

		customDeath = GetComponent<CustomDeath>();
        objRenderer = gameObject.GetComponentInChildren<Renderer>();
        ai = GetComponent<EnemyAI>();
        if (ai == null)
            ai = GetComponent<Bunker>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    public void Destroyed()
    {
        
    }
}
