/// <summary>
/// The transfer (teleport) screen; the effect layer closes it when the teleport plays.
/// </summary>
public class TranferPad : PadBase
{
	public void ClosePad()
	{
		ShowPad(false);
	}
}
