/// <summary>Tags given to scene objects (CheckEnvironment.SetTag writes the name).</summary>
public enum SceneTag
{
	Untagged,
	Player
}
