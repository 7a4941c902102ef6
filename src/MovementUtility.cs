using UnityEngine;

/// <summary>Geometry of units on the ground plane (x, z).</summary>
public static class MovementUtility
{
	/// <summary>
	/// True when pos lies in the rectangle in front of self: up to width/2 to either side and up
	/// to height ahead.
	/// </summary>
	public static bool WithinRectangle(Transform self, float width, float height, Vector3 pos)
	{
		Vector3 d = pos - self.position;
		Vector3 fwd = Flat(self.rotation * Vector3.forward);
		Vector3 right = new Vector3(fwd.z, 0f, -fwd.x);
		float ahead = d.x * fwd.x + d.z * fwd.z;
		float side = d.x * right.x + d.z * right.z;
		return ahead >= 0f && ahead <= height && Mathf.Abs(side) <= width / 2f;
	}

	/// <summary>True when target is within distance of self and within angle degrees (the full
	/// cone) of self's facing.</summary>
	public static bool WithinSight(Transform self, float angle, float distance, Transform target)
	{
		Vector3 d = Flat(target.position - self.position);
		float len = Mathf.Sqrt(d.x * d.x + d.z * d.z);
		if (len > distance)
		{
			return false;
		}
		if (len == 0f)
		{
			return true;
		}
		Vector3 fwd = Flat(self.rotation * Vector3.forward);
		float cos = (d.x * fwd.x + d.z * fwd.z) / len;
		return cos >= Mathf.Cos(angle / 2f * Mathf.Deg2Rad);
	}

	private static Vector3 Flat(Vector3 v)
	{
		float len = Mathf.Sqrt(v.x * v.x + v.z * v.z);
		return len == 0f ? Vector3.zero : new Vector3(v.x / len, 0f, v.z / len);
	}
}
