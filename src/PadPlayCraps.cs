/// <summary>
/// The dice board (rich man) screen; its squares (eachpoint) show their tip in richmantip.
/// </summary>
public class PadPlayCraps : PadBase
{
	public RichManTip richmantip;
}
