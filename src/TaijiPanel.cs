/// <summary>
/// The taiji screen, opened from the new-server event.
/// </summary>
public class TaijiPanel : PadBase
{
}
