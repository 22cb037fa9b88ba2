/*
 * Defines one mission's settings and runs its enemy count and win checks. StartMission, after
 * timeToStart seconds when that is set, counts the enemies already tagged in the scene and those
 * its containers will spawn, and collects the ones that are mission targets. It then spawns each
 * container's enemies one per spawnInterval. Kills and destroyed targets are reported back, and
 * unless waitForEventToEnd is set the mission completes through GameController once kills reach
 * the enemy total or no targets remain. BriefingMessage holds a line of briefing text with a
 * texture region.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

#region BriefingMessage
[Serializable]
public class BriefingMessage
{
    public string msg;
    public Vector2 textureOffset;
    public Vector2 textureTiling;

    public BriefingMessage()
    {
        // The default tiling shows a quarter of the texture, and textureOffset chooses which
        // quarter.
        textureTiling = new Vector2(0.5f, 0.5f);
    }
}
#endregion

#region Mission
public partial class Mission : MonoBehaviour 
{
	public MissionType type;
	public Difficult difficult;
    public List<Objective> objectives;
    public List<DamageReceiver> targets;
	public List<EnemyContainer> enemies;
    public List<int> prerequisite;
    public List<int> freePrerequisite;
	public float spawnInterval;
	public int missionID;
	public string missionName;
	public string description;
	public string scene;
    public string typeText;
    public int reward;
    public int timeToStart;
    public int timeLimitSec;
    public bool waitForEventToEnd;

    public bool msgOnEnd;
    public bool msgOnFailed;
    public bool ignoreCompass;

	public AvtMessage successMessage;
    public AvtMessage failedMessage;
    public BriefingMessage[] briefingMessages;
    public Texture briefingSlides;

    public List<int> PreRequisite { get { return prerequisite; } }

	public float totalEnemies;
	private float enemiesKilled;
    public string KillsBalance { get { return enemiesKilled + "/" + totalEnemies; } }
    public float KillsProp
    {
        get 
        {
            // Returns 0 before any kill or when no enemies are counted, which avoids a division by
            // zero.
            if (enemiesKilled == 0 || totalEnemies == 0) return 0;
            else
            {
                float prop = enemiesKilled / totalEnemies;
                return prop;
            }
        }
    }

	void Update () {

        // Releasing T forces mission success.
        if (Input.GetKeyUp(KeyCode.T))
        {
            SuccessMessage();
            GameController.Instance.MissionCompleted();
        }
	}

	#region Mission

	public void StartMission()
	{
        if (timeToStart > 0)
		{
			StartCoroutine("WaitToStart");
		}
		else
		{
			Setup();
		}
	}

	private void Setup()
	{
		GameObject[] tgts = GameObject.FindGameObjectsWithTag("Enemy");
		totalEnemies += tgts.Length;

		for (int i = 0; i < tgts.Length; i++)
		{
			DamageReceiver tgt = tgts[i].GetComponent<DamageReceiver>();
			// Flagged receivers are added and then skipped, so only unflagged objects are checked
			// for a MissionTarget component.
			if(tgt != null && tgt.isMissionTarget && !targets.Contains(tgt))
			{
				targets.Add(tgt);
                continue;
			}

            MissionTarget mt = tgts[i].GetComponent<MissionTarget>();
            if(mt != null && !targets.Contains(mt))
            {
                targets.Add(mt);
            }
        }

		// The enemies the containers will spawn count from the start, so kills cannot reach the
		// total while some are still to come.
		foreach (EnemyContainer enmCt in enemies)
		{
			if (enmCt.IsReady)
				totalEnemies += enmCt.prefabs.Length;
		}

		StartCoroutine("InstantiateEnemies");
	}

	IEnumerator WaitToStart()
	{
		yield return new WaitForSeconds(timeToStart);
		Setup();
	}

	IEnumerator InstantiateEnemies()
	{
		foreach (EnemyContainer enmCt in enemies) 
		{
			if(enmCt.IsReady)
			{
				// One enemy is spawned per prefab, so each container goes through its prefab list
				// once.
				int maxEnemies = enmCt.prefabs.Length;
				for (int i = 0; i < maxEnemies; i++)
				{	
					yield return new WaitForSeconds(spawnInterval);
					GameObject go = enmCt.Spawn();
                    DamageReceiver dr = go.GetComponent<DamageReceiver>();
                    if(dr.isMissionTarget)
					    targets.Add(dr);
				}	
			}
		}
	}

    public void EnemyInstatiated()
    {
        totalEnemies++;
    }

    public void EnemyActivated(GameObject enemy)
    {
    }

	#endregion
	
	public void EnemyKilled()
	{
		enemiesKilled ++;
        if (waitForEventToEnd)
            return;
		if(enemiesKilled >= totalEnemies)
		{
            SuccessMessage();
            GameController.Instance.MissionCompleted();
        }
	}

    public void TargetDestroyed(DamageReceiver tgt)
    {
        // Destroyed targets also count as kills, so they change KillsBalance too.
        enemiesKilled++;
        targets.Remove(tgt);
        if (waitForEventToEnd)
            return;
        if (targets.Count == 0)
        {
            SuccessMessage();
            GameController.Instance.MissionCompleted();
        }
    }

    public void SuccessMessage()
    {
        if(msgOnEnd)
            AvatarPlayback.Instance.Play(successMessage);
    }

    public void FailedMessage()
    {
        if(msgOnFailed)
            AvatarPlayback.Instance.Play(failedMessage);
    }

    public void TimeOut()
    {
        // A mission that has already been won is left alone when the time limit runs out.
        if (!Player.Instance.currentMission.success)
        {
            GameController.Instance.MissionInstantFailed();
        }
    }

	public void DestroyEnemies()
	{
		StopCoroutine("InstantiateEnemies");

        for (int i = 0; i < targets.Count; i++)
        {
            // Entries whose objects were already destroyed compare equal to null, so they are
            // skipped.
            if (targets[i] != null)
                Destroy(targets[i].gameObject);
        }
	}

    public string GetDifficult()
    {
        switch (difficult)
        {
            case Difficult.EASY: return "Easy";
            case Difficult.MEDIUM: return "Medium";
            case Difficult.HARD: return "Hard";
            // Any other value gives an empty label.
            default: return string.Empty;
        }
    }
}
#endregion
