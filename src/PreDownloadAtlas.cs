/// <summary>
/// An atlas PreLoadUIManager loads ahead of the screens: its name, then the atlas once loaded
/// (null if the load failed).
/// </summary>
[System.Serializable]
public class PreDownloadAtlas
{
	public string Name;
	public UIAtlas atlas;
}
