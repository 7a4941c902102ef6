/// <summary>
/// A festival level entry. No caller reads a field of it yet.
/// </summary>
public class msg_level_info
{
}
