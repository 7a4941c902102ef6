using Cross;

/// <summary>The client's item config (DataBase's clientItemConfig XML), kept as read; no screen queries it.</summary>
public class ClientItemsConf
{
	private Variant _conf;

	public void _loadConifg(byte[] data)
	{
		_conf = ConfigBuilder.Xml(data);
	}
}
