using Cross;

/// <summary>
/// The server's mission config (config/mis.cxml): &lt;mis id=".." line=".." camp=".."&gt; entries
/// (camp 0: every camp), &lt;appawd id=".."&gt; reward boosts and the clan ring missions &lt;rmisarr&gt;.
/// </summary>
public class SvrMissionConfig
{
	private Variant _conf = new Variant();

	public void LoadMissionConfig(byte[] data)
	{
		_conf = ConfigBuilder.Cxml(data);
	}

	/// <summary>The mission with this id for a camp: one of the camp's own, else one for every camp.</summary>
	public Variant get_mission_conf(uint id, uint camp)
	{
		Variant any = null;
		Variant list = _conf["mis"];
		if (list == null)
			return null;
		foreach (Variant m in list._arr)
		{
			if (m["id"]._uint != id)
				continue;
			// A camp number names the one camp's mission; without one (or with the per-camp
			// entries the main screen's tracker reads) it is every camp's.
			uint c = m.ContainsKey("camp") && m["camp"].isInteger ? m["camp"]._uint : 0;
			if (c == camp)
				return m;
			if (c == 0)
				any = m;
		}
		return any;
	}

	/// <summary>The missions of a story line keyed by id.</summary>
	public Variant get_mis_by_line(int line)
	{
		Variant r = new Variant();
		r.setToIntkeyDct();
		Variant list = _conf["mis"];
		if (list == null)
			return r;
		foreach (Variant m in list._arr)
		{
			if (m["line"]._int == line)
				r[m["id"]._int] = m;
		}
		return r;
	}

	public Variant get_mis_appawd(uint id)
	{
		return ConfigBuilder.Find(_conf["appawd"], "id", id);
	}

	public Variant get_rmisarr_conf()
	{
		return _conf["rmisarr"];
	}
}
