/// <summary>
/// The market's own data of a shop. No caller reads a field of it yet.
/// </summary>
public class market_data
{
}
