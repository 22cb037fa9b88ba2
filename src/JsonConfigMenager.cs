/*
 * Reads the store configs, JSON text assets in Resources: "weapons" as a list of WeaponData and
 * "planes" as a list of PlaneData.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public static class JsonConfigMenager
{
	public static List<WeaponData> LoadWeaponInfo()
	{
		TextAsset config = Resources.Load("weapons", typeof(TextAsset)) as TextAsset;
		return JsonMapper.ToObject<List<WeaponData>>(config.text);
	}

	public static List<PlaneData> LoadPlaneData()
	{
		TextAsset config = Resources.Load("planes", typeof(TextAsset)) as TextAsset;
		return JsonMapper.ToObject<List<PlaneData>>(config.text);
	}
}
