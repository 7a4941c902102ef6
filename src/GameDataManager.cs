/// <summary>
/// The game's data services, one per feature: each keeps the state the server sent for it and
/// sends that feature's requests. Dispos() starts them all anew (on leaving the character).
/// </summary>
public class GameDataManager
{
	public static SystemData systemData;

	static GameDataManager()
	{
		Dispos();
	}

	public static void Dispos()
	{
		systemData = new SystemData();
	}
}
