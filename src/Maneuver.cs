/*
 * Base for scripted flight sequences. Start caches the aircraft transform, and StartManouver
 * stores a callback and starts the subclass's Maneuvering coroutine, which calls that callback
 * when finished.
 */
using UnityEngine;
using System.Collections;

public abstract class Maneuver:MonoBehaviour {
 public AirplaneAI airplane;
 
 protected Transform airplaneTransf;
 protected Maneuver.Callback callback;
 //---------------------------------------

 protected void Start() { 
   airplaneTransf = airplane.transform; 
 }
 
 protected abstract IEnumerator Maneuvering();
 
 public virtual void StartManouver(Maneuver.Callback callback){
   this.callback = callback;
   StartCoroutine("Maneuvering");
 }

 public delegate void Callback();
}
