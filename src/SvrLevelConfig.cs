using Cross;

/// <summary>
/// The server's level (dungeon) config (config/level.cxml): _svrConfig["lvl"] holds the levels
/// by tpid, each with its difficulties diff_lvl keyed by lv; "lvlmis" the level missions by
/// tpid; "clanter" the clan territories by scene.
/// </summary>
public class SvrLevelConfig
{
	public Variant _svrConfig;

	public void LoadLevelConfig(byte[] data)
	{
		_svrConfig = ConfigBuilder.Cxml(data);
		Variant lvls = ConfigBuilder.Index(_svrConfig["lvl"], "tpid");
		foreach (Variant lvl in lvls._arr)
		{
			if (lvl.ContainsKey("diff_lvl"))
				lvl["diff_lvl"] = ConfigBuilder.Index(lvl["diff_lvl"], "lv");
		}
		_svrConfig["lvl"] = lvls;
		_svrConfig["lvlmis"] = ConfigBuilder.Index(_svrConfig["lvlmis"], "tpid");
	}

	public Variant get_level_data(uint tpid)
	{
		return _svrConfig == null ? null : _svrConfig["lvl"][(int)tpid];
	}

	public Variant get_levelmis_data(uint tpid)
	{
		return _svrConfig == null ? null : _svrConfig["lvlmis"][(int)tpid];
	}

	/// <summary>The level of the challenge whose level tpid is given, 0 if there is none.</summary>
	public uint GetChallengelvl(uint ltpid)
	{
		return get_level_data(ltpid) == null ? 0 : ltpid;
	}

	public Variant get_clan_territory(uint scene)
	{
		return _svrConfig == null ? null : ConfigBuilder.Find(_svrConfig["clanter"], "scene", scene);
	}

	/// <summary>Whether a map is the map of a level.</summary>
	public bool is_level_map(uint mapid)
	{
		if (_svrConfig == null)
			return false;
		foreach (Variant lvl in _svrConfig["lvl"]._arr)
		{
			if (lvl["map"]._uint == mapid)
				return true;
		}
		return false;
	}
}
