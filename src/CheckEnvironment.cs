/*
 * Holds layer masks and helpers that snap positions to the ground with downward raycasts and test
 * them against the NavMesh. Start fills the instance masks, and the static helpers read them
 * through GameManager.checkEnvironment, so that instance must have run Start first. PathPossiable
 * instead uses the static groundMaskLayer, which holds the same value as groundMask. Each path
 * helper grounds its points first, then calls NavMesh.CalculatePath and falls back to a given
 * point, Vector3.zero or false when no usable path is found.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GameManager/CheckEnvironment")]
/// <summary>
/// 检测遮挡
/// </summary>
public class CheckEnvironment : MonoBehaviour
{
    /// <summary>
    /// Filled in Start with the bitwise complement of a constant, so a raycast using it hits every
    /// layer except the bits set in that constant; GetPassablePos casts with it.
    /// </summary>
    public int itemIgnoreMaskWithPlayer;

    /// <summary>
    /// NavMesh area mask passed to CalculatePath in GetPassablePos; the value 1 selects only the
    /// first area.
    /// </summary>
    public static int PathPassableMask = 1;

    public int ignorePlayer = 0;

    public int groundMask;
    /// <summary>
    /// Static copy of the ground mask value, so PathPossiable works even before any Start has run.
    /// </summary>
    private static int groundMaskLayer = 4194304;
    void Start()
    {
        // Assign then invert: ~ flips every bit, turning a set of layers to skip into a mask of
        // layers to hit.
        ignorePlayer = 1573136;
        ignorePlayer = ~ignorePlayer;

        itemIgnoreMaskWithPlayer = 1114640;
        itemIgnoreMaskWithPlayer = ~itemIgnoreMaskWithPlayer;
        groundMask = 4194304;
    }


    /// <summary>
    /// 给obj设置TAG
    /// </summary>
    public void SetTag(GameObject go, SceneTag sceneTag)
    {
        if (null == go) { return; }

        // The tag string is the enum member's name, so each SceneTag name must exist as a tag in
        // the project or Unity throws.
        go.tag = sceneTag.ToString();
    }


    /// <summary>
    /// 给obj设置Layer
    /// </summary> 
    public static void SetLayer(GameObject go, SceneLayer sceneLayer)
    {
        if (null == go) { return; }

        // The enum's numeric value is used directly as the layer index, so SceneLayer values must
        // lie in Unity's 0 to 31 layer range.
        go.layer = (int)sceneLayer;
    }

    /// <summary>
    /// 获取目标位置的地面坐标
    /// </summary>
    /// <param name="targetPosition"></param>
    /// <returns></returns>
    public static Vector3 RaycastGroundPoint(Vector3 targetPosition)
    {
        RaycastHit hit;
        // The ray starts 3 units above the target so ground slightly above it is still found; e.g.
        // target y 10 casts from y 13. If nothing on groundMask is hit, including before Start has
        // set it (a zero mask hits nothing), the target comes back unchanged.
        Vector3 tmppos = new Vector3(targetPosition.x, targetPosition.y + 3, targetPosition.z);

        if (Physics.Raycast(tmppos, Vector3.down, out hit, Mathf.Infinity, GameManager.checkEnvironment.groundMask))           
        {
            return hit.point;
        }

        return targetPosition;
    }

	//获取可通行地面坐标
	public static Vector3 GetPassablePos(Vector3 sourcePosition, Vector3 targetPosition)
	{
        RaycastHit hit;

        // Unlike RaycastGroundPoint, the ray starts at the target itself, so only surfaces at or
        // below it can be hit.
        if (Physics.Raycast(targetPosition, Vector3.down, out hit, Mathf.Infinity, GameManager.checkEnvironment.itemIgnoreMaskWithPlayer))   
        {
           targetPosition = hit.point;
        }

		NavMeshPath path = new NavMeshPath();
        if (NavMesh.CalculatePath(sourcePosition, targetPosition, PathPassableMask, path))
        {
            // A complete path returns the grounded target, a partial one its last corner (the
            // closest reachable point), and an invalid path or failed calculation returns
            // sourcePosition.
            if (path.status == NavMeshPathStatus.PathComplete)
            {
                Debug.Log("GetMainPlayerPassablePos PathComplete: " + targetPosition);
                return targetPosition;
            }
            else if (path.status == NavMeshPathStatus.PathPartial)
            {
                if (path.corners.Length > 0)
                {
                    Debug.Log("Pathpartial " + path.corners[path.corners.Length - 1]);
                    return path.corners[path.corners.Length - 1];
                }
                else
                {
                    Debug.LogWarning("this should not be happened");
                }
            }
        }
        Debug.Log("use default pos " + sourcePosition);
		return sourcePosition;
	}

    //查找最后可通行位置
	public static Vector3 GetLastPathPos(Vector3 start,Vector3 end)
	{
        // Each point is raised by 0.5 before casting down so a point lying on or just under the
        // ground still hits it.
        start.y = start.y + 0.5f;
        RaycastHit hit;
        if (Physics.Raycast(start, Vector3.down, out hit, Mathf.Infinity, GameManager.checkEnvironment.groundMask))
        {
            start = hit.point;
        }
        end.y = end.y + 0.5f;
        if (Physics.Raycast(end, Vector3.down, out hit, Mathf.Infinity, GameManager.checkEnvironment.groundMask))
        {
            end = hit.point;
        }

        NavMeshPath navmeshPath = new NavMeshPath();
        // 计算路径
        if (NavMesh.CalculatePath(start, end, 1, navmeshPath))
        {
            // Partial and complete paths both yield the last corner, which is the end itself for a
            // complete path; otherwise Vector3.zero is returned, so callers must treat zero as no
            // result.
            if (navmeshPath.status == NavMeshPathStatus.PathPartial || navmeshPath.status == NavMeshPathStatus.PathComplete)
            {
                return navmeshPath.corners[navmeshPath.corners.Length - 1];
            }

            return  Vector3.zero;            
        }

        return Vector3.zero; 
         
    }


    /// <summary>
    /// 验证目标位置是否可以到达
    /// </summary>  
	public static bool PathPossiable(Vector3 start, Vector3 end ,bool isFirstTime = false) {
        Vector3 source = start;
        Vector3 target = end;

        // On an outer call both points are lifted to height 150 and cast down from 149, taking the
        // topmost ground below; a recursive call keeps the grounded heights and casts from 1 unit
        // below them.
        if (!isFirstTime)
        {
            start = new Vector3(start.x, 150, start.z);
            end = new Vector3(end.x, 150, end.z);
        }

        RaycastHit hit;
        if (Physics.Raycast(new Vector3(start.x, start.y - 1.0f, start.z), Vector3.down, out hit, Mathf.Infinity, groundMaskLayer))
        {
            start = hit.point;
        }

        if (Physics.Raycast(new Vector3(end.x, end.y - 1.0f, end.z), Vector3.down, out hit, Mathf.Infinity, groundMaskLayer))
        {
            end = hit.point;
        }

        NavMeshPath navmeshPath = new NavMeshPath();

        if (NavMesh.CalculatePath(start, end, 1, navmeshPath))
        {
            if (navmeshPath.status == NavMeshPathStatus.PathComplete)
            {
                return true;
            }
            else if (!end.Equals(target) || !start.Equals(source))
            {       
                return PathPossiable(start, end ,true);
            }
        }
        return false;
	}
}
