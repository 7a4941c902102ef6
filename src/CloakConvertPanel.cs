/// <summary>
/// The outfit score shop, opened from the tower page.
/// </summary>
public class CloakConvertPanel : PadBase
{
}
