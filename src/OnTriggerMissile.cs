/*
 * Fires missiles at the player while the player stays inside this object's trigger. Entering plays
 * a voiced warning, starts the HUD warning and this object's audio, and starts a shooting
 * coroutine by name. Starting it by name lets leaving the trigger stop it by the same name. The
 * coroutine loops until the current mission succeeds or the player's life reaches zero.
 */
using UnityEngine;
using System.Collections;

public class OnTriggerMissile : MonoBehaviour 
{
    public GameObject missile;
    public Vector3 launchPos;
    public float shootInterval;

    public MessageGroup warningMsg;
    public MessageGroup incomingMsg;

    private Transform target;

	// Use this for initialization
	void Start () 
    {
        target = MoverController.Instance.transform;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            AvatarPlayback.Instance.Play(warningMsg.NextMessage());
            HUD.Instance.ConstantWarning();
            audio.Play();
            StartCoroutine("KeepShooting");
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StopCoroutine("KeepShooting");
            HUD.Instance.StopConstantWarning();
            audio.Stop();
        }
    }

    IEnumerator KeepShooting()
    {
        Player player = Player.Instance;
        Debug.Log("player.Id " + player.Id);
        while (!player.currentMission.success)
        {
            yield return new WaitForSeconds(shootInterval);
            AvatarPlayback.Instance.Play(incomingMsg.NextMessage());

            Shoot();

            if (AirplaneMotion.Instance.life <= 0)
            {
                audio.Stop();
                StopCoroutine("KeepShooting");
            }
        }

        audio.Stop();
    }

    void Shoot()
    {
        // The spawn point is offset from the player by launchPos.y and launchPos.z, and x is
        // spread randomly by ±launchPos.x. For example, a player at (0, 50, 100) with launchPos
        // (5, 10, -20) gives x between -5 and 5, y 60 and z 80.
        Vector3 pos = new Vector3(target.position.x, target.position.y +
                                                        launchPos.y, target.position.z + launchPos.z);
        pos.x += Random.Range(-launchPos.x, launchPos.x);
        Instantiate(missile, pos, target.rotation);
    }
}
