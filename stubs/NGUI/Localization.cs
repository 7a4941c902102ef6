// Stands in for NGUI's Localization: no language tables ship here, so a key reads as itself.
public static class Localization
{
	public static string Get(string key) { return key; }
}
