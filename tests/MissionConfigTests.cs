/*
 * Checks that a MissionManager reading the text configuration agrees with the Catalogue's
 * missions, planes and weapons, and that missions are looked up and chosen through the Player
 * singleton. Each test first calls Manager, which replaces MissionManager.Instance. It then reads
 * the results from that manager and from Player.Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The missions and store configuration (src/Resources) through a MissionManager built in this
// process as the loading screen's is, the previous one destroyed first. The tests share the game's
// singletons, so each sets what it reads.
public class MissionConfigTests
{
	/// <summary>
	/// Returns the component made inside the Build callback; m stays null if that callback is not
	/// run.
	/// </summary>
	static MissionManager Manager()
	{
		MissionManager m = null;
		// Destroying the old singleton's object at once lets the new component become
		// MissionManager.Instance, which the first test checks with Assert.Same.
		if (MissionManager.Instance) Object.DestroyImmediate(MissionManager.Instance.gameObject);
		EngineHost.Build(() =>
		{
			m = new GameObject("MissionManager").AddComponent<MissionManager>();
			m.missionConfig = Resources.Load("missions", typeof(TextAsset)) as TextAsset;
			m.missions = new List<Mission>();
		});
		return m;
	}

	[Fact]
	public void Missions_config_loads_the_catalogues_missions_with_their_weapon_goals()
	{
		MissionManager m = Manager();

		Assert.Same(m, MissionManager.Instance);
		Assert.Equal(Catalogue.Missions.Length, m.missions.Count);
		Assert.Equal(m.missions.Count, Player.Instance.CompleteMission);
		foreach (Catalogue.MissionSpec s in Catalogue.Missions)
		{
			Mission loaded = m.GetMissionByID(s.id);
			Assert.Equal(new[] { s.name, s.description, s.scene }, new[] { loaded.missionName, loaded.description, loaded.scene });
			// The index is one-based: the mission with id 0 has index 1.
			Assert.Equal(s.id + 1, loaded.index);
		}
		// Each goal is printed as type:required:hits, so mission 3 must list exactly these two
		// goals in this order.
		List<CWeaponTarget> goals = m.GetMissionByID(3).weaponCounters;
		Assert.Equal(new[] { "GUIDED_MISSILE:4:1", "BOMB:2:2" },
			goals.ConvertAll(g => g.weaponType + ":" + g.requiredAmount + ":" + g.hitsToAnnoy));
		Assert.Empty(m.GetMissionByID(0).weaponCounters);
	}

	[Fact]
	public void Store_config_lists_the_catalogues_planes_and_weapons_and_marks_the_owned_planes()
	{
		MissionManager m = Manager();
		WeaponManager weapons = null;
		EngineHost.Build(() => weapons = Catalogue.WeaponManager());
		// Plane 1 is marked bought before the call, yet the loop expects only plane 0 bought
		// afterwards, so this checks that getStoreAndConfig overwrites the flag.
		Player.Instance.plane[1].purchased = true;

		m.getStoreAndConfig();

		List<GameObject> planes = Catalogue.Planes();
		Assert.Equal(planes.Count, m.storeConfig.Count);
		for (int i = 0; i < planes.Count; i++)
		{
			Airplane a = planes[i].GetComponent<Airplane>();
			Assert.Equal(a.pName + " " + a.price, m.getPlaneStore(i).name + " " + m.getPlaneStore(i).price);
			Assert.Equal(i == 0, Player.Instance.plane[i].purchased);
		}
		Assert.Equal(weapons.weapons.Length, m.weaponConfig.Count);
		for (int i = 0; i < weapons.weapons.Length; i++)
		{
			CAmmoContainer c = weapons.weapons[i];
			CWeaponStore w = m.getWeaponStore(i);
			// The weapon store's shipAmount must match the container's hitableAmount.
			Assert.Equal(c.aName + " " + c.price + " " + c.hitableAmount, w.name + " " + w.price + " " + w.shipAmount);
		}
	}

	[Fact]
	public void A_mission_is_found_by_its_name_and_chosen_by_itself_or_by_its_id()
	{
		MissionManager m = Manager();
		Player.Instance.nextMissionID = 0;

		Mission third = m.GetMissionByAlias("Mission 3");
		Assert.Equal("Mission3", third.scene);
		Assert.Null(m.GetMissionByAlias("Mission 9"));
		// Lookup by alias matches the name exactly, case included.
		Assert.Null(m.GetMissionByAlias("mission 3"));

		m.setMission(third);
		// setMission stores the zero-based id: "Mission 3" gives 2.
		Assert.Equal(2, Player.Instance.nextMissionID);
		Assert.Same(third, m.GetNextMission());

		// Cleared first, so the checks below can only see the mission that NewMission made.
		Player.Instance.currentMission = null;
		m.NewMission(1);
		Assert.Equal(1, Player.Instance.nextMissionID);
		Assert.Equal(1, Player.Instance.currentMission.missionID);
		Assert.False(Player.Instance.currentMission.success);
	}
}
