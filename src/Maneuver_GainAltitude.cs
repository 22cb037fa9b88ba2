/*
 * Levels yaw and pitches fully, releases pitch once the x angle reads 330 to 345 degrees, then
 * calls back when height reaches desiredAltitude.
 */
using UnityEngine;
using System.Collections;

public class Maneuver_GainAltitude : Maneuver {
 public float desiredAltitude = 2000;

 protected override IEnumerator Maneuvering(){

   airplane.SteerHorizontal(0);
   airplane.SteerVertical(-1);

   while (airplaneTransf.position.y<desiredAltitude) {
     float angleX = airplaneTransf.eulerAngles.x;
	 
	 if(angleX>330&&angleX<345)
	  	airplane.SteerVertical(0);
     
	 yield return new WaitForFixedUpdate();
   }
   
   callback();
 }
}
