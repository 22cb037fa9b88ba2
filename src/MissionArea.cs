/*
 * Warns the player after they leave the mission area's trigger and fails the mission if they stay
 * out. Leaving starts the HUD warning, the audio and an alert coroutine, and coming back in stops
 * all three. The isOut flag keeps repeated exits or entries from starting or stopping them twice.
 */
using UnityEngine;
using System.Collections;

public class MissionArea : MonoBehaviour
{
    public AvtMessage[] alerts;
    public AvtMessage missionAborted;

    public int timeToAlert;

    private bool isOut;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        if (isOut)
        {
            isOut = false;
            audio.Stop();
            HUD.Instance.StopConstantWarning();

            StopCoroutine("StartAlert");
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;

        if (!isOut)
        {
            isOut = true;
            HUD.Instance.ConstantWarning();
            audio.Play();

            StartCoroutine("StartAlert");
        }
    }

    IEnumerator StartAlert()
    {
        Debug.Log("Started alert");
        for (int i = 0; i < alerts.Length; i++)
        {
            AvatarPlayback.Instance.Play(alerts[i]);
            // Failure comes after alerts × timeToAlert seconds, so 3 alerts at 5 s each give 15 s.
            yield return new WaitForSeconds(timeToAlert);
        }

        AvatarPlayback.Instance.PriorityPlay(missionAborted);

        audio.Stop();

        GameController.Instance.MissionFailed();
    }
}
