// Stand-in for the touch-control kit (an Asset-Store package): a controller with its sticks and
// zones. Nothing is drawn; the host sets what a finger would (Press, Release).
using System;
using UnityEngine;

public class TouchController : MonoBehaviour
{
	public TouchStick[] sticks = { new TouchStick(), new TouchStick() };
	public TouchZone[] zones = { new TouchZone(), new TouchZone(), new TouchZone() };

	public TouchStick GetStick(int id)
	{
		return sticks[id];
	}

	public TouchZone GetZone(int id)
	{
		return zones[id];
	}

	public void EnableController()
	{
		enabled = true;
	}

	public void DrawControllerGUI()
	{
	}
}

public class TouchStick
{
	bool pressed;
	float x, y;

	// The host's part: a finger holds the stick at (x, y), each from -1 to 1, up being +y.
	public void Press(float x, float y)
	{
		pressed = true;
		this.x = x;
		this.y = y;
	}

	public void Release()
	{
		pressed = false;
		x = y = 0;
	}

	public bool Pressed()
	{
		return pressed;
	}

	public float GetTilt()
	{
		return Mathf.Clamp01((float)Math.Sqrt(x * x + y * y));
	}

	// Clockwise from up, in degrees.
	public float GetAngle()
	{
		return (float)(Math.Atan2(x, y) * 180 / Math.PI);
	}

	// The stick on the ground plane (up is +z), turned by angle degrees, as long as its tilt.
	public Vector3 GetVec3d(bool flat, float angle)
	{
		Vector3 v = new Vector3(x, flat ? 0 : y, flat ? y : 0).normalized * GetTilt();
		return Quaternion.Euler(0, angle, 0) * v;
	}
}

public class TouchZone
{
	public bool disableGui;
	bool pressed;

	// The host's part.
	public void Press(bool down)
	{
		pressed = down;
	}

	public bool Pressed()
	{
		return pressed;
	}
}

public class PopupBoxCS
{
	bool visible, complete;

	public bool IsVisible() { return visible; }
	public bool IsComplete() { return complete; }
	public void End() { complete = true; }
	public void Hide() { visible = false; }
	public void DrawGUI() { }
}
