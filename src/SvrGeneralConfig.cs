using System.Collections.Generic;
using Cross;

/// <summary>
/// The server's general config (config/general.cxml). Plain game values are the attributes of
/// &lt;game&gt;; the tables are the root's child elements of one name: clan levels (clanlvl),
/// activities by type (awdact, rankact, shopact... each id=".."), ladder rank awards (rank_awd),
/// pets (pet), pet breeder levels (pet_breeder), auction (auc), education items (education),
/// marriage interactions (marrydlg), bond levels (marrylvl), map extras (mapex), map entry levels (entermaplvl), cross
/// points (cross), clan day salary (clan_salary), new-server activities (newactivity) and the
/// buy-count price plans (plan_buy).
/// </summary>
public class SvrGeneralConfig
{
	private Variant _conf = new Variant();

	public Variant rankact = new Variant();

	public void LoadGeneralConfig(byte[] data)
	{
		_conf = ConfigBuilder.Cxml(data);
		rankact = ConfigBuilder.Index(_conf["rankact"], "id");
	}

	private Variant find(string table, string key, long value)
	{
		return ConfigBuilder.Find(_conf[table], key, value);
	}

	public Variant get_game_general_data(string key)
	{
		return _conf["game"] == null ? null : _conf["game"][key];
	}

	public Variant get_game_general_object(string key)
	{
		return get_game_general_data(key);
	}

	/// <summary>A clan level's value by key (e.g. "maxply").</summary>
	public Variant get_clan_general_data(uint lvl, string key)
	{
		Variant l = get_clanlvl_data(lvl);
		return l == null ? null : l[key];
	}

	public Variant get_clanlvl_data(uint lvl)
	{
		return find("clanlvl", "lvl", lvl);
	}

	public Variant GetCurClanDaySalary(uint lvl)
	{
		return find("clan_salary", "lvl", lvl);
	}

	/// <summary>An activity of a type ("awdact", "rankact", ...) by id.</summary>
	public Variant GetActConfByTypeId(string type, int id)
	{
		return find(type, "id", id);
	}

	public Variant GetShoppingActConf(uint id)
	{
		return find("shopact", "id", id);
	}

	public Variant GetNewactivityConfig()
	{
		return _conf["newactivity"];
	}

	public List<Variant> GetAllPetConf()
	{
		return _conf["pet"] == null ? new List<Variant>() : _conf["pet"]._arr;
	}

	public Variant GetPet_breeder(int lvl)
	{
		return find("pet_breeder", "lvl", lvl);
	}

	public Variant GetAucInfo(int id)
	{
		return find("auc", "id", id);
	}

	public Variant GetEducationConfById(uint id)
	{
		return find("education", "id", id);
	}

	public Variant GetMarrydlg()
	{
		return _conf["marrydlg"];
	}

	/// <summary>A bond level: its points to the next (pt, none at the top), power (score), stone (tpid, cnt) and attributes (att: desc, tmpNum).</summary>
	public Variant GetMarryLvl(int lvl)
	{
		return find("marrylvl", "lvl", lvl);
	}

	public Variant getMapex(uint mapid)
	{
		return find("mapex", "mapid", mapid);
	}

	public Variant get_entermaplvl(uint mapid)
	{
		return find("entermaplvl", "mapid", mapid);
	}

	/// <summary>The cross points keyed by id (each with its map).</summary>
	public Variant GetCrossCollisionConf()
	{
		return ConfigBuilder.Index(_conf["cross"], "id");
	}

	/// <summary>The ladder awards: all of them, or the one of a rank (0 is the first).</summary>
	public Variant GetCurRank_awd()
	{
		return _conf["rank_awd"] == null ? new Variant() : (Variant)_conf["rank_awd"]._arr;
	}

	public Variant GetCurRank_awd(uint rank)
	{
		return GetCurRank_awd()[(int)rank];
	}

	/// <summary>
	/// The price of buying entries of a level: the plan of the level (tpid) gives a price per count
	/// bought; cnt is the count already bought, the price is that of buying the next one.
	/// </summary>
	public uint get_plan_buy_cnt(uint tpid, uint cnt, int a, int b)
	{
		Variant plan = find("plan_buy", "tpid", tpid);
		if (plan == null)
			return 0;
		Variant cost = ConfigBuilder.Find(plan["cost"], "cnt", cnt + 1);
		return cost == null ? 0 : cost["yb"]._uint;
	}
}
