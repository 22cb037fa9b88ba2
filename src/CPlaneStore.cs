/*
 * One airplane offered in the store, as MissionManager.getStoreAndConfig builds it from the plane
 * data: its name and price.
 */
using System;

[Serializable]
public class CPlaneStore
{
	public string name;
	public int price;
}
