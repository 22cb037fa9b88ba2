/*
 * Moves along waypoints exactly as PathFollower does and adds nothing of its own.
 */
using UnityEngine;

#region Boing
public class Boing : PathFollower
{   

}
#endregion
