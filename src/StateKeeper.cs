/*
 * The game's settings, one instance for the whole run. It is made on first use and then reads the
 * saved sound, music, clouds, inverted pitch, sensitivity and control scheme from PlayerPrefs
 * (sound, music and clouds on, no inversion, sensitivity 1 and the touch pad when nothing is saved
 * yet), and mutes the listener when sound is off, as the options screen does; Save writes them
 * back. The cheats, the music track counter and the ammo bought for the next mission live only as
 * long as the run.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateKeeper
{
	const string SoundKey = "optSound";
	const string MusicKey = "optMusic";
	const string CloudsKey = "optClouds";
	const string InvertYKey = "optInvertY";
	const string SensitivityKey = "optSensitivity";
	const string ControlKey = "optControl";

	static StateKeeper instance;
	public static StateKeeper Instance
	{
		get
		{
			if (instance == null)
				instance = new StateKeeper();
			return instance;
		}
	}

	bool soundOn;
	bool musicOn;
	bool useClouds;
	float sensitivity;
	MovementControl mmControl;
	bool cheatMissions;
	bool cheatPlanes;
	bool cheatMoney;

	public bool invertY;
	public int currentMusic;
	public List<CAmmoContainer> nextMissionPurchase = new List<CAmmoContainer>();

	public bool SoundOn
	{
		get { return soundOn; }
		set { soundOn = value; }
	}

	public bool MusicOn
	{
		get { return musicOn; }
		set { musicOn = value; }
	}

	public bool UseClouds
	{
		get { return useClouds; }
		set { useClouds = value; }
	}

	public float Sensitivity
	{
		get { return sensitivity; }
		set { sensitivity = value; }
	}

	public MovementControl MMControl
	{
		get { return mmControl; }
		set { mmControl = value; }
	}

	public bool CheatMissions
	{
		get { return cheatMissions; }
		set { cheatMissions = value; }
	}

	public bool CheatPlanes
	{
		get { return cheatPlanes; }
		set { cheatPlanes = value; }
	}

	public bool CheatMoney
	{
		get { return cheatMoney; }
		set { cheatMoney = value; }
	}

	StateKeeper()
	{
		soundOn = PlayerPrefs.GetInt(SoundKey, 1) == 1;
		musicOn = PlayerPrefs.GetInt(MusicKey, 1) == 1;
		useClouds = PlayerPrefs.GetInt(CloudsKey, 1) == 1;
		invertY = PlayerPrefs.GetInt(InvertYKey, 0) == 1;
		sensitivity = PlayerPrefs.GetFloat(SensitivityKey, 1.0f);
		mmControl = (MovementControl)PlayerPrefs.GetInt(ControlKey, (int)MovementControl.TouchPad);
		AudioListener.volume = soundOn ? 1.0f : 0;
	}

	public void Save()
	{
		PlayerPrefs.SetInt(SoundKey, soundOn ? 1 : 0);
		PlayerPrefs.SetInt(MusicKey, musicOn ? 1 : 0);
		PlayerPrefs.SetInt(CloudsKey, useClouds ? 1 : 0);
		PlayerPrefs.SetInt(InvertYKey, invertY ? 1 : 0);
		PlayerPrefs.SetFloat(SensitivityKey, sensitivity);
		PlayerPrefs.SetInt(ControlKey, (int)mmControl);
		PlayerPrefs.Save();
	}
}
