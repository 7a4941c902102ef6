/// <summary>
/// An achievement. No caller reads a field of it yet.
/// </summary>
public class msg_ach
{
}
