using System;
using UnityEngine;

/// <summary>
/// Loads, once the update is done, what the game keeps for its whole run: the data object
/// (DataBase) that SystemManager takes its tables from.
/// </summary>
public class PreloadObjectManager : MonoBehaviour
{
	public static PreloadObjectManager Instance;

	/// <summary>
	/// The loaded data object (null until StartPreloadObject ran).
	/// </summary>
	public GameObject DataObj { get; private set; }

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void StartPreloadObject(Action done)
	{
		if (DataObj == null)
		{
			DataObj = new GameObject("DataBase");
			DataObj.transform.parent = transform;
			DataObj.AddComponent<DataBase>();
		}
		if (done != null)
		{
			done();
		}
	}
}
