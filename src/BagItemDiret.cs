/// <summary>
/// The line GuiBagItemTools lays slots out along.
/// </summary>
public enum BagItemDiret
{
	horizontal,
	vertical,
}
