/// <summary>
/// A current achievement step. No caller reads a field of it yet.
/// </summary>
public class msg_curr
{
}
