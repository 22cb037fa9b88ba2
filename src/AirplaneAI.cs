/*
 * Flies an enemy aircraft as a state machine. On each physics step the current state's
 * OnFixedUpdate issues steering requests, and then MoveAirplane turns the body and moves it
 * forward. SteerHorizontal and SteerVertical only set targets, and the MoveHorizontal and
 * MoveVertical coroutines ramp the current yaw and pitch toward them. CheckObstacles probes ahead
 * twice a second; on a hit it hands control to the maneuvering state, which returns to target
 * seeking through ManeuverCompleted.
 */
using UnityEngine;
using System.Collections;

public class AirplaneAI : EnemyAI {
 
 public float movementAgility,controlAgility;
 
 //Possible states-------------
 public State_SeekTarget  st_seekTarget;
 public State_Attacking   st_attack;
 public State_Maneuvering st_maneuvering;
 //----------------------------------
 public Transform planeTransf;
 
 protected FSMState currentState;
 
 private float yaw,pitch;    //current velocity
 private float targetYaw,targetPitch; //target velocity
 
 private bool movingHorizontal,movingVertical; 
 
 private Vector3 flyRotation;
 //--------------------------------

 private void Awake(){

 }

 private void Start() {
    // Assigned before anything else so the first FixedUpdate, which calls the state without a
    // check, has one to call.
    currentState = st_seekTarget;
 
    Init();  
    OnStart();
    
    StartCoroutine("CheckObstacles");
 }
 
 
 public void Init(){
    st_seekTarget.OnInit();
    st_attack.OnInit();
    st_maneuvering.OnInit();
 }
 
 public void SetYaw(float amnt){
  targetYaw = amnt;
 }
 
 // FixedUpdate is called once per physics step
 public void FixedUpdate () {
   currentState.OnFixedUpdate();
   
   //Rotate airplane real transform.
   MoveAirplane();

 }
 
 public void SteerHorizontal(float amnt){
   targetYaw = amnt;
   // Only one MoveHorizontal runs at a time; a running one reads targetYaw on every step, so a new
   // target is picked up without restarting it.
   if(!movingHorizontal)
    StartCoroutine("MoveHorizontal");
 }
 
 public void SteerVertical(float amnt){
   targetPitch = amnt;
   if(!movingVertical)
    StartCoroutine("MoveVertical");
  
 }
 
 public void MoveAirplane(){
  flyRotation = Vector3.zero;
  // Degrees turned this step scale with yaw: yaw 0.5, movementAgility 60 and a 0.02 s step give
  // 0.6 degrees about the local y axis.
  flyRotation.y = yaw*movementAgility*Time.deltaTime;
  flyRotation.x = pitch*movementAgility*Time.deltaTime;
  
  transform.Rotate(flyRotation, Space.Self);
  transform.Translate( Vector3.forward * Time.deltaTime * velo );
 }
 
 /// <summary>
 /// Banks only the model transform, by -75 degrees per unit of yaw, easing toward that angle by the
 /// fraction controlAgility*deltaTime on each call.
 /// </summary>
 private void RotateFakeRow(){
   planeTransf.localRotation = 
     Quaternion.Slerp(planeTransf.localRotation,
		              Quaternion.Euler(0,0,-yaw*75),
					  controlAgility*Time.deltaTime);

 }
 
 private IEnumerator MoveHorizontal(){
   movingHorizontal = true;
   float limitYaw = 0.01f;
   
   // The loop ends only when yaw exactly equals targetYaw. With a zero target, yaw is stepped back
   // toward zero until it lies within 0.01 of it.
   while(yaw!=targetYaw){
     if(targetYaw<0&&yaw>targetYaw){
        yaw -=controlAgility*Time.deltaTime;  
	 }else if(targetYaw>0&&yaw<targetYaw){
        yaw +=controlAgility*Time.deltaTime;
	 }else if(targetYaw==0){
	 //equalize yaw, aproximate clamping with limit
        if(yaw<0&&yaw<-limitYaw)
         yaw+=controlAgility*Time.deltaTime; 
        else if(yaw>0&&yaw>limitYaw)
         yaw-=controlAgility*Time.deltaTime; 
	 }else{
	  // Reached when yaw has passed a nonzero target: target 0.5, yaw 0.48 and step 0.04 give
	  // 0.52, then this branch snaps yaw to 0.5 and the loop ends.
	  yaw = targetYaw;
	 }
	 RotateFakeRow();
	 yield return new WaitForFixedUpdate();
   }
   
   movingHorizontal = false;
 }
 
 private IEnumerator MoveVertical(){
   movingVertical = true;
   float limitPitch = 0.01f; //pitch will be compensated futher;
   
   while(pitch!=targetPitch){
     if(targetPitch<0&&pitch>targetPitch){
        pitch -=controlAgility*Time.deltaTime;  
	 }else if(targetPitch>0&&pitch<targetPitch){
        pitch +=controlAgility*Time.deltaTime;
	 }else if(targetPitch==0){ //equalize pitch, aproximate clamping with limit
        if(pitch<0&&pitch<-limitPitch)
         pitch+=controlAgility*Time.deltaTime; 
        else if(pitch>0&&pitch>limitPitch)
         pitch-=controlAgility*Time.deltaTime; 
	 }else{
	  pitch = targetPitch;
	 }
     yield return new WaitForFixedUpdate();
   }
   movingVertical = false;
 }

 public void ManeuverCompleted(){
   currentState = st_seekTarget;
 }
 
 public void EngangeTarget(Transform target){
  currentState = st_attack;
  st_attack.StartAttack(target);
 }
 
 public void DesingageTarget(){
  currentState = st_seekTarget;
 }

 private IEnumerator CheckObstacles(){
  while(true){
   yield return new WaitForSeconds(0.5f);

   float xrot = planeTransf.localEulerAngles.x;
   // The ray reaches 2000 units when the model's local x angle lies between 30 and 140 degrees,
   // and 1000 otherwise.
   int distance = xrot<140&&xrot>30?2000:1000;

   if( Physics.Raycast(transform.position,
                      transform.TransformDirection(Vector3.forward),
                      distance,groundTouchMask)){
      FrontObstructed();
      // After a hit, the next probe comes 2.5 seconds later instead of 0.5.
      yield return new WaitForSeconds(2); 
   }
  }
 }

 public void TooCloseFromGround(){
   // Ignored while already maneuvering, so a running climb is not restarted. Otherwise the current
   // state's OnExit runs first, and the climb targets 100 units above the model's current height.
   if(!ReferenceEquals(currentState, st_maneuvering)){
   
     currentState.OnExit();
     currentState = st_maneuvering;
	 st_maneuvering.ManouverGainAltitude(planeTransf.position.y+100);
   }
 }

 public void FrontObstructed(){
   if(!ReferenceEquals(currentState, st_maneuvering)){
   
     currentState.OnExit();
     currentState = st_maneuvering;
	 st_maneuvering.ManouverGainAltitude(planeTransf.position.y+100);
   }
 }
 
 private IEnumerator TestMovement(){
  while(true){
   yield return new WaitForSeconds(3);
  }
 }
 
 public override void Destroyed(){
  st_attack.StopAttack();
  
 }

 private delegate void Action();
}
