/// <summary>
/// A PvP info entry. No caller reads a field of it yet.
/// </summary>
public class msg_pvipinfo
{
}
