/// <summary>
/// A diamond rank activity. No caller reads a field of it yet.
/// </summary>
public class ybract
{
}
