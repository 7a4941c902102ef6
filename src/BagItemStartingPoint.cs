/// <summary>
/// Where GuiBagItemTools' line of slots starts: going down or right from the parent, or centred
/// on it.
/// </summary>
public enum BagItemStartingPoint
{
	down,
	right,
	center,
}
