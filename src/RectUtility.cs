/*
 * Converts layouts given as percentages (0 to 100) into pixel rectangles, measured against the
 * screen or another rectangle, with variants that mirror from the right edge or force a square.
 */
using UnityEngine;

public class RectUtility {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public static Rect PropToRect(Rect prop)
	{
		// Example on a 1000x500 screen: (10, 20, 30, 40) becomes (100, 100, 300, 200).
		Rect retrect = new Rect (prop.x/100.0f * Screen.width, 
		                         prop.y/100.0f * Screen.height, 
		                         prop.width/100.0f * Screen.width, 
		                         prop.height/100.0f * Screen.height);

		return retrect;
	}

	public static Rect PropToRect(Rect prop, Rect reff)
	{
		// Uses percentages of the reference's width and height only; the reference's position is
		// not added.
		Rect retrect = new Rect (prop.x/100.0f * reff.width, 
		                         prop.y/100.0f * reff.height, 
		                         prop.width/100.0f * reff.width, 
		                         prop.height/100.0f * reff.height);
		
		return retrect;
	}

	public static Rect PropToRect_Right(Rect prop)
	{
		Rect retrect = new Rect (prop.x/100.0f*Screen.width, 
		                         prop.y/100.0f*Screen.height, 
		                         prop.width/100.0f*Screen.width, 
		                         prop.height/100.0f*Screen.height);
		// Turns x into a distance from the right edge: x 5 and width 10 on a 1000-wide screen give
		// x 850, so the right side sits 50 pixels from the edge.
		retrect.x = Screen.width - retrect.x - retrect.width; 
		return retrect;
	}

	public static Rect PropToRect_RightHSqr(Rect prop)
	{
		Rect retrect = new Rect (prop.x/100.0f*Screen.width, 
		                         prop.y/100.0f*Screen.height, 
		                         prop.width/100.0f*Screen.width, 
		                         prop.height/100.0f*Screen.height);
		// Squaring happens before mirroring, so the gap to the right edge uses the final width.
		retrect.width = retrect.height; 
		retrect.x = Screen.width - retrect.x - retrect.width; 
		return retrect;
	}

	public static Rect PropToRectWSqr(Rect prop)
	{
		Rect retrect = RectUtility.PropToRect (prop); 
		retrect.height = retrect.width; 
		return retrect; 
	}
	
	public static Rect PropToRectHSqr(Rect prop)
	{
		Rect retrect = RectUtility.PropToRect (prop); 
		retrect.width = retrect.height; 
		return retrect; 
	}

	//Rect del gui controlator pasado a rect del motor de juego
	public static Rect RectToScreen(Rect rect)
	{
		Rect retRect = new Rect(rect.x, Screen.height - rect.y - rect.height, 
		              rect.width, rect.height);


		return retRect; 
	}
}
