/// <summary>The sides of a scripted war level, as the server numbers them.</summary>
public enum SCRIPT_WAR_SIDE
{
	GOOD = 1,
	BAD = 2
}
