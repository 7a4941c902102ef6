using Cross;

/// <summary>The server's monster config (config/mons.cxml): &lt;mon id=".." name=".." lvl=".." hp=".."/&gt; entries.</summary>
public class SvrMonsterConfig
{
	private Variant _mons = new Variant();

	public void LoadMonsterConfig(byte[] data)
	{
		_mons = ConfigBuilder.Index(ConfigBuilder.Cxml(data)["mon"], "id");
	}

	public Variant get_monster_data(uint id)
	{
		return _mons[(int)id];
	}
}
