/// <summary>
/// Values the update and the game share for the whole run: the asset server address the update
/// was given, whether the game was started through the update, and how many local notifications
/// the game already holds (boss respawn notifications are numbered after them).
/// </summary>
public static class GameData
{
	public static string AssetIp;
	public static bool fromUpdate;
	public static int pushMsgLength;
}
