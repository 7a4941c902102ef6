using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map's ground: height queries under a position, the scene particles placed on portals, jump
/// points and safety zones, and the map change. The ground has no terrain mesh here, so it is the
/// flat plane y = 0.
/// </summary>
public class TerrainWorldManager : MonoBehaviour
{
	public const float GroundHeight = 0f;

	/// <summary>The map whose scene objects are loaded now (0 before the first map).</summary>
	public uint currentMapId;

	private List<GameObject> _sceneParticles = new List<GameObject>();

	/// <summary>The ground point under pos (x and z kept).</summary>
	public static Vector3 RaycastPos(Vector3 pos)
	{
		return new Vector3(pos.x, GroundHeight, pos.z);
	}

	/// <summary>The ground point a jump lands on under pos (x and z kept).</summary>
	public static Vector3 JumpRayCast(Vector3 pos)
	{
		return new Vector3(pos.x, GroundHeight, pos.z);
	}

	/// <summary>Drops the camera effects of the map being left; the map's scene objects go with it.</summary>
	public static void RemoveCameraEff(uint mapid)
	{
		TerrainWorldManager twm = Object.FindObjectOfType<TerrainWorldManager>();
		if (twm != null && twm.currentMapId == mapid)
		{
			twm.ClearSceneParticles();
		}
	}

	/// <summary>
	/// Enters map mapid. Reloading the same map keeps its objects; a new map drops the old map's
	/// scene particles first.
	/// </summary>
	public IEnumerator LoadMap(uint mapid, bool sameMap)
	{
		if (!sameMap || currentMapId != mapid)
		{
			ClearSceneParticles();
		}
		currentMapId = mapid;
		yield return null;
	}

	/// <summary>
	/// Places one particle object named particlename on the ground at each map position; with
	/// mapIds, each object also carries the map its portal leads to in its name.
	/// </summary>
	public IEnumerator AddSceneParticle(string particlename, List<Vector2> poss, List<int> mapIds)
	{
		for (int i = 0; i < poss.Count; i++)
		{
			GameObject go = new GameObject(particlename);
			if (mapIds != null && i < mapIds.Count)
			{
				go.name = particlename + "_" + mapIds[i];
			}
			go.transform.position = RaycastPos(new Vector3(poss[i].x, 0f, poss[i].y));
			_sceneParticles.Add(go);
		}
		yield return null;
	}

	/// <summary>Removes what was placed for the scene sceneName (the map's particles).</summary>
	public void UnloadScene(string sceneName)
	{
		ClearSceneParticles();
	}

	private void ClearSceneParticles()
	{
		for (int i = 0; i < _sceneParticles.Count; i++)
		{
			if (_sceneParticles[i] != null)
			{
				Destroy(_sceneParticles[i]);
			}
		}
		_sceneParticles.Clear();
	}
}
