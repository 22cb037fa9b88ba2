/*
 * Singleton owning the plane prefab list and the one plane spawned for play. The Airplane property
 * spawns it on first access: from planeIndex when debug is on in the editor, otherwise from
 * Player's choice. Id lookups scan the prefabs for a matching Airplane.id. The spawned clone's id
 * is then replaced by its list index, which AdjustedVectorPos relies on.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaneManager : MonoBehaviour
{
	static PlaneManager instance;

	public static PlaneManager Instance
	{
		get { return instance; }
	}

	public List<GameObject> airplanes;
	public List<GameObject> freeAirplanes;

	public AirplaneInfo[] airplanesInfos;

	Airplane airplane;

	public Airplane Airplane
	{
		get
		{
			if (airplane == null)
			{
				if (debug && Application.isEditor)
					Instantiate(planeIndex);
				else
					Instantiate(Player.Instance.PlaneIndex);
			}

			return airplane;
		}
	}

	public List<GameObject> Airplanes
	{
		get { return airplanes; }
	}

	public bool debug;
	public int planeIndex;

	void Awake()
	{
		if (Instance != null)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	public void Instantiate(int id)
	{
		int indx = CheckIDExists(id);

		if (indx < 0)
		{
			Debug.LogError("AirplaneID dont exist :" + id);
			return;
		}
		
		// Places the clone at the manager's position, offset by the prefab's own position, gives
		// it the manager's rotation, and parents it to the manager.
		GameObject obj = Instantiate(Airplanes[indx], transform.position + Airplanes[indx].transform.position, transform.rotation) as GameObject;;		
		obj.transform.parent = transform;
		airplane = obj.GetComponent<Airplane>();
		airplane.id = indx;
	}

	/// <summary>
	/// Returns the list index of the first prefab whose Airplane.id matches, or -1 if none does.
	/// Prefabs without an Airplane component are skipped.
	/// </summary>
	public int CheckIDExists(int id)
	{
		for (int i = 0; i < Airplanes.Count; i++)
		{
			Airplane plane = Airplanes[i].GetComponent<Airplane>();
			
			if (plane != null)
			{
				if (plane.id == id)
				{
					return i;
				}
			}
		}

		return -1;
	}

	public Airplane[] GetAirplanesComp()
	{
		Airplane[] result = new Airplane[Airplanes.Count];
		
		for (int i = 0; i < Airplanes.Count; i++)
		{
			result[i] = Airplanes[i].GetComponent<Airplane>();
		}
		
		return result;
	}

	public Airplane GetAirplaneComp(int id)
	{
		int indx = CheckIDExists(id);

		if (indx==-1)
			return null;

		return Airplanes[indx].GetComponent<Airplane>();
	}

	/// <summary>
	/// Checks a list index range, not the prefab ids.
	/// </summary>
	public bool IsIDValid(int id)
	{
		return (id >= 0 && id < Airplanes.Count);
	}

	public GameObject GetAirplaneObjByID(int id)
	{
		int indx = CheckIDExists(id);

		if (indx<0)
		{
			Debug.LogError("Invalid Airplane ID: " + id);
			return null;
		}

		return Airplanes[indx];
	}

	public Vector3 AdjustedVectorPos()
	{
		return Airplanes[airplane.id].transform.position;
	}

	public bool CheckRequisites(int indx)
	{
		Airplane airplane = Airplanes[indx].GetComponent<Airplane>();

		if (airplane == null)
			return false;
		
		// Takes a list index. The cheat flag unlocks any plane that has an Airplane component.
		return airplane.CheckRequisites() || StateKeeper.Instance.CheatPlanes;
	}
}
