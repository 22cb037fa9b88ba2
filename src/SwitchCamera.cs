/*
 * A list of camera objects of which one is shown: SwitchCam makes the next one (after the last,
 * the first) the only active one, and cam holds its index.
 */
using UnityEngine;

public class SwitchCamera : MonoBehaviour
{
	static SwitchCamera instance;
	public static SwitchCamera Instance { get { return instance; } }

	public GameObject[] cameraList;
	public int cam;

	void Awake()
	{
		instance = this;
	}

	public void SwitchCam()
	{
		cam = (cam + 1) % cameraList.Length;
		for (int i = 0; i < cameraList.Length; i++)
		{
			cameraList[i].SetActive(i == cam);
		}
	}
}
