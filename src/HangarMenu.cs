/*
 * Runs the hangar, where left and right inputs cycle through the plane objects, sliding this
 * object along x toward the chosen plane and moving the light onto it. A shop window beside it
 * lets the player set ammo amounts per row, capped by each row's maxAmount and the cash in
 * Player.Instance.Score. Purchase adds the amounts into Player.Instance.ammo, takes the cost from
 * Score, clears the rows and saves.
 */
using UnityEngine;

public class HangarMenu : MonoBehaviour
{
	public GUISkin skin;
	public Texture2D f18settings;
	public Texture2D mig23settings;
	public GameObject lightObj;
	
	public GameObject[] planes;
	
	public CAmmoContainer[] ammos;

	private bool showButtons=true;
	int indexplane;
	float nextPos;
	int amount;
	
	Vector2 scrollPosition;
	
	public GUIStyle loadingStyle;
	
	Rect leftMenuPos;
	Rect rightMenuPos;
	
	void Start()
	{
		Screen.showCursor = true;
		Screen.lockCursor = false;

        indexplane = Player.Instance.PlaneIndex;
		
		Player.Instance.LoadAmmo(ammos);
		
		// The target sits one unit left of the selected plane's x, and Update eases toward it
		// rather than jumping.
		nextPos = planes[indexplane].transform.position.x - 1.0f;
		lightObj.transform.position = planes[indexplane].transform.position;
		leftMenuPos = new Rect(10,Screen.height/8,Screen.width/6,Screen.height/8);
		rightMenuPos = new Rect(Screen.width - Screen.width/6 - 10,Screen.height/8,Screen.width/6,Screen.height/8);
	}
	
	void Update()
	{
		if(Input.GetButtonUp("rightMenu"))
		{
			indexplane++;
			// Wraps around, so going right from the last plane selects index 0.
			if(indexplane >= planes.Length)
				indexplane = 0;
                nextPos = planes[indexplane].transform.position.x - 1.0f;
		lightObj.transform.position = planes[indexplane].transform.position;
		}
		else if(Input.GetButtonUp("leftMenu"))
		{
			indexplane--;
			if(indexplane < 0)
				indexplane = planes.Length - 1;
                nextPos = planes[indexplane].transform.position.x - 1.0f;
		lightObj.transform.position = planes[indexplane].transform.position;
		}
		
		Vector3 _pos = transform.position;
		// Each frame covers a fixed share of the remaining distance, so movement slows near the
		// target; at 60 fps that is about 3.3/60 ≈ 5.5% per frame.
		_pos.x = Mathf.Lerp(_pos.x, nextPos, Time.deltaTime * 3.3f);
		transform.position = _pos;
	}
	
	void OnGUI()
	{
		GUI.skin = skin;
		GUILayout.Window(0, rightMenuPos, ShopWindow, string.Empty);
	}

	void ShopWindow(int id)
	{
		
		GUILayout.Label("Available cash: $" + Player.Instance.Score);
		
		GUILayout.BeginVertical();
		
		if(GUILayout.Button("Auto-buy", GUILayout.MinHeight(30)))
		{
			// Sets fixed amounts for the first three rows without checking cash, so ammos needs at
			// least three entries; the Purchase check below still applies.
			ammos[0].amount = 8;
			ammos[1].amount = 4;
			ammos[2].amount = 1;			
		}
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		GUILayout.BeginVertical();
		// The total is rebuilt on every GUI pass from amount × price, so edits from the text field
		// or buttons are reflected at once.
		int _totalBuy = 0;
		
		for(int i=0; i<ammos.Length; i++)
		{
			_totalBuy += ammos[i].amount * ammos[i].price;
			
			GUILayout.BeginHorizontal();
			GUILayout.Label(ammos[i].storeTexture, GUILayout.Width(100), GUILayout.Height(50));
			GUILayout.Label(ammos[i].aName + " - $" + ammos[i].price);
			
			ammos[i].amount = StaticMethods.SafeConvertInt32(GUILayout.TextField(ammos[i].amount + ""));

			if(GUILayout.Button("+", GUILayout.MinWidth(40), GUILayout.MinHeight(40)))
			{
				// The cash limit uses the running total of rows up to and including this one.
				// Example: Score 100, running total 90, price 15 gives 105 > 100, so the increment
				// is refused.
				if(ammos[i].amount < ammos[i].maxAmount && _totalBuy + ammos[i].price <= Player.Instance.Score)
					ammos[i].amount += 1;
			}
			
			if(GUILayout.Button("-",GUILayout.MinWidth(40), GUILayout.MinHeight(40)))
			{
				if(ammos[i].amount > 0)
					ammos[i].amount -= 1;
			}
			
			GUILayout.EndHorizontal();
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUILayout.Label("Total for purchase: $" + _totalBuy);
		
		if(GUILayout.Button("Purchase", GUILayout.MinHeight(30)))
		{
			if(_totalBuy <= Player.Instance.Score)
			{
				for(int i=0; i<ammos.Length; i++)
				{
					if(ammos[i].amount <= 0)
						continue;
					
					// -1 means the player's stock plus this row would exceed maxAmount, and -2
					// means the player owns none of this ammo yet.
					int _pm =  PlayerAmmoExists(ammos[i]);
					if(_pm == -1)
					{
						// Rows that would overflow are taken out of the charge and not added,
						// though they are still reset to zero below.
						_totalBuy -= ammos[i].amount * ammos[i].price;
						continue;
					}
						
					// Only -2 can reach this point, so a new container is created for ammo the
					// player does not own.
					if(_pm < 0)
					{
						CAmmoContainer _cc  = new CAmmoContainer();
						_cc.aName = ammos[i].aName;
						_cc.amount += ammos[i].amount;
						_cc.type = ammos[i].type;
						Player.Instance.ammo.Add(_cc);
					}
					else
						Player.Instance.ammo[_pm].amount += ammos[i].amount;
				}	
				Player.Instance.Score -= _totalBuy;
				foreach(CAmmoContainer p in ammos)
					p.amount = 0;
				
				Player.Instance.Save();
			}
		}
		
		GUILayout.EndVertical();
	}
	
	int AmmoExists(CAmmoContainer ammo)
	{
		for(int i=0; i<StateKeeper.Instance.nextMissionPurchase.Count; i++)
		{
			if(StateKeeper.Instance.nextMissionPurchase[i].aName == ammo.aName)
			{
				if(StateKeeper.Instance.nextMissionPurchase[i].amount + ammo.amount <= ammo.maxAmount)
					return i;
				else
					return -1;
			}
		}
		return -2;
	}
	
	/// <summary>
	/// Matches the player's ammo by aName and stops at the first match, checking the limit against
	/// the shop row's maxAmount. Example: owning 3 and buying 2 with a max of 4 gives 5 &gt; 4, so
	/// it returns -1.
	/// </summary>
	int PlayerAmmoExists(CAmmoContainer ammo)
	{
		for(int i=0; i<Player.Instance.ammo.Count; i++)
		{
			if(Player.Instance.ammo[i].aName == ammo.aName)
			{
				if(Player.Instance.ammo[i].amount + ammo.amount <= ammo.maxAmount)
					return i;
				else
					return -1;
			}
		}
		return -2;
	}
}
