using Cross;

/// <summary>The server's class level config (config/carr_lvl.cxml), kept as read; no screen queries it yet.</summary>
public class SvrCarrLvlConfig
{
	private Variant _conf;

	public void LoadCarrLvlConfig(byte[] data)
	{
		_conf = ConfigBuilder.Cxml(data);
	}
}
