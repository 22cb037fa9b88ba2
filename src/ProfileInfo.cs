/*
 * Snapshot of the current player's profile for display: LoadInfo copies the profile number (shown
 * one-based), missions completed and money into a caption, and stores the image.
 */
using UnityEngine;

public class ProfileInfo {
	public bool exist;
	
	public Rect imageRct;
	public Rect textRct;
	
	public int id;
	public int money;
	public int missComp;
	public Texture image;
	public string text;
	
	public void LoadInfo(Texture img)
	{
		exist = true;
		id = Player.Instance.Id + 1;
		money = Player.Instance.Score;
		missComp = Player.Instance.MissionsCompleted;
		text = "Profile "+id+
			"\nMissions Completed: "+missComp+
			"\nMoney: "+money.ToString("C");
		image = img;
	}
}
