/*
 * Base guided missile. Awake pre-spawns a hidden explosion parented to the missile. Starter,
 * called after Owner is set, copies the owner's speed and starts the launch sound plus the
 * lifetime and acceleration coroutines. FixedUpdate moves the missile, capsule-casts the path it
 * just travelled to find hits, damages the hit object or everything within blastArea, and steers
 * toward the target until within minAimDistance. The shared stop flag halts movement and ends the
 * lifetime loop, and subclasses override Starter and TargetHit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissileController : MonoBehaviour
{
    public float maxSpeed;
    public float velocityAdd;
    public float lifetime;
    public Transform explosionPrefab;
    public float blastArea  = 0.2f;
    public float minAimDistance;
    public float damage;
    public bool blastExplosion = false;
    public LayerMask mask;

    public bool isFreeFlight;

    protected GameObject target = null;
    protected float currentSpeed;
    protected float sqrMinAimDistance;
    protected AirplaneMotion airplaneMotion;

    private GameObject owner;
    private bool freeFlight = false;
    GameObject mainCamera;
    protected Transform explosion;

    protected bool stop = true;

    public GameObject Owner
    {
        get
        {
            return owner;
        }

        // Caches the owner's AirplaneMotion, so Owner must be set before Starter reads
        // airplaneMotion.Speed.
        set
        {
            owner = value;
            airplaneMotion = owner.GetComponent<AirplaneMotion>();
        }
    }

    public GameObject Target
    {
        set
        {
            target = value;
        }
    }

    public virtual void Starter( GameObject target ) 
    {
        // A free-flight missile ignores this argument and keeps any target set through the Target
        // property, or null.
        if (!isFreeFlight)
        {
            this.target = target;
        }

        currentSpeed = airplaneMotion.Speed;
        // Squared once so FixedUpdate can compare it with sqrMagnitude and skip a square root; for
        // example, 30 becomes 900.
        sqrMinAimDistance = minAimDistance * minAimDistance;
        stop = false;

        audio.Play();
        // Started by name so the impact path can stop it with StopCoroutine("LifeControl").
        StartCoroutine("LifeControl");
        StartCoroutine(SpeedRaise());
    }

    protected virtual void Awake()
    {
        // The explosion is created in advance, hidden, and parented so it travels with the missile
        // until Explode shows it.
        explosion = Instantiate(explosionPrefab, transform.position, transform.rotation) as Transform;
        explosion.parent = transform;
        explosion.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (stop)
            return;

        Vector3 lastPos = transform.position;
        transform.Translate(Vector3.forward * currentSpeed * Time.deltaTime);

        RaycastHit hit;
        // Sweeping a 0.2-radius capsule over the segment just travelled catches colliders a fast
        // missile would jump past between physics steps; only layers in mask count.
        if (Physics.CapsuleCast(lastPos, transform.position, 0.2f, transform.forward, out hit,
            (transform.position - lastPos).magnitude,
            (int) mask) )
        {
            StopCoroutine("LifeControl");
            stop = true;
            Explode();


            if (blastExplosion)
                CheckBlastHit();
            else
                TargetHit(hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal), 
                    hit.collider.gameObject);
            
            // Destruction is delayed 2 seconds so the child explosion has time to play.
            StartCoroutine(WaitAndDie());
        }

        if (target == null) return;
        if (freeFlight) return;

        // Once within minAimDistance, freeFlight stays true and the missile stops turning, flying
        // straight on its last heading.
        if ((target.transform.position - transform.position).sqrMagnitude <= sqrMinAimDistance)
            freeFlight = true;

        transform.LookAt( target.transform );
    }

    private void CheckBlastHit() 
    {
        Collider[] rayhit;
        rayhit = Physics.OverlapSphere(transform.position, blastArea);

        if (rayhit == null)
        {
            return;
        }

        for (int i = 0; i < rayhit.Length; i++)
        {
            // Each collider in range gets TargetHit at the missile's own position, so one missile
            // can damage several objects.
            TargetHit(transform.position, Quaternion.identity, rayhit[i].gameObject);
        }
    }

    private void Explode()
    {
        explosion.gameObject.SetActive(true);
        transform.GetComponentInChildren<MeshRenderer>().enabled = false;
    }

    protected virtual void TargetHit(Vector3 pos, Quaternion rot, GameObject hitObj)
    {
        // Only a DamageReceiver on the hit GameObject itself is looked up.
        DamageReceiver rcv = hitObj.GetComponent<DamageReceiver>();

        if (rcv != null)
        {
            rcv.ApplyDamage(damage);
        }
    }

    protected IEnumerator LifeControl()
    {
        float counter = 0;

        // The loop ends when the lifetime runs out or when stop is set by an impact, and then it
        // sets stop and schedules destruction.
        while (!stop && counter < lifetime)
        {
            counter += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        stop = true;
        StartCoroutine(WaitAndDie());
    }

    protected IEnumerator SpeedRaise()
    {
        int dir = 1;
        // dir picks acceleration or deceleration toward maxSpeed. For example, launch speed 50,
        // maxSpeed 80 and velocityAdd 20 reach 80 after about 1.5 s, and the final assignment
        // snaps the speed to exactly maxSpeed.
        if (currentSpeed > maxSpeed)
            dir = -1;

        while ((dir > 0 && currentSpeed < maxSpeed) || (dir < 0 && currentSpeed > maxSpeed))
        {
            currentSpeed += dir * velocityAdd * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        currentSpeed = maxSpeed;
    }

    IEnumerator WaitAndDie()
    {
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }
}
