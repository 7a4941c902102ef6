/// <summary>The store build of the app, which picks its update URL.</summary>
public enum AppPackageName
{
	KoreaGoogle,
	KoreaOnestore
}
