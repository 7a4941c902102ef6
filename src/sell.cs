/// <summary>
/// One item on sale in a shop channel. No caller reads a field of it yet.
/// </summary>
public class sell
{
}
