using Cross;

/// <summary>
/// The server's market config (config/market.cxml): the shop's items for gold (&lt;sell item_id=".."&gt;),
/// the hot items (&lt;hot item_id=".."&gt;), the items for bound gold (&lt;bndsell tpid=".."&gt;) and the guild shop's.
/// </summary>
public class SvrMarketConfig
{
	private Variant _conf = new Variant();

	public void LoadMarketConfig(byte[] data)
	{
		_conf = ConfigBuilder.Cxml(data);
		_conf["sell"] = ConfigBuilder.Index(_conf["sell"], "item_id");
		_conf["hot"] = ConfigBuilder.Index(_conf["hot"], "item_id");
		_conf["bndsell"] = ConfigBuilder.Index(_conf["bndsell"], "tpid");
	}

	public Variant get_sell_items() { return _conf["sell"]; }
	public Variant get_hot_items() { return _conf["hot"]; }
	/// <summary>The bound-gold items keyed by item id.</summary>
	public Variant get_bndsell_items() { return _conf["bndsell"]; }
	/// <summary>The guild shop's items (&lt;clansell tpid=".." clang=".." clanlvl=".."&gt;) in their order, null when none.</summary>
	public Variant get_clansell_items() { return _conf["clansell"]; }

	public Variant get_market_sellitem_by_tpid(int tpid) { return _conf["sell"] == null ? null : _conf["sell"][tpid]; }
	public Variant get_market_bnd_by_tpid(int tpid) { return _conf["bndsell"] == null ? null : _conf["bndsell"][tpid]; }
}
