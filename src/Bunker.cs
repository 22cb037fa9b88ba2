/*
 * Enemy that only looks up its DamageReceiver and has no per-step behaviour of its own.
 */
using UnityEngine;

public class Bunker : EnemyAI
{
  protected override void OnStart()
  {
    damageReceiver = GetComponent<DamageReceiver>();
  }
  
  protected override void OnFixedUpdate()
  {

  }
}
