/// <summary>
/// A new-server award activity's state. No caller reads a field of it yet.
/// </summary>
public class awdacts
{
}
