/*
 * Builds the mission list from the missionConfig JSON, builds the plane and weapon store entries
 * from the planes and weapons configs, and points the player's profile at the mission to fly next.
 * LoadMissionConfig fills missions and records their count in Player.CompleteMission.
 * getStoreAndConfig rebuilds both store lists and the owned planes, then saves the profile.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;


public partial class MissionManager
{
    public TextAsset missionConfig;

    /// <summary>
    /// Built by getStoreAndConfig in planes-config order, so getPlaneStore's index is a position in
    /// that file, not a plane's index field.
    /// </summary>
    public List<CPlaneStore> storeConfig;
    public List<CWeaponStore> weaponConfig;
    private JsonData json;
    private List<PlaneData> planeInfo;
    private List<WeaponData> weaponInfo;

    public void setMission(Mission mission)
    {
        Player.Instance.nextMissionID = mission.missionID;
    }

    public void NewMission(int missionID)
    {
        Player.Instance.ResetMission(missionID);
        // ResetMission records missionID as the result's id, but nextMissionID is then taken from
        // the list entry at position missionID, so the two agree only when ids match list
        // positions.
        Player.Instance.nextMissionID = missions[missionID].missionID;
    }

    public Mission GetMissionByAlias(string alias)
    {
        // Looks the mission up by its name; an unknown name passes -1 on to GetMissionByID.
        return MissionManager.Instance.GetMissionByID(Player.Instance.GetMissionID(alias));
    }

    public CPlaneStore getPlaneStore(int index)
    {
        return storeConfig[index];
    }

    public CWeaponStore getWeaponStore(int index)
    {
        return weaponConfig[index];
    }

    public void getStoreAndConfig()
    {
        // Configuring weapon store and store itself
        weaponInfo = JsonConfigMenager.LoadWeaponInfo();
        storeConfig = new List<CPlaneStore>();
        weaponConfig = new List<CWeaponStore>();
        foreach (var weapons in weaponInfo)
        {
            CWeaponStore newWeapon = new CWeaponStore();
            newWeapon.name = weapons.name;
            newWeapon.price = weapons.price;
            newWeapon.shipAmount = weapons.launchedAmount;
            weaponConfig.Add(newWeapon);
        }

        // Configuring plane Store and plane data
        planeInfo = JsonConfigMenager.LoadPlaneData();

        foreach (var plane in planeInfo)
        {
            CPlaneStore newPlane = new CPlaneStore();
            newPlane.price = plane.price;
            newPlane.name = plane.name;
            storeConfig.Add(newPlane);
			// Each call sets every listed plane's ownership to the config's owned flag, replacing
			// what the profile loaded; index must be below the 16 planes Player keeps.
			Player.Instance.plane[plane.index].purchased = plane.owned;
        }

        Player.Instance.Save();

    }
	
	void LoadMissionConfig () 
	{
		// Init the missions
		this.missions = new List<Mission>();

        this.json = JsonMapper.ToObject(missionConfig.ToString());
        for (int i = 0; i < json["missions"].Count; i++)
        {
            Mission _mission = new Mission();
            _mission.missionID = (int)json["missions"][i]["id"];
            _mission.missionName = (string)json["missions"][i]["name"];
            _mission.description = (string)json["missions"][i]["description"];
            _mission.objective = (string)json["missions"][i]["objective"];
            _mission.scene = (string)json["missions"][i]["scene"];
            _mission.index = (int)json["missions"][i]["level"];
            _mission.weaponCounters = new List<CWeaponTarget>();
            // Every mission entry needs a weaponCounter array, possibly empty; each element gives
            // the weapon kind, the total required and the hits.
            for (int j = 0; j < json["missions"][i]["weaponCounter"].Count; j++)
            {
                CWeaponTarget cwpTarget = new CWeaponTarget();
                cwpTarget.weaponType = (string)json["missions"][i]["weaponCounter"][j]["weaponType"];
                cwpTarget.requiredAmount = (int)json["missions"][i]["weaponCounter"][j]["total"];
                cwpTarget.hitsToAnnoy = (int)json["missions"][i]["weaponCounter"][j]["hits"];
                _mission.weaponCounters.Add(cwpTarget);
            }
            missions.Add(_mission);
            
        }

		Player.Instance.CompleteMission = missions.Count;
    }
}
