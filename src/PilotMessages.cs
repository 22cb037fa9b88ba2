/*
 * Plays pilot voice lines through AvatarPlayback. Each kind of event has a MessageGroup that hands
 * out its lines in turn, so repeated events vary their wording. PilotMessages keeps one instance
 * reachable through Instance and maps each Message value to its group. It throttles
 * incoming-missile warnings with a countdown that Update lowers every frame.
 */
using UnityEngine;

[System.Serializable]
public class MessageGroup
{
	public AvtMessage[] messages;		
	int index = 0;
	
	/// <summary>
	/// Returns lines round-robin: with three messages the calls give 0, 1, 2, 0 and so on. An empty
	/// array makes the first read throw.
	/// </summary>
	public AvtMessage NextMessage()
	{
		AvtMessage ret = messages[index];
		
		index++;
		if(index >= messages.Length) index = 0;
		
		return ret;
	}
}

public class PilotMessages : MonoBehaviour {
	public enum Message
	{			
		INCOMING_MISSILE,
		PLANE_HIT,
		PLANE_HIT_HARD,
		TARGET_DESTROYED,
		PLAYER_OUTSIDE_MAP,
		MISION_COMPLETE,
		MISSION_FAILED,
		DEATH
	}
	
	private static PilotMessages instance;
	public MessageGroup incomingMissile;
	public MessageGroup planeHit;
	public MessageGroup planeHitHard;
	public MessageGroup targetDestroyed;
	public MessageGroup playerOutsideMap;
	public MessageGroup missionCompleted;
	public MessageGroup missionFailed;
	public MessageGroup death;
	
	/// <summary>
	/// Seconds left before another missile warning may play; PlayMessage sets it to 15 and Update
	/// counts it down.
	/// </summary>
	float incomingTime = 0;
	
	public static PilotMessages Instance {
		get {
			return instance;
		}
	}
	
	void Awake()
	{
		if(instance!=null)
		{
			Destroy(gameObject);
			return;
		}
		
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		if(incomingTime > 0)
			incomingTime -= Time.deltaTime;
	}
	
	public void PlayMessage(Message msg)
	{
		switch(msg)
		{
			case Message.INCOMING_MISSILE:
				// Warnings that arrive during the cooldown are dropped, not queued.
				if(incomingTime <= 0f)
				{
					AvatarPlayback.Instance.Play(incomingMissile.NextMessage());				
					incomingTime = 15f;
				}
				break;
			case Message.PLANE_HIT:
				AvatarPlayback.Instance.Play(planeHit.NextMessage());
				break;
			case Message.PLANE_HIT_HARD:
				AvatarPlayback.Instance.Play(planeHitHard.NextMessage());
				break;
			case Message.TARGET_DESTROYED:
				AvatarPlayback.Instance.Play(targetDestroyed.NextMessage());
				break;
			case Message.PLAYER_OUTSIDE_MAP:
				AvatarPlayback.Instance.Play(playerOutsideMap.NextMessage());
				break;
			case Message.MISION_COMPLETE:
				AvatarPlayback.Instance.Play(missionCompleted.NextMessage());
				break;
			case Message.MISSION_FAILED:
				AvatarPlayback.Instance.Play(missionFailed.NextMessage());
				break;
			case Message.DEATH:
				AvatarPlayback.Instance.Play(death.NextMessage());
				break;
		}
	}
}
