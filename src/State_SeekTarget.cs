/*
 * Enemy plane state that looks for the player. Every step it turns the plane towards the player's
 * plane, harder the further it points away, and engages it (AirplaneAI.EngangeTarget) once the
 * player is within engageDistance and inside the engageAngle cone ahead. Below minAltitude it
 * hands over to the climbing manoeuvre (AirplaneAI.TooCloseFromGround). While the player's plane
 * is gone it flies on without turning. The engage cone and distance should lie inside
 * State_Attacking's disengage ones, or the plane would switch between the two states every step.
 */
using UnityEngine;

public class State_SeekTarget : FSMState
{
	public AirplaneAI airplane;

	/// <summary>
	/// Full width in degrees of the cone ahead in which the player is engaged.
	/// </summary>
	public float engageAngle = 40;
	public float engageDistance = 2000;
	public float minAltitude = 80;
	/// <summary>
	/// Angle in degrees off the player at which the controls are fully deflected; nearer, they
	/// are deflected in proportion.
	/// </summary>
	public float fullTurnAngle = 45;

	Transform airplaneTransf;

	public override void OnInit()
	{
		airplaneTransf = airplane.transform;
	}

	public override void OnFixedUpdate()
	{
		if (airplaneTransf.position.y < minAltitude)
		{
			airplane.TooCloseFromGround();
			return;
		}

		if (AirplaneMotion.Instance == null || !AirplaneMotion.Instance.gameObject.activeInHierarchy)
		{
			airplane.SteerHorizontal(0);
			airplane.SteerVertical(0);
			return;
		}

		Transform target = AirplaneMotion.Instance.transform;

		// Euler angles of the direction to the player against the plane's own, both 0..360, folded
		// into -180..180: positive relY is to the right, positive relX below.
		Vector3 toTarget = Quaternion.LookRotation(target.position - airplaneTransf.position).eulerAngles;
		float relY = Fold(toTarget.y - airplaneTransf.rotation.eulerAngles.y);
		float relX = Fold(toTarget.x - airplaneTransf.rotation.eulerAngles.x);

		airplane.SteerHorizontal(Deflection(relY));
		airplane.SteerVertical(Deflection(relX));

		float halfAngle = engageAngle * 0.5f;
		if (Vector3.Distance(target.position, airplaneTransf.position) < engageDistance &&
			Mathf.Abs(relY) < halfAngle && Mathf.Abs(relX) < halfAngle)
		{
			airplane.EngangeTarget(target);
		}
	}

	float Fold(float angle)
	{
		if (angle > 180)
			return angle - 360;
		if (angle < -180)
			return angle + 360;
		return angle;
	}

	float Deflection(float angle)
	{
		float amount = angle / fullTurnAngle;
		if (amount > 1)
			return 1;
		if (amount < -1)
			return -1;
		return amount;
	}
}
