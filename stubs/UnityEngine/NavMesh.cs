// Stands in for Unity's NavMesh (in UnityEngine, as the game's Unity version has it): a flat ground
// at y=0 where every path is the straight line.
namespace UnityEngine
{
	public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

	public sealed class NavMeshPath
	{
		public Vector3[] corners { get; internal set; } = new Vector3[0];
		public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
	}

	public static class NavMesh
	{
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new Vector3[] { Ground(sourcePosition), Ground(targetPosition) };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
		static Vector3 Ground(Vector3 p) { return new Vector3(p.x, 0f, p.z); }
	}
}
