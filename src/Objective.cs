/*
 * Component whose Completed and Failed methods change no state when called.
 */
using UnityEngine;

public class Objective : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Completed()
	{
	}

	public void Failed()
	{
	}
}
