using UnityEngine;

public class AnalogStick : MonoBehaviour 
{
	public Texture baseBG;
	public Texture thumb;
	public Rect area, thumPos;
	
	public AnalogStick ()
	{
		
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI()
	{
		
	}
}
