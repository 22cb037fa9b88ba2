using UnityEngine;

public class FadeInOut : MonoBehaviour
{
	public Texture2D fadeOutTexture;	// the texture that will be displayed on top during fading
	public float fadeSpeed = 0.3f;		// the fading speed
	public int drawDepth = -1000;		// the texture's order in the draw hierarchy: a low number means it renders on top	
	
	public bool fadeOnStart = true;
	bool fade;
	
	float alpha = 1.0f;					// the texture's alpha value between 0 and 1
	float fadeDir = -1.0f;				// the direction to fade: in = -1 or out = 1
	
	ChooseController.Callback callback;
		
	void Start()
	{
		alpha = 1.0f;
		if(fadeOnStart)
			fadeIn();
		else
			enabled = false;
	}
	
	//OnGUI is called for rendering and handling GUI events
	void OnGUI ()
	{		
		alpha += fadeDir * fadeSpeed * Time.deltaTime;	
		alpha = Mathf.Clamp01(alpha);	
		
		// set color of our GUI. In this case our texture. All color and alpha values are between 0 and 1.
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;		
		
		GUI.depth = drawDepth;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
		
		if(alpha <=0 || alpha >= 1)
		{
			enabled = false;
			if(callback != null)
			{
				callback();
				callback = null;
			}
		}
	}
	
	public void fadeIn()
	{
		enabled = true;
		alpha = 1.0f;
        fadeDir = -1.0f;
	}
	
	public void fadeOut()
	{
		enabled = true;
		alpha = 0.0f;
        fadeDir = 1.0f;
	}
	
	public void fadeIn(ChooseController.Callback call)
	{
		callback = call;
		fadeIn();
	}
	
	public void fadeOut(ChooseController.Callback call)
	{
		callback = call;
		fadeOut();
	}
}
