/*
 * Holds the saved state of one hangar slot: which airplane it holds, whether it is occupied and
 * the ammo loaded for that plane. All of it is stored in PlayerPrefs under keys that combine the
 * slot id and the player id. Hangar creates each slot, sets id and then calls Start, which reads
 * the saved airplane id. A value of -1 means the slot is empty; otherwise Start clones the weapon
 * list, caps each weapon at the plane's ammo limit and loads the ammo. Ammo loading depends on the
 * last mission: the slot the player flew from is emptied after a failure or refilled from
 * WeaponManager after a success, while other slots read their stored amounts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HangarSlot
{
    public int id;
    private int playerId;

    private bool isOccupied;
    /// <summary>
    /// Saved id of the plane in this slot; -1 when nothing is stored.
    /// </summary>
    private int airplaneId;
    
    /// <summary>
    /// Position in PlaneManager's list, taken from CheckIDExists on load or set equal to airplaneId
    /// by PlaneBrought and SetID.
    /// </summary>
    private int airplaneIndex;
    
    
    
    public Hangar hangar;
    
    public Transform camPos;
    public Transform lookAt;
    public Transform planeSpot;
    public GameObject gate;
    
    public GameObject lights;
    public Renderer roofImage;
    public Renderer gateImage;

    [HideInInspector]
    public Rect gateBtnProp;
    private Rect gateBtnRct;

    private GameObject instantiated;

    private GameObject reflection;

    public CAmmoContainer[] weapons;

    private Airplane plane;
    
    public int ID
    {
        get { return id; }
    }

    public int PlayerId
    {
        get { return playerId; }
    }

    public bool IsOccupied
    {
        get { return isOccupied; }
    }

    public int AirplaneId
    {
        get { return airplaneId; }
        set { airplaneId = value; }
    }

    public int AirplaneIndex
    {
        get { return airplaneIndex; }
    }

    public CAmmoContainer[] Weapons
    {
        get { return weapons; }
    }

    /// <summary>
    /// id must be set before this runs because every prefs key uses it. weapons is assigned only on
    /// the occupied path.
    /// </summary>
    public void Start()
    {
        playerId = Player.Instance.Id;

        Load();
        if (airplaneId < 0)
        {
            isOccupied = false;
            return;
        }

        weapons = WeaponManager.WeaponsClone;
       
        LoadPlane();
        isOccupied = true;
    }

    void Update()
    {
        //DEBUG KEY
        if (Input.GetKeyDown(KeyCode.Z))
        {
            LastMissionAmmo();
        }
    }
    
    void Load()
    {
        // E.g. slot 2 for player 7 reads "pID_hangar2player7"; a missing key yields -1.
        airplaneId = PlayerPrefs.GetInt("pID_hangar" + id + "player" + playerId, -1);

        if (airplaneId == -1)
        {
            return;
        }

        // When no plane is saved, airplaneIndex keeps its previous value.
        airplaneIndex = PlaneManager.Instance.CheckIDExists(airplaneId);
    }

    void Save()
    {
        PlayerPrefs.SetInt("pID_hangar" + id + "player" + playerId, airplaneId);
        PlayerPrefs.Save();
    }

    public void LostPlane(int id)
    {
        // The key is built from the argument, which Hangar passes as the lost plane's id.
        PlayerPrefs.DeleteKey("pID_hangar" + id + "player" + playerId);
        isOccupied = false;
        PlayerPrefs.Save();
    }

    public void OnArrived()
    {
        Debug.Log("TODO Fix this");
    }

    public void TakeOff()
    {
        WeaponManager.Instance.LoadAmmo(weapons);
    }


    IEnumerator TakingOff(Callback call)
    {
        // Turns the plane spot each frame by a Slerp fraction of 2 times deltaTime until its y
        // angle is within 0.2 degrees of 180. The fade then starts at 25% of the takeoff clip, and
        // the callback runs 60% later, 85% in all.
        float angle = planeSpot.rotation.eulerAngles.y;

        // align the plane towards the rotunda, with a proper angle
        while (angle < 179.8f || angle > 180.2f)
        {
            planeSpot.rotation = Quaternion.Slerp(planeSpot.rotation, Quaternion.Euler(Vector3.up * 180), 2.0f * Time.deltaTime);
            yield return 0;
            angle = planeSpot.rotation.eulerAngles.y;
        }
    
        planeSpot.animation.CrossFade("takeoff", 1.5f);

        yield return new WaitForSeconds(planeSpot.animation["takeoff"].length * 0.25f);

        Camera.main.GetComponent<FadeInOut>().fadeOut();
        reflection.SetActive(false);
        yield return new WaitForSeconds(planeSpot.animation["takeoff"].length * 0.6f);
        call();
    }

    IEnumerator Arrived()
    {

        //lights are off, play sound
        gate.animation.Play("open");
        // The lights come on halfway through the gate's open clip.
        yield return new WaitForSeconds(gate.animation["open"].length * 0.5f);
        LightsOn();
        
    }
    
    public void OnLeft()
    {
        //if the plane is occupied, play it off
        if (isOccupied)
        {
        }
    }
    
    



    //connects to PlaneManager to retrieve complete info on plane

    public void PlaneBrought(int planeIndx)
    {
        playerId = Player.Instance.Id;
        airplaneIndex = planeIndx;
        airplaneId = planeIndx;
        Debug.Log(airplaneId);
        // Existing weapons are kept, so ammo already held is not replaced by a fresh clone.
        if (weapons == null || weapons.Length == 0)
        {
            weapons = WeaponManager.WeaponsClone;
        }
        
        LoadPlane();
        isOccupied = true;
        Save();
    }

    /// <summary>
    /// Changes the plane in memory only; nothing is saved here.
    /// </summary>
    public void SetID(int planeIndx)
    {
        airplaneIndex = planeIndx;
        airplaneId = planeIndx;
        
        

    }

    /// <summary>
    /// A null airplane component stops here, leaving limits and ammo as they were.
    /// </summary>
    void LoadPlane()
    {
        plane = PlaneManager.Instance.GetAirplaneComp(airplaneIndex);
        if (plane == null) return;
        SetAmmoLimit();
        LoadAmmo();
        
    }

    void SetAmmoLimit()
    {
        if (plane.ammoLimit == null || plane.ammoLimit.Length == 0)
        {
            Debug.Log("NO plane ammo limit");
            return;
        }

        // Limits are applied only when both arrays match one to one by position.
        if (plane.ammoLimit.Length != weapons.Length)
        {
            Debug.Log("Incompatible length of ammolimit: " + plane.ammoLimit.Length + " and weapons: " + weapons.Length);
            return;
        }

        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].maxAmount = plane.ammoLimit[i];
        }
    }

    /// <summary>
    /// Copies amounts by position, so ammo must have at least as many entries as weapons.
    /// </summary>
    public void AddAmmo(CAmmoContainer[] ammo)
    {
        string strng = string.Empty;
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].amount = ammo[i].amount;
            strng += "sltammo nme: " + weapons[i].aName + " rcvdammo nme: " + ammo[i].aName + " amnt: " + weapons[i].amount + "\n" ;
        }

    }

    public void LastMissionAmmo()//called by dev
    {
        AddAmmo(WeaponManager.Weapons);
        SaveAmmo();
        Debug.Log("Last mission ammo");
    }

    /// <summary>
    /// Stored amounts use keys such as "pid7hid2aid3amnt" for player 7, slot 2, weapon 3,
    /// defaulting to 0.
    /// </summary>
    public void LoadAmmo()
    {
        if (Player.Instance.SlotIndex == this.id && Player.Instance.currentMission != null)
        {
            if (!Player.Instance.currentMission.success)
            {
                ClearAmmo();
            }
            else
            {
                LastMissionAmmo();
            }
        }
        else
        {
            foreach (CAmmoContainer cac in weapons)
            {
                cac.amount = PlayerPrefs.GetInt("pid" + playerId + "hid" + id + "aid" + cac.id + "amnt", 0);
            }
            Debug.Log("Loaded Ammo");
        }
    }

    public void SaveAmmo()
    {
        foreach (CAmmoContainer cac in weapons)
        {
            PlayerPrefs.SetInt("pid" + playerId + "hid" + id + "aid" + cac.id + "amnt", cac.amount);
        }
        Debug.Log("Saved Ammo");
    }

    public void ClearAmmo()
    {
        foreach (CAmmoContainer cac in weapons)
        {
            cac.amount = 0;
        }
    }

    /// <summary>
    /// Sums all weapon amounts; Hangar treats a total of zero as out of ammo and asks for
    /// confirmation.
    /// </summary>
    public int TotalAmmo()
    {
        int total = 0;
        for (int i = 0; i < weapons.Length; i++)
        {
                total += weapons[i].amount;
                
        }
        return total;
    }

    public void LightsOn()
    {
        lights.SetActive(true);
        
    }

    public void LightsOff()
    {
        lights.SetActive(false);
    }
    
    //connects to GUI
    public delegate void Callback();

    /// <summary>
    /// Forwards this slot's id to Hangar.SelectedSlot, which switches to the front view.
    /// </summary>
    public void Selected()
    {
        hangar.SelectedSlot(id);
    }



}
