/*
 * Keeps a top-down radar camera above a target at a fixed height, turning only with the target's
 * heading, and lets the HUD place that camera's viewport on screen.
 */
using UnityEngine;

public class RadarCamera : MonoBehaviour {


	private static RadarCamera instance;
	public Transform target;
	Transform transf;
	public Camera targetCam;
	public float heightResizeProp;
	public float widthResizeProp;
	public float height; 
	Vector3 position; 

	public static RadarCamera Instance
	{
		get{
			return instance;
		}
	}
	void Awake()
	{
		if (Instance == null)
		{
			instance = this;
		}
	}

	void Start () {
		transf = transform; 
	}

	public void ResizeRadar(Rect texturePos, Vector2 screenProportion)
	{
		// GUI rectangles measure y from the top and camera pixel rectangles from the bottom; on a
		// 768-high screen, a rect at y 10 with height 200 becomes y 558.
		float y = Screen.height - texturePos.y - texturePos.height;
		Rect radarCamPos = new Rect(texturePos.x, y, texturePos.width, texturePos.height);
		targetCam.pixelRect = radarCamPos; 
	}
	void Update () {
	
		if (target)
		{
			position = target.position;
			position.y = height; 
			
			transf.position = position;

			transform.rotation = Quaternion.Euler (new Vector3(0, target.rotation.eulerAngles.y,0)); 
		}
	}

	Rect ResizeRect(Rect orig)
	{
		Rect resized;
		float prop, propc; 
	
		float height = Screen.height;
		float width= Screen.width;

		prop = height / 768.0f;
		propc = width / 1024.0f;

		resized = new Rect (orig.x * propc, orig.y * prop, 
		                    orig.width * prop, orig.height * prop);
	
		return resized; 
	}
} 
