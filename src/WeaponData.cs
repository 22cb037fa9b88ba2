/*
 * One entry of the weapons config (Resources/weapons): name, price and the amount a purchase
 * delivers.
 */
public class WeaponData
{
	public string name;
	public int price;
	public int launchedAmount;
}
