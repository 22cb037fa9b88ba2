/*
 * Attack state for the aircraft. On each physics step it measures the target's bearing relative to
 * the nose, and it disengages when the target is too far away or outside the disengage cone.
 * Otherwise it steers proportionally to bring the target into the attack cone. Firing runs in two
 * coroutines that read the distance computed in OnFixedUpdate.
 */
using UnityEngine;
using System.Collections;

public class State_Attacking:FSMState {
 public AirplaneAI airplane;
 
 public    float cannonInterval;
 public    float missileInterval;
 public    float attackAngle;
 public    float desingageAngle;
 
 public Transform missilePrefab;
 
 public int desingageDistance;
 public int cannonDistance;
 public int missileDistance;
 
  
 
 private float enemyDistance;
 private float relY,relX; //relative y angle, aircraft target to player
 private float propNorm;
 private float randomSteerAngle;
 /*
   aiAngle: from 80 to 180. In this situation the aircraft is on the right
            side of attackAngle and will turn to left
            looking from top of the PLAYER,
            AI is on the right of attack angle.
   aiAngle: from 180 to 280. In this situation the aircraft is on the left
              side of attackAngle and will turn to right 
              looking from top of the PLAYER.
     
 */
 private bool attacking;
 private bool targetEngaged;

 protected Transform target;
 private Transform airplaneTransf;
 private int leftAngle,rightAngle;
 private int upAngle,downAngle;
 private int desingageLeft,desingageRight;

 private Vector3 enemyRelativeAngle;
 private AmmoPool ammo;
 
 //AirplaneSounds--------------------------------
 private AudioSource  machineGunSnd;
 //-----------------------------------------------
 public override void OnInit(){  //called once from airplaneAI
   airplaneTransf = airplane.transform;
   machineGunSnd  = airplane.gameObject.audio;
 
   ammo = AmmoPool.Instance;
 
   // Turns cone widths into 0 to 360 bounds: attackAngle 60 gives rightAngle 30 and leftAngle 330,
   // and the same pair bounds pitch. Bearings below the right bound or above the left one lie
   // inside the cone.
   float halfAngle = attackAngle*0.5f;
   leftAngle  = (int)(360-halfAngle);
   rightAngle = (int)halfAngle;
   upAngle    = rightAngle;
   downAngle  = leftAngle;

   float halfDesAngle = desingageAngle*0.5f;
   desingageLeft  = (int)(360-halfDesAngle);
   desingageRight = (int)(halfDesAngle);
   
   // Chosen once, and scales every steering command by a factor between 0.5 and 1.
   randomSteerAngle = Random.Range(0.5f,1);

 }
 
 public void StartAttack(Transform tgt){
   target = tgt;
   StartAttack();
 }

 public override void OnFixedUpdate(){
  enemyRelativeAngle = Quaternion.LookRotation(target.position-airplaneTransf.position).eulerAngles;
 
  // The difference of two angles in 0 to 360 lies strictly between -360 and 360, so the single
  // correction in ClampAngle brings it back into range.
  relY = enemyRelativeAngle.y - airplaneTransf.rotation.eulerAngles.y;
  relX = enemyRelativeAngle.x - airplaneTransf.rotation.eulerAngles.x;

  relY = ClampAngle(relY);
  relX = ClampAngle(relX);

  enemyDistance = Vector3.Distance(target.position,airplaneTransf.position);

  if(enemyDistance>desingageDistance){
   Desingage();
   return;
  }
  
  if(!CheckContinuePersue()){
   Desingage();
   return;
  }
  
  if( relY>180 && relY<leftAngle){  
    //normalize angle between 315 e 360
	propNorm = 0.2f+Normalize(leftAngle,315,relY);
	airplane.SteerHorizontal(-randomSteerAngle*propNorm);
  }else if(relY<180 && relY>rightAngle){
	propNorm = 0.2f+Normalize(rightAngle,45,relY);
    airplane.SteerHorizontal(randomSteerAngle*propNorm);
  }else{ //inside of attack area, horizontal proportion displacement
   airplane.SteerHorizontal(0);
  }

  //Check up and down degress
  if(relX>180 && relX<downAngle){
    propNorm = 0.2f+Normalize(downAngle,315,relX);
	airplane.SteerVertical(-randomSteerAngle*propNorm);  
  }else if(relX<180 && relX>upAngle){
	propNorm = 0.2f+Normalize(upAngle,45,relX);
    airplane.SteerVertical(randomSteerAngle*propNorm);  
  }else{
   airplane.SteerVertical(0);
  }
}
 
  
 private bool CheckContinuePersue(){
   // Uses the wider disengage bounds for both yaw and pitch; a bearing beyond them on either side
   // ends pursuit.
   if(relY>180 && relY<desingageLeft){
     return false;    
   }else if(relY<180 && relY>desingageRight){
     return false;   
   }
   
   if(relX>180 && relX<desingageLeft){
     return false;    
   }else if(relX<180 && relX>desingageRight){
     return false;   
   }

  return true;
 }
 
 private void StartAttack(){
  StartCoroutine("FireCannon");
  StartCoroutine("FireMissile");
 }
 
 public void StopAttack(){
  // Coroutines started by name are stopped by the same names.
  StopCoroutine("FireCannon");
  StopCoroutine("FireMissile");
  machineGunSnd.Stop();
 }
 
 private IEnumerator FireCannon(){
   while(true){     
     yield return new WaitForSeconds(cannonInterval);
     // Uses the distance from the last OnFixedUpdate; the gun sound runs while the target is in
     // range and stops when it is out of range.
     if(enemyDistance<cannonDistance){
      ammo.PopEnemyBullet(airplaneTransf.position,airplaneTransf.rotation);
      if(!machineGunSnd.isPlaying)
       machineGunSnd.Play();
     }else{
      if(machineGunSnd.isPlaying)
       machineGunSnd.Stop();
     }
   }
 }
 
 private IEnumerator FireMissile(){
  while(true){
   // Checks before waiting, so a missile launches at once when an attack starts within
   // missileDistance, and then one every missileInterval.
   if(enemyDistance<missileDistance){
     // Spawns one unit along this component's negative local up axis and starts with the
     // aircraft's velo.
     Transform missile= Instantiate(missilePrefab,
                                   transform.position-transform.up,
                                  transform.rotation) as Transform;
     MissileControllerAI mCtrl = missile.GetComponent<MissileControllerAI>();
     mCtrl.Owner = gameObject;
     mCtrl.Starter(target.gameObject, airplane.velo);
     PilotMessages.Instance.PlayMessage(PilotMessages.Message.INCOMING_MISSILE);
   }
   yield return new WaitForSeconds(missileInterval);
  }
 }
 
 private void Desingage(){
   StopAttack();
   airplane.DesingageTarget();
 }
 
 public override void OnExit(){
   StopAttack();
 }
 
 public float ClampAngle(float angle){
  if(angle<0)
   return angle+360;
  else if(angle>360)
   return angle-360;
  else
   return angle;
 }
 
 /// <summary>
 /// Computes (val-min)/(max-min) clamped to -1..1, or 0 when min equals max; min 30, max 45 and val
 /// 90 give 4, clamped to 1.
 /// </summary>
 public float Normalize(float min,float max, float val){
   float dif = max-min;
   if(dif==0) return 0;
   
   float aux = min/dif;
   float result = (val/dif)-aux;

   if(result>1)
    result = 1;
   else if(result<-1)
    result = -1;

   return result;
 }
 
}
