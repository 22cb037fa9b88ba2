/*
 * Serializable store entry naming a plane, its texture, generation and free flag.
 */
using UnityEngine;

[System.Serializable]
public class AirplaneInfo
{
	public string storeTextureName;
	public string pName;
	public Airplane.Generation generation;
	public bool freeVersion;
}
