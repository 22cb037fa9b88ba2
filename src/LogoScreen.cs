/*
 * Shows a centred square logo once per run, behind a fade-in, then opens the title screen. It does
 * this either after a timed fade-out or at once on a mouse click.
 */
using System.Collections;
using UnityEngine;

public class LogoScreen : MonoBehaviour
{
	public float hProp;
	public float duration;
	public Texture logo;
	public FadeInOut fade;
	public TitleScreen title;
	bool ending;

	static public bool firstShow = true;

	Rect logoRct;
	
	void Start()
	{
		// Destroy takes effect at the end of the frame, so the rest of Start still runs.
		if(!LogoScreen.firstShow)
			Destroy(gameObject);
		else
			LogoScreen.firstShow = false;
		
		fade.fadeIn();
		// The coroutine is started by name, because stopping it by name in Update only works that
		// way.
		StartCoroutine("WaitToSkip");
		
		float _d = hProp*Screen.height;
		
		logoRct.height = _d;
		logoRct.width = _d;
		
		logoRct.x = Screen.width*0.5f - logoRct.width*0.5f;
		logoRct.y = Screen.height*0.5f - logoRct.height*0.5f;
	}	
	
	void Update()
	{
		if(!Input.GetMouseButtonUp(0))
			return;
		
		if(ending)
			return;
			
		StopCoroutine("WaitToSkip");
		ending = true;	
		ToTitle();	
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(logoRct, logo);	
	}
	
	IEnumerator WaitToSkip()
	{
		yield return new WaitForSeconds(duration);
		End();
	}
	
	void End()
	{
		ending = true;	
		// FadeInOut calls ToTitle once the fade reaches full opacity.
		fade.fadeOut(ToTitle);
	}
	
	void ToTitle()
	{
		enabled = false;
		title.Show();
	}
}
