/*
 * Serializable pair of a game-over texture and sound, so it can be edited in the inspector as a
 * field of another component.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CGameOverObj
{
    public Texture2D gameOverTex;
    public AudioClip gameOverSound;
}
