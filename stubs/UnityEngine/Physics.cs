// Stands in for Unity's physics: colliders and bodies keep what is set; a raycast answers from a
// flat ground at y=0.
namespace UnityEngine
{
	/// <summary>
	/// Colliders and bodies only hold their settings; no shape ever takes part in a raycast.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		/// <summary>
		/// Always zero size at the object's position; Unity gives the collider's real extent.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }
	}
	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (origin.y < 0f || d.y >= 0f) return false;
			float t = origin.y / -d.y;
			if (t > maxDistance) return false;
			hitInfo = new RaycastHit { point = new Vector3(origin.x + d.x * t, 0f, origin.z + d.z * t), normal = Vector3.up, distance = t };
			return true;
		}
	}

	// Layers by name: the built-in ones, then each new name gets the next free number.
	public struct LayerMask
	{
		static readonly System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		/// <summary>
		/// An unknown name gets a new layer here, numbered from 8 up; Unity returns -1.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			while (names.Count < 8) names.Add("");
			names.Add(layerName);
			return names.Count - 1;
		}
	}
}
