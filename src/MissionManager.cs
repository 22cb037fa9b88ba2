/*
 * Keeps the scene's mission list behind a static instance and forwards gameplay events to the
 * mission that Awake picks by missionIndex. It also looks up missions by ID for the player's next
 * choice. It ends the mission when a protected unit is lost, or, for defend missions only, when an
 * escorted follower arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class MissionManager : MonoBehaviour
{
    #region VARIABLES
    private static MissionManager instance;

    public List<Mission> missions;

    [HideInInspector]
	public int missionIndex;

    private Mission currentMission;
    #endregion

    #region PROPERTIES
    public Mission CurrentMission { get { return currentMission; } }
    public static MissionManager Instance
    {
        get { return instance; }
    }
    #endregion

    void Awake()
    {
        if (instance != null) { Destroy(this.gameObject); return; }
        instance = this;
        if (missionConfig != null) LoadMissionConfig();

        // This runs in Awake, so missionIndex must already be set and missions must hold at least
        // missionIndex + 1 entries.
        currentMission = missions[missionIndex];
    }

    // Update is called once per frame
    void Update()
    {  
    }

    #region Mission

    public void StartMission()
	{
        currentMission.StartMission();
    }
	
	public void EnemyKilled()
	{
		currentMission.EnemyKilled();
	}

	public void DeffTargetDestr()
	{
        GameController.Instance.MissionFailed();
	}

	public Mission GetNextMission()
	{
		return GetMissionByID(Player.Instance.nextMissionID);
	}
	
	public Mission GetMissionByID(int id)
	{
		for (int i = 0; i < missions.Count; i++)
		{
            // Returns the first match, and an unknown ID gives null.
            if (missions[i].missionID == id)
			{
				return missions[i];
			}
		}

		return null; 
	}

    public void FollowerArrived()
    {
        if (currentMission.type == MissionType.DEFEND)
        {
            SuccessMessage();
            GameController.Instance.MissionCompleted(); 
        }
    }

    public void ActivatedEnemy(GameObject enm)
    {
        currentMission.EnemyActivated(enm);
    }

    public void EnemyInstatiated()
    {
        currentMission.EnemyInstatiated();
    }
    #endregion

    public void SuccessMessage()
    {
        currentMission.SuccessMessage();
    }
}
