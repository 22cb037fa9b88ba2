/*
 * A serializable record of one ammo type: identity, store data, prefab, stock and cooldown. It
 * adds threshold checks on amount and a field-by-field Clone.
 */
using UnityEngine;
using System;

[Serializable]
public class CAmmoContainer {
	
	public int id;
	public string aName;
	public string discription;
	public Transform prefab;
	
	public int amount;
	public int maxAmount;
	public int hitableAmount;
	
	public TargetType targetType;
	public AmmoType type;
	
	public int price;
	public float cooldown;
	public Texture2D storeTexture;
	
	public bool usesCamera;
	public bool isMulti;	// Whether more of this ammo equipped is available, or not

	void Start() {
		discription += "\nPrice: " + (price < 1000 ? price.ToString("000.00") : price.ToString("0,000.00"));
	}
	
	// Report if ammo is enough (at least 50%)
	public bool IsAmmoEnough
	{
		// The half is compared as a float, so with maxAmount 5 the threshold is 2.5 and amount 3
		// is needed.
		get { return amount >= maxAmount/2f; }
	}
	
	// Report if ammo is exhausting (between 50% and 25%)
	public bool IsAmmoExhausing
	{
		// With maxAmount 8 this holds for amounts 2 and 3; 4 counts as enough.
		get { return amount < maxAmount/2f &&
				amount >= maxAmount/4f; }
	}

	/// <summary>
	/// The references in prefab and storeTexture are shared with the copy, not duplicated.
	/// </summary>
	public CAmmoContainer Clone() {
		CAmmoContainer s = new CAmmoContainer();
		s.id = this.id;
		s.aName = this.aName;
		s.discription = this.discription;
		s.amount = this.amount;
		s.maxAmount = this.maxAmount;
		s.hitableAmount = this.hitableAmount;
		s.targetType = this.targetType;
		s.type = this.type;
		s.price = this.price;
		s.storeTexture = this.storeTexture;
		s.usesCamera = this.usesCamera;
		s.prefab = this.prefab;
		s.cooldown = this.cooldown;
		s.isMulti = this.isMulti;
		return s;
	}
}
