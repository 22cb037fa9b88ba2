/*
 * A pooled bullet for player or enemy fire. StartedAt resets it at a muzzle pose with a random
 * roll. FixedUpdate moves it forward until it is more than maxDist from its start, and it is then
 * returned to AmmoPool according to bulletType. A trigger hit applies damage, sets stop and also
 * returns it, and later hits are ignored until StartedAt clears stop.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    public float bulletSpeed;
    public float maxDist;
    public float damage;

    private Vector3 targetPos;
    private string targetName;

    private Vector3 startPosition;

    public bool stop = false;

    public BulletType bulletType;

    void Awake()
    {
    }

    public void StartedAt(Vector3 pos, Quaternion rot)
    {
        stop = false;
        startPosition = new Vector3(pos.x, pos.y, pos.z);

        transform.position = new Vector3(pos.x, pos.y, pos.z);
        transform.rotation = new Quaternion(rot.x, rot.y, rot.z, rot.w);
        transform.Rotate(Vector3.forward * Random.Range(0, 180));
    }

    void FixedUpdate()
    {
        if (stop) return;

        transform.Translate(Vector3.forward * bulletSpeed * Time.deltaTime);

        if (Vector3.Distance(transform.position, startPosition) > maxDist)
        {
            if (bulletType == BulletType.Enemy)
            {
                AmmoPool.Instance.PushEnemyBullet(this);

            }
            else if (bulletType == BulletType.Player)
            {
                AmmoPool.Instance.PushPlayerBullet(this);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (stop) return;


        // Hitting a DestructiveCollider damages the player aircraft, with a metal-hit effect and a
        // pooled hit sound. Other colliders take damage only if they carry a DamageReceiver.
        if (other.CompareTag("DestructiveCollider"))
        {
            AirplaneMotion.Instance.ApplyDamage(this.damage);
            AirplaneMotion.Instance.MetalHit();
            AmmoPool.Instance.PlayHitSound();
        }
        else
        {
            DamageReceiver recv = other.GetComponent<DamageReceiver>();
            if (recv != null)
                recv.ApplyDamage(damage);

        }


        stop = true;

        if (bulletType == BulletType.Enemy)
        {
            AmmoPool.Instance.PushEnemyBullet(this);

        }
        else if (bulletType == BulletType.Player)
        {
            AmmoPool.Instance.PushPlayerBullet(this);
        }

    }
}
