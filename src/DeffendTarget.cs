/*
 * Tracks the health of a unit the player must protect. Damage lowers life, can play one voice
 * message per band of life, and turns on damage particles as health falls. At zero life the
 * mission manager is told and the mission fails; otherwise the HUD receives the remaining
 * fraction. DamageParticles pairs a particle object with the health fraction below which it
 * appears.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class DamageParticles
{
    public GameObject particle;
    public float percentage;

    public bool IsActive { get { return particle.activeInHierarchy; } }

    public void Enable()
    {
        particle.SetActive(true);
    }
}

public class DeffendTarget : MonoBehaviour {

    public string defendName;
	public int life;
    public bool showMessage;
    public AvtMessage[] messages;
    public AvtMessage deathMessage;
    public bool showParticle;
    public bool destroyOnPlayerCol;
    public bool useArrow;
    public GameObject arrow;
    public DamageParticles[] particles;

    private int startLife;
    private float lifeMsgAmnt;

    private int test;

	// Use this for initialization
	IEnumerator Start () {

        startLife = life;
        if(messages != null && messages.Length > 0)
            lifeMsgAmnt = life / messages.Length;

        yield return new WaitForSeconds(0.2f);
        HUD.Instance.CreateTgtLifeBar(defendName);
	}
	
	// Update is called once per frame
	void Update () {
        
        if (Input.GetKeyUp(KeyCode.D))
            ApplyDamage(10);

        if (Input.GetKeyUp(KeyCode.N))
        {
            AvatarPlayback.Instance.Play(messages[test]);
            test++;
            if (test >= messages.Length)
                test = 0;
        }
	}

	public void ApplyDamage(int damage) 
	{  
		life -= damage;

        if(showMessage)
            CallMessage();

        if (showParticle && life > 0)
        {   
            float ratio = (float)life / (float)startLife;
            for (int i = 0; i < particles.Length; i++)
			{
                // percentage is a fraction of the starting life. At 40 of 100 life the ratio is
                // 0.4, which enables every inactive particle whose percentage is above 0.4.
                if (!particles[i].IsActive && particles[i].percentage > ratio)
				{
                    particles[i].Enable();
				}
			}
        }
	        
        if(life <= 0)
        {
            if(!deathMessage.Played)
                AvatarPlayback.Instance.Play(deathMessage);
            Debug.Log("Mission failed on Deff tgt");
            MissionManager.Instance.DeffTargetDestr();
            if (useArrow)
                arrow.SetActive(false);
        }
        else
        {
            float ratio = (float)life / (float)startLife;
            HUD.Instance.DefendTargetHit(ratio);
        }
	}

    void CallMessage()
    {
        int arrIndx = messages.Length - 1;
        for (int i = 0; i < messages.Length; i++)
        {
            // Band i covers life strictly between i and i+1 band widths, and the messages are
            // taken from the end of the array first. With 25-point bands, life 60 is in band 2 and
            // plays messages[1], while life of exactly 50 matches no band.
            if (life > i * lifeMsgAmnt && life < (i + 1) * lifeMsgAmnt)
            {
                if (!messages[arrIndx - i].Played)
                    AvatarPlayback.Instance.Play(messages[arrIndx - i]);
            }
        }        
    }

    void OnTriggerEnter(Collider other)
    {
        if (!destroyOnPlayerCol)
            return;

        if (other.CompareTag("Player"))
        {
            // Dealing the full starting life takes an undamaged target straight to zero, which
            // reaches the failure branch.
            ApplyDamage(startLife);
            AirplaneMotion.Instance.ApplyDamage(200);
            this.gameObject.SetActive(false);
        }
    }
}
