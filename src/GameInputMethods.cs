/*
 * Axis sources for GameInput. The accelerometer source smooths a calibrated tilt reading with a
 * low-pass filter, maps it to clamped x and y, and keeps its calibration in PlayerPrefs. The
 * gamepad source reads Unity input axes and fires GameAction callbacks when buttons are pressed
 * and released.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class InputMethod
{	
	public abstract void Setup();
	public abstract void Update();
}

public abstract class AxisMethod
{
	public Vector3 values;
	
	public float x;
	public float y;
	
	public abstract void Setup();
	public abstract void Update();
}	
	
public class Acelerometer : AxisMethod
{
	private float acelerometerUpdateInterval = 1.0f / 60.0f;
	private float lowPassKernelWidthInSeconds = 0.2f;
	
    private	float lowpassFilterFactor;
	
	float sensibility;
	
	private	Matrix4x4 calibrationMatrix;
	
	
	public override void Setup()
	{
        // 1/60 divided by 0.2 gives about 0.083, so each update moves the smoothed value that
        // fraction of the way toward the new reading.
        lowpassFilterFactor = acelerometerUpdateInterval / lowPassKernelWidthInSeconds; // tweakable
		
		sensibility = StateKeeper.Instance.Sensitivity;
		
		LoadCalibrationMatrix();
		
		values = GetCalibrated();
	}
		
	public override void Update()
	{
		values = Vector3.Lerp(values, GetCalibrated(), lowpassFilterFactor);
		
		// Forward tilt comes from z and is inverted. Both axes are scaled by sensitivity and then
		// clamped to -1..1, e.g. 0.3 at sensitivity 2 gives 0.6, and 0.8 gives 1.
		x = values.x;
		y = -values.z;
		
		x *= sensibility;
		y *= sensibility;
		
		ClampValues();
	}
	
	void ClampValues ()
	{
		if (x < -1.0f) x = -1.0f;
		else if (x > 1.0f) x = 1.0f;
		
		if (y < -1.0f) y = -1.0f;
		else if (y > 1.0f) y = 1.0f;
	}
	
	public void CalibrateAccelerometer()
	{
		Vector3 accelerationSnapshot = Input.acceleration;
		accelerationSnapshot.x = 0;
		// The current tilt, with the sideways x removed, becomes the new rest pose: the inverse of
		// the rotation from straight down to it maps that pose back to straight down.
		Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, -1.0f, 0.0f), accelerationSnapshot);
		Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f));
		
		calibrationMatrix = matrix.inverse;
	}
		
	Vector3 GetCalibrated()
	{
		return calibrationMatrix.MultiplyVector(Input.acceleration);
	}
	
	public void SaveCalibrationMatrix()
	{
		for (int i = 0; i < 4; i++ )
        {
            for (int j = 0; j < 4; j++)
            {
                string key = string.Format("AccelCalMatrix{0}{1}", i, j);
                PlayerPrefs.SetFloat(key, calibrationMatrix[i, j]);
            }
        }
	}
	
    public void LoadCalibrationMatrix()
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                string key = string.Format("AccelCalMatrix{0}{1}", i, j);
                // Missing keys fall back to the identity matrix, so an uncalibrated device reads
                // raw acceleration.
                calibrationMatrix[i, j] = PlayerPrefs.GetFloat(key, i == j ? 1.0f : 0.0f);
           }
        }
    }
}
	
public class GamePad : AxisMethod
{
	public List<GameAction> actions;
	
	public override void Setup()
	{
		actions = new List<GameAction>();
	}
		
	public override void Update()
	{
		x = Input.GetAxis("Horizontal");
		y = Input.GetAxis("Vertical");
		
		for (int i = 0; i < actions.Count; i++)
		{
			// A press runs OnEnter and a release runs OnExit.
			if (Input.GetButtonDown(actions[i].btnName))
			{
				actions[i].OnEnter();
			}
			else if (Input.GetButtonUp(actions[i].btnName))
			{
				actions[i].OnExit();
			}
			
		}
	}
}
