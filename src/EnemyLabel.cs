/*
 * Tracks which enemies are visible ahead of the player, draws a screen marker over each one, and
 * picks targets for guided missiles. Every FixedUpdate rebuilds the visible list and its markers
 * and sorts the list by a distance-and-heading score. It then either drops a target that has left
 * the lock cone or picks a new one by touch or key. SetTarget fills the target list, primary first
 * and then extras up to the missile's hitableAmount, and creates a lock sprite. MoveLock slides
 * that sprite onto the primary's marker until the target counts as locked; targetSpriteId links
 * the two and is refreshed on each rebuild.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#pragma warning disable 0219

public class EnemyLabel : MonoBehaviour
{
    public Texture2D targetTexture;
    public Texture2D lockedTargetTexture;
    public bool clampToScreen = false;
    public bool useMainCamera = true;
    public Transform camTransform;
    public Camera spriteCamera;
    public float maxDist = 5000.0f;
    public float maxAngle = 60.0f;
    public float lockAngle = 30.0f;
    public AudioClip targetingSound;
    public AudioClip targetLockedSound;
    public Vector3 offset = Vector3.zero;
    public float clampPadding = 0.05f;
    public Color targetColor = Color.white;
    public Color selectedTargedColor = Color.red;
    public bool renderGUI = true;
    
    /// <summary>
    /// The single live instance. Awake destroys the GameObject of any earlier instance, so the
    /// newest label wins.
    /// </summary>
    private static EnemyLabel instance;
    
    private Camera cam;
    private Sprite lockSprite;
    private List<Sprite> spriteList = new List<Sprite>();
    private List<UISprite> lockSprites = null;
    private List<GameObject> targets = null;
    private List<GameObject> enemyQueue;
    private List<GameObject> visibleEnemies;
    private AirplaneCombat airplaneCombat;
    /// <summary>
    /// Index into spriteList of the primary target's marker, set in AddSprite. MoveLock checks it
    /// against the list's count because the list is rebuilt every step.
    /// </summary>
    private int targetSpriteId = -1;
    /// <summary>
    /// Running minimum used only inside NearestTarget, which puts it back to infinity after each
    /// pass.
    /// </summary>
    private float closestDist = float.PositiveInfinity;
    public bool isTargetLocked = false;
    
    public static EnemyLabel Instance {
        get { return instance; }
    }
    
    public GameObject Target {
        get { return targets.Count == 0 ? null : targets[0]; }
    }
    
    /// <summary>
    /// Returns the live list, so callers see every later SetTarget change.
    /// </summary>
    public List<GameObject> Targets {
        get { return targets; }
    }
    
    public bool IsTargetLocked {
        get { return isTargetLocked; }
        set { isTargetLocked = value; }
    }

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        
        instance = this;
        
        // The mute is set only here, so turning sound on later does not unmute this label.
        if (!StateKeeper.Instance.SoundOn)
        {
            audio.mute = true;
        }
    }

    // Use this for initialization
    private void Start()
    {
        this.cam = Camera.main;

        // Only enemies tagged at scene start are seeded here; enemies that appear later must come
        // in through AddEnemy.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        this.enemyQueue = new List<GameObject>(enemies);
        this.visibleEnemies = new List<GameObject>();
 
        this.targets = new List<GameObject>();
        this.airplaneCombat = AirplaneCombat.Instance;
        // visibleEnemies is still empty at this point, so this ends in SetTarget(null), which
        // stops audio and clears any lock sprite.
        NearestTarget();
    }

    private void FixedUpdate()
    {
        // The list and markers refresh before the ammo check, so markers stay on screen whatever
        // ammo is active.
        UpdateVisibleEnemiesList();
        
        // Target selection runs only for guided missiles or when there is no ammo.
        if (this.airplaneCombat.CurrentMissile.type != AmmoType.GUIDED_MISSILE &&
            this.airplaneCombat.CurrentMissile.type != AmmoType.NONE)
        {
            return;
        }
        
        if (this.Target != null)
        {
            // Keeping a target uses lockAngle, which is narrower than the maxAngle cone of the
            // visible list (by default 30° against 60°). A target can therefore be dropped while
            // it is still marked on screen.
            if (!IsTargetVisible(this.Target, this.lockAngle))
            {
                // BroadcastMessage reaches the target and all its children before the nearest
                // matching enemy is picked.
                this.Target.BroadcastMessage("TargetLost");
                SetTarget(null);
                NearestTarget();
            }
        }
        else
        {
            // x and y are the screen centre. The rect starts a quarter screen left of and above it
            // and is x by y in size, so it covers the middle half in each axis: at 1920x1080 it is
            // (480, 270, 960, 540).
            int x = (int) ((float) Screen.width * 0.5f);
            int y = (int) ((float) Screen.height * 0.5f);
            Touch touch;
            bool isTargetingZoneClicked = RTInputManager.IsTouchIn(new Rect(x - Screen.width * 0.25f, 
                                                                            y - Screen.height * 0.25f, 
                                                                            x, 
                                                                            y), out touch);
            // With no target, NextTarget falls back to NearestTarget.
            if (this.Target == null || (isTargetingZoneClicked && touch.phase == TouchPhase.Began))
            {
                NextTarget();
            }
            if (Input.GetKeyDown(KeyCode.R))
            {
                PreviousTarget();
            }
        }

        if (this.Target == null) return;
                   
        if (Input.GetKeyDown(KeyCode.F10)) {
            // Pressing F10 sends ApplyDamage of 1000 to the primary target.
            this.targets[0].SendMessage("ApplyDamage", 1000);
        }
        
        MoveLock();
    }
    
    /// <summary>
    /// Measures from the player's airplane over every queued enemy, visible or not, and returns
    /// null for an empty queue. The local closestDist hides the field of the same name.
    /// </summary>
    public GameObject ClosestEnemy()
    {
        GameObject closest = null;
        float closestDist = float.PositiveInfinity;
        
        foreach (GameObject enemy in this.enemyQueue)
        {
            float dist = Vector3.Distance(AirplaneMotion.Instance.transform.position, enemy.transform.position);
            if (dist < closestDist)
            {
                closestDist = dist;
                closest = enemy;
            }
        }
        
        return closest;
    }
    
    /// <summary>
    /// True when any queued enemy is close behind the player and flying the same way (see
    /// IsTargetOn6).
    /// </summary>
    public bool IsEnemyOn6()
    {
        foreach (GameObject enemy in this.enemyQueue)
        {
            if (IsTargetOn6(enemy))
            {
                return true;
            }
        }
        return false;
    }
    
    public void AddEnemy(GameObject enemy)
    {
        this.enemyQueue.Add(enemy);
    }
    
    /// <summary>
    /// If the removed enemy is the target, the target is cleared (stopping audio and the lock
    /// sprite). The visible list and markers are then rebuilt at once rather than at the next step.
    /// </summary>
    public void RemoveEnemy(GameObject enemy)
    {
        if (this.Target == enemy)
        {
            SetTarget(null);
        }
        this.enemyQueue.Remove(enemy);
        UpdateVisibleEnemiesList();
    }
    
    public void LockNextTargetIfEmpty()
    {
        // Unlike FixedUpdate, this acts only for guided missiles and not when there is no ammo.
        if (this.Target != null || 
            AirplaneCombat.Instance.CurrentMissile.type != AmmoType.GUIDED_MISSILE) return;
        NearestTarget();
    }
    
    public void NextTarget()
    {
        if (this.Target == null) {
            NearestTarget();
            return;
        }
        
        // visibleEnemies is kept in CompareTargets order, so cycling steps through the enemies by
        // their score.
        int index = visibleEnemies.IndexOf(this.Target);
        if (index == -1) {
            NearestTarget();
            return;
        }
        
        // Starts one past the current index, wraps to 0 at the end, and stops on coming back to
        // index. Enemies whose type differs from the missile's targetType are skipped unless that
        // is NONE. With 3 visible and the current at 2, it checks 0 and then 1; if neither
        // matches, the target stays unchanged.
        int i = (index >= visibleEnemies.Count - 1) ? 0 : index + 1;
        while (i != index) {
            EnemyAI enemyAI = visibleEnemies[i].GetComponent<EnemyAI>();
            if (enemyAI.type == AirplaneCombat.Instance.CurrentMissile.targetType || 
				AirplaneCombat.Instance.CurrentMissile.targetType == TargetType.NONE) {
                SetTarget(visibleEnemies[i]);
                break;
            }
            i = (i >= visibleEnemies.Count-1) ? 0 : i + 1;
        }
    }
    
    public void PreviousTarget()
    {
        if (this.Target == null) {
            NearestTarget();
            return;
        }
        
        int index = visibleEnemies.IndexOf(this.Target);
        if (index == -1) {
            NearestTarget();
            return;
        }
       
        // Mirror of NextTarget: steps backwards and wraps from 0 to the last index.
        int i = (index <= 0) ? visibleEnemies.Count-1 : index - 1;
        while (i != index) {
            EnemyAI enemyAI = visibleEnemies[i].GetComponent<EnemyAI>();
            if (enemyAI.type == AirplaneCombat.Instance.CurrentMissile.targetType ||
                AirplaneCombat.Instance.CurrentMissile.targetType == TargetType.NONE) {
                SetTarget(visibleEnemies[i]);
                break;
            }
            i = (i <= 0) ? visibleEnemies.Count-1 : i - 1;
        }
    }
    
    private void NearestTarget()
    {
        GameObject currentTarget = null;
        foreach (GameObject tgt in this.visibleEnemies)
        {
            if (tgt.GetComponent<EnemyAI>().type != AirplaneCombat.Instance.CurrentMissile.targetType &&
				AirplaneCombat.Instance.CurrentMissile.targetType != TargetType.NONE) continue;
            // Distance is taken from this label's own transform, not from the airplane as in
            // ClosestEnemy. On a tie the first one found wins, which is the better-sorted one.
            float distance = Vector3.Distance(this.transform.position, tgt.transform.position);
            if (distance < this.closestDist)
            {
                this.closestDist = distance;
                currentTarget = tgt;
            }
        }
        // If no enemy matches, currentTarget stays null and the target is cleared.
        SetTarget(currentTarget);
        this.closestDist = float.PositiveInfinity;
    }

    /// <summary>
    /// Inputs for CompareTargets, set just before Sort because a Comparison delegate takes no extra
    /// arguments.
    /// </summary>
    private static Vector3 s_CTPos;
    private static Vector3 s_CTDir;
    private static float s_CTMaxDist;
    /// <summary>
    /// The score is closeness (1 at the camera, 0 at maxDist) times alignment with the camera's
    /// forward direction; higher scores sort first. Example with maxDist 5000: e1 at 1000 dead
    /// ahead scores 0.8·1 = 0.8, e2 at 2500 off 60° scores 0.5·0.5 = 0.25, so f = (0.25 − 0.8)·1e6
    /// = −550000 and e1 comes first. Scaling by 1e6 keeps small score gaps from truncating to 0 in
    /// the int cast.
    /// </summary>
    private static int CompareTargets(GameObject e1, GameObject e2)
    {
        Vector3 diff1 = e1.transform.position - s_CTPos;
        Vector3 diff2 = e2.transform.position - s_CTPos;

        float score1 = (s_CTMaxDist - diff1.magnitude) / s_CTMaxDist;
        float score2 = (s_CTMaxDist - diff2.magnitude) / s_CTMaxDist;

        float score3 = Vector3.Dot(s_CTDir, diff1.normalized);
        float score4 = Vector3.Dot(s_CTDir, diff2.normalized);

        float f = ((score2*score4) - (score1*score3)) * 1000000.0f;
        return (int)f;
    }
    
    /// <summary>
    /// Creates a marker on the UI layer at the enemy's projected position. Enemies in the target
    /// list get a different sprite frame and the primary's index is stored in targetSpriteId; while
    /// locked, an extra sprite is added.
    /// </summary>
    private void AddSprite(GameObject enemy)
    {
        GameObject tmp = new GameObject("_TargetSprite");
        tmp.layer = LayerMask.NameToLayer("UI Layer");
        
        tmp.transform.position = GetTargetSpritePosition(enemy);

        Sprite sprite = null;
        if (!this.targets.Contains(enemy)) {
            sprite = CSpriteManager.Instance.AddSprite(tmp, 130, 130, 0, 36, 36, 36, false);
            this.spriteList.Add(sprite);
        } else {
            sprite = CSpriteManager.Instance.AddSprite(tmp, 130, 130, 35, 36, 36, 36, false);
            this.spriteList.Add(sprite);
            if (enemy == this.Target)
                targetSpriteId = spriteList.IndexOf(sprite);
            if (this.IsTargetLocked) {
                sprite = CSpriteManager.Instance.AddSprite(tmp, 130, 130, 40, 121, 40, 40, false);
                this.spriteList.Add(sprite);
            }
        }

        tmp.transform.position += Vector3.up * 70.0f;
    }
    
    /// <summary>
    /// Destroys each sprite's client GameObject and unregisters the sprite. It runs on every
    /// rebuild, so all markers are recreated each FixedUpdate.
    /// </summary>
    private void ClearSprites()
    {
        for (int i=0; i < this.spriteList.Count; ++i)
        {
            Destroy(this.spriteList[i].client);
            CSpriteManager.Instance.RemoveSprite(this.spriteList[i]);
        }
        this.spriteList.Clear();
    }

    /// <summary>
    /// Keeps the enemies inside the maxAngle cone and the padded viewport that still have hit
    /// points above zero, and adds a marker for each. Every queued enemy therefore needs a
    /// DamageReceiver.
    /// </summary>
    private void UpdateVisibleEnemiesList()
    {
        this.visibleEnemies.Clear();
        ClearSprites();
        foreach (GameObject enemy in this.enemyQueue)
        {
            if (IsTargetVisible(enemy, this.maxAngle) &&
                enemy.GetComponent<DamageReceiver>().hitPoints > 0.0f) {
                this.visibleEnemies.Add(enemy);
                this.AddSprite(enemy);
            }
        }
        s_CTPos = this.camTransform.position;
        s_CTDir = this.camTransform.forward;
        s_CTMaxDist = this.maxDist;
        this.visibleEnemies.Sort(CompareTargets);
    }
    
    private Vector3 GetTargetSpritePosition(GameObject tgt)
    {
        // The offset is added in camera-local space, so it shifts the marker relative to the view.
        // The point is then projected by the main camera and unprojected through spriteCamera,
        // with z flattened to 0 for the sprite plane.
        Vector3 v = camTransform.InverseTransformPoint(tgt.transform.position);
        Vector3 newPos = this.cam.WorldToViewportPoint(camTransform.TransformPoint(v + offset));
        Vector3 res = this.spriteCamera.ViewportToWorldPoint(newPos);
        res.z = 0;
        return res;
    }
    
    private Vector3 GetTargetViewportPos(GameObject tgt)
    {
        Vector3 v = camTransform.InverseTransformPoint(tgt.transform.position);
        Vector3 newPos = this.cam.WorldToViewportPoint(camTransform.TransformPoint(v + offset));
        newPos.z = 1;
        return newPos;
    }
    
    private Vector3 GetTargetScreenPos(GameObject tgt)
    {
        // Unity's bool conversion also treats a destroyed object as false.
        if (!tgt) return Vector3.zero;

        Vector3 v = camTransform.InverseTransformPoint(tgt.transform.position);
        Vector3 newPos = this.cam.WorldToScreenPoint(camTransform.TransformPoint(v + offset));
        // Screen y counts up from the bottom, so flipping it gives top-left-origin coordinates: at
        // height 1080, y 100 becomes 980.
        newPos.y = Screen.height - newPos.y;
        newPos.z = 1;
        return newPos;
    }

    /// <summary>
    /// An enemy counts as behind when it is within half of maxDist, not ahead in local z, heading
    /// within 30° of the player's heading, and has sideways and vertical offsets each under a third
    /// of its distance behind. That is a cone of about 18.4° half-angle: 300 behind and 90 sideways
    /// passes, 120 sideways fails.
    /// </summary>
    private bool IsTargetOn6(GameObject tgt)
    {
        if (AirplaneMotion.Instance == null)
            return false;

        if (Vector3.Distance(AirplaneMotion.Instance.transform.position, tgt.transform.position) > this.maxDist / 2.0f)
            return false;

        Vector3 v = AirplaneMotion.Instance.transform.InverseTransformPoint(tgt.transform.position);
        if (v.z > 0.0f) return false;

        if (Vector3.Angle(AirplaneMotion.Instance.transform.forward, tgt.transform.forward) > 30.0f)
            return false;

        return Mathf.Abs(v.x) < (Mathf.Abs(v.z) / 3.0f) && Mathf.Abs(v.y) < (Mathf.Abs(v.z) / 3.0f);
    }
    
    private bool IsTargetVisible(GameObject tgt, float visibilityAngle)
    {
        if (AirplaneMotion.Instance == null)
            return false;
        
        Vector3 relativePosition = tgt.transform.position - AirplaneMotion.Instance.transform.position;
        
        // Compares squared lengths to avoid a square root.
        if (relativePosition.sqrMagnitude > (this.maxDist * this.maxDist))
            return false;
        
        float targetDot = Vector3.Dot(cam.transform.forward, relativePosition.normalized);
        // visibilityAngle is the full cone width, so half of it is compared: 60° gives cos 30° ≈
        // 0.866.
        if (targetDot < Mathf.Cos(visibilityAngle * 0.5f * Mathf.Deg2Rad))
            return false;
        
        Vector3 targetViewportPos = GetTargetViewportPos(tgt);
        
        // clampPadding trims every viewport edge; 0.05 accepts x and y in [0.05, 0.95).
        return targetViewportPos.z > 0 && 
               (targetViewportPos.x >= this.clampPadding && targetViewportPos.x < (1-this.clampPadding)) &&
               (targetViewportPos.y >= this.clampPadding && targetViewportPos.y < (1-this.clampPadding));
    }

    /// <summary>
    /// Slides the lock sprite toward the primary target's marker and sets the lock once it is
    /// close. After the lock is set, the next call destroys and unregisters the lock sprite and sets
    /// it to null.
    /// </summary>
    private void MoveLock()
    {
        if (this.IsTargetLocked) {
            if (lockSprite != null) {
                UnityEngine.GameObject.Destroy(lockSprite.client);
                CSpriteManager.Instance.RemoveSprite(lockSprite);
            }
            lockSprite = null;
            return;
        }
        
        if (this.targetSpriteId == -1 || this.targetSpriteId >= this.spriteList.Count) return;   
        
        // Each step moves 2·deltaTime of the remaining gap, so with 0.02 s steps it closes about
        // 4% per step and slows as it nears.
        lockSprite.client.transform.position = Vector3.Lerp(lockSprite.client.transform.position, this.spriteList[targetSpriteId].client.transform.position, 2 * Time.deltaTime);
        CSpriteManager.Instance.Transform(lockSprite);
        // Within 100 units the target counts as locked, and the locked sound plays once in place
        // of the looping targeting sound.
        if (Vector3.Distance(lockSprite.client.transform.position, this.spriteList[targetSpriteId].client.transform.position) < 100)
        {
            if (!IsTargetLocked) 
            {
                this.IsTargetLocked = true;
                if (audio != null) {
                    audio.Stop();
                    audio.clip = this.targetLockedSound;
                    audio.loop = false;
                    audio.Play();
                }
            }
        }
    }
    
    /// <summary>
    /// Always clears the lock first; a null target also stops audio and destroys the lock sprite.
    /// </summary>
    public void SetTarget(GameObject go)
    {
        this.targets.Clear();
        this.IsTargetLocked = false;

        if (go == null) {
            if (audio.isPlaying) audio.Stop();
            if (lockSprite != null) {
                UnityEngine.GameObject.Destroy(lockSprite.client);
                CSpriteManager.Instance.RemoveSprite(lockSprite);
                lockSprite = null;
            }
            return;
        }
        
        this.targets.Add(go);
        
        // additional targets
        foreach (GameObject visibleEnemy in this.visibleEnemies) {
            if (this.targets.Count >= AirplaneCombat.Instance.CurrentMissile.hitableAmount)
                    break;
            GameObject res = this.targets.Find(delegate(GameObject toCompare) { 
                                    return toCompare == visibleEnemy; 
                                });
            if (res != null) continue;
            this.targets.Add(visibleEnemy);
        }
        
        // The targeting sound loops until a lock is set or the target is lost.
        audio.clip = this.targetingSound;
        audio.loop = true;
        audio.Play();

        // The lock sprite is reused across target changes, so it starts sliding from wherever it
        // last was.
        if (lockSprite == null) {
            GameObject tmp = new GameObject("_LockSprite");
            lockSprite = CSpriteManager.Instance.AddSprite(tmp, 130, 130, 0, 121, 40, 40, false);
        }
    }
}
