/// <summary>
/// A teleport of a skill hit. No caller reads a field of it yet.
/// </summary>
public class msg_telep
{
}
