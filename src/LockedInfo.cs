/*
 * Holds one tracked enemy's marker sprite and lock ring together with their lock state. Lock and
 * Unlock turn the enemy's camera on and off through its AI controller and animate both sprites.
 * Reset empties the slot so it can be reused.
 */
using UnityEngine;

#pragma warning disable 0649

public class LockedInfo
{
    public UISprite sprite;
    public UISprite lockspt;
    
    public GameObject go;
    public EnemyAI ai;
    public bool locked;
    public bool lockable;
    public float timeUnlocked;
    
    public void AlignLock()
    {
        this.lockspt.position = this.sprite.position;
    }
    
    public void ShowEnemyPos()
    {
        sprite.hidden = false;
    }
    
    /// <summary>
    /// A colorTo of near-zero duration snaps both sprites back to white. HideLifeBar is called
    /// before ai is cleared.
    /// </summary>
    public void Reset()
    {
        sprite.hidden = true;
        this.sprite.colorTo(0.0001f, Color.white, Easing.Linear.easeIn);
        lockspt.hidden = true;
        this.lockspt.colorTo(0.0001f, Color.white, Easing.Linear.easeIn);
        this.locked = false;
        this.lockable = false;
        if (this.ai != null) 
        {
            this.ai.controller.HideLifeBar(true);
        }
        this.go = null;
        this.ai = null;
    }
    
    public bool Lock(Color lockColor, Vector3 visiPos, float lockProp)
    {
        // Refuses a new lock within 0.5 s of the last Unlock. ai must be set, since its controller
        // is used next.
        if (Time.time - this.timeUnlocked < 0.5f) return false;
        
        this.ai.controller.ActivateCamera();
        this.locked = true;
        // The ring is placed at visiPos minus lockProp, passing y before x. It then spins in from
        // 180°, shrinks from triple size in 0.2 s and fades to lockColor over 1 s.
        this.lockspt.pixelsFromBottomLeft((int)(visiPos.y - lockProp),
                                          (int)(visiPos.x - lockProp));
        this.lockspt.centerize();
        this.lockspt.eulerAnglesFromTo(1.0f, Vector3.forward*180.0f, Vector3.zero, Easing.Linear.easeIn);
        this.lockspt.scaleFromTo(0.2f, new Vector3(3.0f, 3.0f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), Easing.Linear.easeIn);
        this.lockspt.colorFromTo(1.0f, Color.white, lockColor, Easing.Linear.easeIn);
        this.lockspt.hidden = false;
        this.sprite.colorFromTo(1.0f, Color.white, lockColor, Easing.Linear.easeIn);
        return true;
    }
    
    public void Unlock(Color lockColor)
    {
        this.locked = false;
        this.lockspt.hidden = true;
        this.ai.controller.CameraOff();
        this.sprite.colorFromTo(0.5f, lockColor, Color.white, Easing.Linear.easeIn);
        // Stored for the 0.5 s relock delay that Lock checks.
        this.timeUnlocked = Time.time;
    }
}
