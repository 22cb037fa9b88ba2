// Stand-in for the MouseOrbitImproved camera script, written from the game's calls: keeps its object
// distance away from target, looking at it, and turns it around the target while the pointer is held
// and dragged (xSpeed and ySpeed scale the turn: 0.002 degree per pixel per unit; the height angle
// stays within yMinLimit..yMaxLimit). It starts from where the object stands relative to the target;
// ResetTransform goes back there.
using System;
using UnityEngine;

public class MouseOrbitImproved : MonoBehaviour
{
	public Transform target;
	public float distance = 5f;
	public float xSpeed = 120f;
	public float ySpeed = 120f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;

	float x, y;
	float startX, startY, startDistance;
	bool captured;
	bool wasHeld;
	Vector3 lastPointer;

	void Start()
	{
		Capture();
	}

	void LateUpdate()
	{
		if (target == null) return;
		if (!captured) Capture();
		bool held = Input.GetMouseButton(0);
		Vector3 pointer = Input.mousePosition;
		if (held && wasHeld)
		{
			x += (pointer.x - lastPointer.x) * xSpeed * 0.002f;
			y -= (pointer.y - lastPointer.y) * ySpeed * 0.002f;
			y = Math.Max(yMinLimit, Math.Min(yMaxLimit, y));
		}
		wasHeld = held;
		lastPointer = pointer;
		Place();
	}

	public void ResetTransform()
	{
		if (!captured) Capture();
		x = startX;
		y = startY;
		distance = startDistance;
		wasHeld = false;
		Place();
	}

	// The angles of the object's place around the target (the distance field is kept unless unset).
	void Capture()
	{
		if (target == null) return;
		Vector3 p = transform.position, t = target.position;
		double dx = p.x - t.x, dy = p.y - t.y, dz = p.z - t.z;
		double length = Math.Sqrt(dx * dx + dy * dy + dz * dz);
		if (distance <= 0f) distance = (float)length;
		if (length > 1e-6)
		{
			x = (float)(Math.Atan2(-dx, -dz) * 180.0 / Math.PI);
			y = (float)(Math.Asin(Math.Max(-1.0, Math.Min(1.0, dy / length))) * 180.0 / Math.PI);
		}
		y = Math.Max(yMinLimit, Math.Min(yMaxLimit, y));
		startX = x;
		startY = y;
		startDistance = distance;
		captured = true;
	}

	// Rotation Euler(y, x, 0), distance behind the target along that view.
	void Place()
	{
		if (target == null) return;
		double yaw = x * Math.PI / 180.0, pitch = y * Math.PI / 180.0;
		Vector3 t = target.position;
		transform.rotation = Quaternion.Euler(y, x, 0f);
		transform.position = new Vector3(
			t.x - (float)(Math.Sin(yaw) * Math.Cos(pitch)) * distance,
			t.y + (float)Math.Sin(pitch) * distance,
			t.z - (float)(Math.Cos(yaw) * Math.Cos(pitch)) * distance);
	}
}
