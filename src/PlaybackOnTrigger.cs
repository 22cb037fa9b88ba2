/*
 * Plays the next line of its group when a Player-tagged collider enters the trigger (leaves it,
 * with playOn EXIT), then deactivates its object so it fires once.
 */
using UnityEngine;

public class PlaybackOnTrigger : MonoBehaviour {
	public enum PlayON
	{
		ENTER,EXIT
	}
	public PlayON playOn;
	public MessageGroup msg;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(playOn == PlayON.ENTER && other.CompareTag("Player"))
		{
			AvatarPlayback.Instance.Play(msg.NextMessage());
			gameObject.SetActive(false);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(playOn == PlayON.EXIT && other.CompareTag("Player"))
		{
			AvatarPlayback.Instance.Play(msg.NextMessage());
			gameObject.SetActive(false);
		}
	}
}
