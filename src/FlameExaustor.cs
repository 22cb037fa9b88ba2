using UnityEngine;
using System.Collections;

/// <summary>
/// Shows and hides engine flame objects, all hidden at Start: StartEngine activates them,
/// cross-fades to a grow-out clip and queues an idle loop, while StopEngine plays a grow-in clip
/// and deactivates them once it ends.
/// </summary>
public class FlameExaustor : MonoBehaviour 
{
	public GameObject[] flames;

	// Use this for initialization
	void Start () 
	{
		for (int i = 0; i < flames.Length; i++)
			flames[i].SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void StartEngine()
	{
        StopCoroutine("StopingEngine");
        for (int i = 0; i < flames.Length; i++)
        {
            flames[i].SetActive(true);
            flames[i].animation.CrossFade("growOut");
            flames[i].animation.PlayQueued("idle");
        }
    }

    public void StopEngine()
    {
        // Coroutines cannot start on an inactive object, so stopping is skipped when this object
        // is inactive.
        if (!gameObject.activeInHierarchy) return;

        StopCoroutine("StartEngine");
        StartCoroutine("StopingEngine");
    }

    IEnumerator StopingEngine()
    {
        for (int i = 0; i < flames.Length; i++)
            flames[i].animation.CrossFade("growIn");

        // The wait uses only the first flame's clip length, so all flames are hidden together
        // after that time.
        yield return new WaitForSeconds(flames[0].animation["growIn"].length);

        for (int i = 0; i < flames.Length; i++)
            flames[i].SetActive(false);
    }	
}
