using System;

/// <summary>
/// A popup list of a screen whose dynamic font is loaded by name when the screen opens.
/// </summary>
[Serializable]
public class PopListFont
{
	public string dynamicfontName;
	public UIPopupList poplist;
}
