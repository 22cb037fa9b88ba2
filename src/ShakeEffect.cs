/*
 * Shakes its camera: CameraShake moves it to random nearby spots around its place for the given
 * seconds, then puts it back. A shake asked for during another lasts until the later end.
 */
using UnityEngine;
using System.Collections;

public class ShakeEffect : MonoBehaviour
{
	public float magnitude = 0.5f;

	bool shaking;
	float shakeEnd;
	Vector3 restPosition;

	public void CameraShake(float time)
	{
		if (Time.time + time > shakeEnd)
			shakeEnd = Time.time + time;

		if (!shaking)
			StartCoroutine(Shake());
	}

	IEnumerator Shake()
	{
		shaking = true;
		restPosition = transform.localPosition;

		while (Time.time < shakeEnd)
		{
			transform.localPosition = restPosition + new Vector3(Random.Range(-1.0f, 1.0f),
				Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f)) * magnitude;
			yield return null;
		}

		transform.localPosition = restPosition;
		shaking = false;
	}
}
