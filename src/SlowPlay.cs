using UnityEngine;

/// <summary>
/// Slow motion for dramatic moments (a cutscene's kill shot). clear() ends it and puts the game
/// clock back to normal speed.
/// </summary>
public class SlowPlay
{
	private static SlowPlay _instance;

	public static SlowPlay instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SlowPlay();
			}
			return _instance;
		}
	}

	public void clear()
	{
		Time.timeScale = 1f;
	}
}
