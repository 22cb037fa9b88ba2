/*
 * The pilot profile, one instance for the whole run, over three saved slots (Id 0 to 2). Each
 * slot keeps in PlayerPrefs, under "pid{Id}..." keys, the money, the plane and hangar slot last
 * flown, the next mission, the last loading hint, whether the game was finished, each completed
 * mission with its best badge, the ammo stock and the planes owned. LoadStatus reads slot Id,
 * Save and SaveStatus write it, and DeletePlayer also removes the hangar keys HangarSlot writes
 * for that player. currentMission holds the result of the mission being flown; it is not saved.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player
{
	const int Profiles = 3;
	// Bounds for the hangar keys HangarSlot writes for a player: one hangar slot per plane, and
	// the ammo ids of WeaponManager's list.
	const int MaxPlanes = 16;
	const int MaxAmmoIds = 32;

	static readonly string[] profileKeys = { "exists", "score", "plane", "slot", "next", "hint",
		"finished", "missions", "ammo", "planes" };

	static Player instance;
	public static Player Instance
	{
		get
		{
			if (instance == null)
				instance = new Player();
			return instance;
		}
	}

	int id;
	int score;
	int planeIndex;
	int slotIndex;
	int lastHintIndex;
	bool finishedTheGame;
	int completeMission;
	// Completed missions by id, each with the best badge earned in it.
	Dictionary<int, int> missionRanks = new Dictionary<int, int>();

	public int nextMissionID;
	public List<CAmmoContainer> ammo;
	public PlayerPlane[] plane;
	public MissionResult currentMission;

	public int Id
	{
		get { return id; }
		set { id = value; }
	}

	public int Score
	{
		get { return score; }
		set { score = value; }
	}

	public int PlaneIndex
	{
		get { return planeIndex; }
		set { planeIndex = value; }
	}

	public int SlotIndex
	{
		get { return slotIndex; }
		set { slotIndex = value; }
	}

	public int LastHintIndex
	{
		get { return lastHintIndex; }
		set { lastHintIndex = value; }
	}

	public bool FinishedTheGame
	{
		get { return finishedTheGame; }
		set { finishedTheGame = value; }
	}

	/// <summary>
	/// Number of missions in the loaded mission list.
	/// </summary>
	public int CompleteMission
	{
		get { return completeMission; }
		set { completeMission = value; }
	}

	public int MissionsCompleted
	{
		get { return missionRanks.Count; }
	}

	public bool LostAirplane
	{
		get { return currentMission != null && currentMission.lostAirplane; }
	}

	Player()
	{
		Clear();
	}

	/// <summary>
	/// Puts every profile value back to a new pilot's: no money, the first plane and slot, the
	/// first mission next, no hint shown, nothing completed, no ammo, no plane owned.
	/// </summary>
	void Clear()
	{
		score = 0;
		planeIndex = 0;
		slotIndex = 0;
		nextMissionID = 0;
		lastHintIndex = -1;
		finishedTheGame = false;
		missionRanks.Clear();
		ammo = new List<CAmmoContainer>();
		plane = new PlayerPlane[MaxPlanes];
		for (int i = 0; i < plane.Length; i++)
		{
			plane[i] = new PlayerPlane();
		}
		currentMission = null;
	}

	string Key(string name)
	{
		return "pid" + id + name;
	}

	public bool ExistID(int pid)
	{
		return PlayerPrefs.GetInt("pid" + pid + "exists", 0) == 1;
	}

	public void NewPlayer()
	{
		DeleteKeys(id);
		Clear();
		SaveStatus();
	}

	public void LoadStatus()
	{
		Clear();
		score = PlayerPrefs.GetInt(Key("score"), 0);
		planeIndex = PlayerPrefs.GetInt(Key("plane"), 0);
		slotIndex = PlayerPrefs.GetInt(Key("slot"), 0);
		nextMissionID = PlayerPrefs.GetInt(Key("next"), 0);
		lastHintIndex = PlayerPrefs.GetInt(Key("hint"), -1);
		finishedTheGame = PlayerPrefs.GetInt(Key("finished"), 0) == 1;

		foreach (KeyValuePair<string, int> entry in ReadPairs(PlayerPrefs.GetString(Key("missions"), "")))
		{
			int mid;
			if (int.TryParse(entry.Key, out mid))
				missionRanks[mid] = entry.Value;
		}

		foreach (KeyValuePair<string, int> entry in ReadPairs(PlayerPrefs.GetString(Key("ammo"), "")))
		{
			CAmmoContainer held = new CAmmoContainer();
			held.aName = entry.Key;
			held.amount = entry.Value;
			ammo.Add(held);
		}

		foreach (string entry in PlayerPrefs.GetString(Key("planes"), "").Split(';'))
		{
			int index;
			if (int.TryParse(entry, out index) && index >= 0 && index < plane.Length)
				plane[index].purchased = true;
		}
	}

	public void Save()
	{
		SaveStatus();
	}

	public void SaveStatus()
	{
		PlayerPrefs.SetInt(Key("exists"), 1);
		PlayerPrefs.SetInt(Key("score"), score);
		PlayerPrefs.SetInt(Key("plane"), planeIndex);
		PlayerPrefs.SetInt(Key("slot"), slotIndex);
		PlayerPrefs.SetInt(Key("next"), nextMissionID);
		PlayerPrefs.SetInt(Key("hint"), lastHintIndex);
		PlayerPrefs.SetInt(Key("finished"), finishedTheGame ? 1 : 0);
		PlayerPrefs.SetString(Key("missions"), MissionsText());

		string text = string.Empty;
		foreach (CAmmoContainer held in ammo)
		{
			text += (text.Length > 0 ? ";" : string.Empty) + held.aName + ":" + held.amount;
		}
		PlayerPrefs.SetString(Key("ammo"), text);

		text = string.Empty;
		for (int i = 0; i < plane.Length; i++)
		{
			if (plane[i].purchased)
				text += (text.Length > 0 ? ";" : string.Empty) + i;
		}
		PlayerPrefs.SetString(Key("planes"), text);

		PlayerPrefs.Save();
	}

	public void DeletePlayer()
	{
		DeleteKeys(id);
		Clear();
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Deletes all three profiles; the settings and the accelerometer calibration stay.
	/// </summary>
	public void ClearProfiles()
	{
		for (int pid = 0; pid < Profiles; pid++)
		{
			DeleteKeys(pid);
		}
		Clear();
		PlayerPrefs.Save();
	}

	void DeleteKeys(int pid)
	{
		foreach (string name in profileKeys)
		{
			PlayerPrefs.DeleteKey("pid" + pid + name);
		}

		for (int h = 0; h < MaxPlanes; h++)
		{
			PlayerPrefs.DeleteKey("pID_hangar" + h + "player" + pid);
			for (int a = 0; a < MaxAmmoIds; a++)
			{
				PlayerPrefs.DeleteKey("pid" + pid + "hid" + h + "aid" + a + "amnt");
			}
		}
	}

	public void PrintStatus()
	{
		Debug.Log("Player " + id + ": money " + score + ", plane " + planeIndex + ", slot " + slotIndex +
			", next mission " + nextMissionID + ", missions completed " + MissionsCompleted +
			" [" + MissionsText() + "], finished " + finishedTheGame);
	}

	/// <summary>
	/// Starts the result of a new run of the next mission.
	/// </summary>
	public void NewMission()
	{
		currentMission = new MissionResult();
		currentMission.missionID = nextMissionID;
	}

	public void ResetMission(int missionID)
	{
		nextMissionID = missionID;
		NewMission();
	}

	/// <summary>
	/// Records the mission of the current run as completed, keeping the best badge earned in it.
	/// </summary>
	public void AddMissionResult(int badgeIndex)
	{
		int mid = currentMission != null ? currentMission.missionID : nextMissionID;
		int best;
		if (!missionRanks.TryGetValue(mid, out best) || badgeIndex > best)
		{
			missionRanks[mid] = badgeIndex;
		}
	}

	public bool IsMissionCompleted(int missionID)
	{
		return missionRanks.ContainsKey(missionID);
	}

	public int MissionRank(int missionID)
	{
		int rank;
		if (missionRanks.TryGetValue(missionID, out rank))
			return rank;
		return -1;
	}

	/// <summary>
	/// The id of the mission of the scene's MissionManager with that name, or -1.
	/// </summary>
	public int GetMissionID(string alias)
	{
		if (MissionManager.Instance == null)
			return -1;

		foreach (Mission mission in MissionManager.Instance.missions)
		{
			if (mission.missionName == alias)
				return mission.missionID;
		}
		return -1;
	}

	/// <summary>
	/// Sets the stock to the given kinds of ammo, each with the amount held of it by name; held
	/// ammo of other kinds is kept after them.
	/// </summary>
	public void LoadAmmo(CAmmoContainer[] ammos)
	{
		List<CAmmoContainer> stock = new List<CAmmoContainer>();
		for (int i = 0; i < ammos.Length; i++)
		{
			CAmmoContainer kind = ammos[i].Clone();
			kind.amount = 0;
			foreach (CAmmoContainer held in ammo)
			{
				if (held.aName == kind.aName)
				{
					kind.amount = held.amount;
					break;
				}
			}
			stock.Add(kind);
		}

		foreach (CAmmoContainer held in ammo)
		{
			bool listed = false;
			for (int i = 0; i < ammos.Length; i++)
			{
				listed = listed || ammos[i].aName == held.aName;
			}
			if (!listed)
				stock.Add(held);
		}

		ammo = stock;
	}

	/// <summary>
	/// Copies the airplane's missiles left into the ammo stock of the same name.
	/// </summary>
	public void RemainingMissiles()
	{
		for (int i = 0; i < AirplaneCombat.Instance.missiles.Length; i++)
		{
			foreach (CAmmoContainer container in ammo)
			{
				if (AirplaneCombat.Instance.missiles[i].aName.Equals(container.aName))
				{
					container.amount = AirplaneCombat.Instance.missiles[i].amount;
					break;
				}
			}
		}
	}

	string MissionsText()
	{
		List<int> ids = new List<int>(missionRanks.Keys);
		ids.Sort();
		string text = string.Empty;
		foreach (int mid in ids)
		{
			text += (text.Length > 0 ? ";" : string.Empty) + mid + ":" + missionRanks[mid];
		}
		return text;
	}

	/// <summary>
	/// Reads "name:number;name:number" as SaveStatus writes it, in order; entries that do not
	/// read are skipped.
	/// </summary>
	static List<KeyValuePair<string, int>> ReadPairs(string text)
	{
		List<KeyValuePair<string, int>> pairs = new List<KeyValuePair<string, int>>();
		foreach (string entry in text.Split(';'))
		{
			int colon = entry.LastIndexOf(':');
			int value;
			if (colon > 0 && int.TryParse(entry.Substring(colon + 1), out value))
				pairs.Add(new KeyValuePair<string, int>(entry.Substring(0, colon), value));
		}
		return pairs;
	}
}
