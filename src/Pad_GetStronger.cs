/// <summary>
/// The "get stronger" advice screen.
/// </summary>
public class Pad_GetStronger : PadBase
{
}
