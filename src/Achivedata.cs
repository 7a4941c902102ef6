/// <summary>
/// One title of the bag's title page: its id and whether the player has it.
/// </summary>
public class Achivedata
{
	public uint id;
	public bool isJiHuo;
}
