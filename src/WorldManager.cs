using UnityEngine;

/// <summary>
/// Root object of the map's loose world objects (afterimages and other effects are parented to
/// it), destroyed with them when the player leaves the game world.
/// </summary>
public class WorldManager : MonoBehaviour
{
	public static WorldManager Instance;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The game world is in place: the chosen character joins it (the server answers with the map).
	/// </summary>
	void Start()
	{
		SystemManager.instance.DoJoinGame();
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
