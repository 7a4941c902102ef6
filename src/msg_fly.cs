/// <summary>
/// A knock-back flight of a skill hit. No caller reads a field of it yet.
/// </summary>
public class msg_fly
{
}
