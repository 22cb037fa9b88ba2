/*
 * Empty component; Start and Update do nothing.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
