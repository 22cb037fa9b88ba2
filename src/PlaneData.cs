/*
 * One entry of the planes config (Resources/planes): name, price, the plane's index and whether a
 * new player owns it.
 */
public class PlaneData
{
	public string name;
	public int price;
	public int index;
	public bool owned;
}
