using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The graves left where world bosses of the current map fell, until they respawn. After each map
/// change GetCurMapBossGraveData drops the graves of the map left behind; the graves of the new map
/// come with its boss states (no message of the repo carries them).
/// </summary>
public class BossGraveManager : MonoBehaviour
{
	public static BossGraveManager Instance;

	public List<GameObject> graves = new List<GameObject>();

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void GetCurMapBossGraveData()
	{
		for (int i = 0; i < graves.Count; i++)
		{
			if (graves[i] != null)
			{
				Destroy(graves[i]);
			}
		}
		graves.Clear();
	}
}
