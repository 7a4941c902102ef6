using System.Collections.Generic;
using Cross;

/// <summary>
/// The server's item config (config/items.cxml): &lt;item id=".."&gt; entries with their
/// &lt;conf&gt; (name, qual, pos, avatar, prices...), compose recipes (&lt;compose id=".."&gt;) and
/// the equipment total-level bonuses (&lt;flvl_total&gt;, &lt;stone_total&gt;, &lt;fh_total&gt;: id, min, att).
/// </summary>
public class SvrItemsConfig
{
	private Variant _items = new Variant();
	private Variant _conf = new Variant();

	public void LoadItemConfig(byte[] data)
	{
		_conf = ConfigBuilder.Cxml(data);
		_items = ConfigBuilder.Index(_conf["item"], "id");
		// An item's attribute checks are a list even when there is one (callers read attchk._dct[0]).
		foreach (Variant item in _items._arr)
		{
			Variant conf = item["conf"];
			if (conf != null && conf["attchk"] != null && !conf["attchk"].isArr)
				conf["attchk"] = conf["attchk"]._arr;
		}
	}

	public Variant get_item_conf(uint tpid)
	{
		return _items[(int)tpid];
	}

	/// <summary>The equipment slot an item goes in (0 if it is none).</summary>
	public int getEqpPosByTpid(uint tpid)
	{
		Variant item = get_item_conf(tpid);
		return item == null || item["conf"] == null ? 0 : item["conf"]["pos"]._int;
	}

	/// <summary>The model an equipment item shows as (0 if none).</summary>
	public int getEqpAvatarByTpid(uint tpid)
	{
		Variant item = get_item_conf(tpid);
		return item == null || item["conf"] == null ? 0 : item["conf"]["avatar"]._int;
	}

	public Variant getComposeItemData(uint recipe)
	{
		return ConfigBuilder.Find(_conf["compose"], "id", recipe);
	}

	// The bonus reached at a total level: the entry with the highest min not above it.
	private Variant totalLvl(string table, int lvl)
	{
		Variant best = null;
		Variant list = _conf[table];
		if (list == null)
			return null;
		foreach (Variant e in list._arr)
		{
			if (e["min"]._int <= lvl && (best == null || e["min"]._int > best["min"]._int))
				best = e;
		}
		return best;
	}

	public Variant get_eqp_flvl_total_lvl_conf(int lvl) { return totalLvl("flvl_total", lvl); }
	public Variant get_eqp_stone_total_lvl_conf(int lvl) { return totalLvl("stone_total", lvl); }
	public Variant get_eqp_fh_total_lvl_conf(int lvl) { return totalLvl("fh_total", lvl); }

	/// <summary>The bonus entry with this id (the one after the current is id + 1).</summary>
	public Variant get_next_eqp_flvl_total_lvl_conf(int id) { return ConfigBuilder.Find(_conf["flvl_total"], "id", id); }
	public Variant get_next_eqp_stone_total_lvl_conf(int id) { return ConfigBuilder.Find(_conf["stone_total"], "id", id); }
	public Variant get_next_eqp_fh_total_lvl_conf(int id) { return ConfigBuilder.Find(_conf["fh_total"], "id", id); }

	/// <summary>
	/// Whether a character meets an item's attribute checks: each entry may bound the level (min,
	/// max) and ask for a class (carr, 0 any) and a class level (carrlvl at least).
	/// </summary>
	public bool CheckItmAttNew(RoleInfo role, List<Variant> attchk)
	{
		foreach (Variant chk in attchk)
		{
			if (chk.ContainsKey("min") && role.level < chk["min"]._uint)
				return false;
			if (chk.ContainsKey("max") && role.level > chk["max"]._uint)
				return false;
			if (chk.ContainsKey("carr") && chk["carr"]._int != 0 && role.carr != chk["carr"]._int)
				return false;
			if (chk.ContainsKey("carrlvl") && role.carrlvl < chk["carrlvl"]._int)
				return false;
		}
		return true;
	}
}
