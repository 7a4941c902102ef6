namespace AssetBundles
{
	/// <summary>What an asset bundle holds, which decides how it is loaded and kept.</summary>
	public enum AssetType
	{
		Normal,
		UI,
		Scene
	}
}
