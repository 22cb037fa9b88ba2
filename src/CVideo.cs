using System;
using UnityEngine;

/*
 * Pairs a movie clip with its audio clip
 */
[Serializable]
public class CVideo {
	public MovieTexture cvideo;
	public AudioClip caudio;
}
