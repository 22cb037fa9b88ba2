/*
 * Persistent singleton holding the weapon ammo containers. The first instance survives scene loads
 * and numbers each container's id by its array index, and later copies destroy themselves. Weapons
 * exposes the live array, WeaponsClone returns a new array of per-element clones, and LoadAmmo
 * copies amounts in by index.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{

    private static WeaponManager instance;
    public CAmmoContainer[] weapons;

    public float time;

    public static WeaponManager Instance
    {
        get
        {
            return instance;
        }
    }

    public static CAmmoContainer[] Weapons
    {
        get
        {
            return Instance.weapons;
        }
    }

    public static CAmmoContainer[] WeaponsClone
    {
        get
        {
            return Instance.CloneWeapons();
        }
    }

    void Awake()
    {
        if (instance)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        // Keeps this manager, and so the ammo state, alive across scene loads.
        DontDestroyOnLoad(this);

        for (int i = 0; i < weapons.Length; i++)
        {
            // Each container's id equals its index in weapons.
            weapons[i].id = i;
        }
    }

    void Start()
    {

    }

    void Update()
    {
        // Accumulates seconds since this instance's first Update, across scene loads.
        time += Time.deltaTime;
    }
    public void LoadAmmo(CAmmoContainer[] ammo)
    {
        // ammo is matched to weapons by index and must have at least weapons.Length entries; only
        // amount is copied.
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].amount = ammo[i].amount;
        }
    }

    private CAmmoContainer[] CloneWeapons()
    {
        CAmmoContainer[] nWeapons = new CAmmoContainer[weapons.Length];

        for (int i = 0; i < weapons.Length; i++)
        {
            // The array is new and each slot holds its element's Clone result, not the live
            // container.
            nWeapons[i] = weapons[i].Clone();
        }

        return nWeapons;
    }
}
