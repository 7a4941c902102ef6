using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cross;

/// <summary>
/// The UIUtility members that read the language pack, the configs or the player: they join
/// src/UIUtility.cs once SystemManager, LoadConfigManager and the player's state compile.
/// </summary>
public static partial class UIUtility
{
	/// <summary>
	/// A language text written in HTML as NGUI shows it: &lt;font color='#rrggbb'&gt;..&lt;/font&gt;
	/// becomes [rrggbb]..[-] and &lt;br&gt; a line break.
	/// </summary>
	public static string GetHtmlText(string group, string key)
	{
		string txt = SystemManager.database.GetLanguagePark(group, key);
		txt = Regex.Replace(txt, "<font color=['\"]?#([0-9a-fA-F]{6})['\"]?>", "[$1]");
		txt = txt.Replace("</font>", "[-]");
		txt = Regex.Replace(txt, "<br */?>", "\n");
		return txt;
	}

	/// <summary>A language text with its written line breaks (\n) turned into real ones.</summary>
	public static string tansformTxt(string group, string key)
	{
		return SystemManager.database.GetLanguagePark(group, key).Replace("\\n", "\n");
	}

	/// <summary>A number as the language pack writes it ("number" texts), else as it is.</summary>
	public static string TransNumberToTxt(string num)
	{
		string txt = SystemManager.database.GetLanguagePark("number", num);
		return string.IsNullOrEmpty(txt) ? num : txt;
	}

	/// <summary>The name of a class from {carr, camp, carrlvl}, as the language pack's carr texts hold it.</summary>
	public static string DecodeCarrNew(Variant info)
	{
		return SystemManager.database.GetLanguagePark("carr", "carr_" + info["camp"]._uint + "_" + info["carr"]._uint + "_" + info["carrlvl"]._uint);
	}

	/// <summary>The combat points of an item: the attributes of its template (conf att) counted by GetAttToCombpt.</summary>
	public static int GetCombpt(BaseItemInfo item)
	{
		Variant conf = LoadConfigManager.svrItemConfig.get_item_conf(item.tpid);
		if (conf == null || conf["conf"] == null || conf["conf"]["att"] == null)
			return 0;
		Variant att = conf["conf"]["att"][0];
		Dictionary<string, int> atts = new Dictionary<string, int>();
		foreach (string key in att.StrKeys)
			atts[key] = att[key]._int;
		return GetAttToCombpt(atts, null);
	}

	/// <summary>A skill's description at a level (the language pack's skillDesc text "skid_level").</summary>
	public static string GetContentSkill(skillsInfo skill, int lvl)
	{
		return SystemManager.database.GetLanguagePark("skillDesc", skill.skid + "_" + lvl);
	}

	/// <summary>
	/// What one more entry of a level costs once the free entries are used: the first cost_ch of
	/// the level's difficulty diff gives cost_tp, str the price text (gold or items), cnt the paid
	/// entries the player has left. Null when the level has no cost for that difficulty.
	/// </summary>
	public static Variant GetLevelCostTp(uint tpid, uint diff)
	{
		Variant level = LoadConfigManager.svrLevelConfig.get_level_data(tpid);
		if (level == null || level["diff_lvl"] == null)
			return null;
		Variant cost = null;
		foreach (Variant d in level["diff_lvl"]._arr)
		{
			if (d["lv"]._uint == diff && d["cost_ch"] != null)
			{
				cost = d["cost_ch"][0];
				break;
			}
		}
		if (cost == null)
			return null;
		string str = string.Empty;
		if (cost.ContainsKey("yb"))
		{
			str = DebugTrace.Printf(SystemManager.database.GetLanguagePark("common", "yb"), cost["yb"]._str);
		}
		else if (cost.ContainsKey("tpid"))
		{
			str = SystemManager.database.GetLanguagePark("itemname", cost["tpid"]._str) + "x" + (cost.ContainsKey("cnt") ? cost["cnt"]._uint : 1);
		}
		Variant cnts = GameDataManager.playerEnterData.GetLevelCntInfo(tpid, (int)diff);
		return APP.createGroup("cost_tp", cost["tp"]._uint, "str", str, "cnt", cnts["cnt"]._uint);
	}

	/// <summary>The item config of the first item on sale in the market whose template has the feature prop (e.g. "cclanl").</summary>
	public static Variant GetMarketSellItemByProp(string prop)
	{
		Variant sells = LoadConfigManager.svrMarketConfig.get_sell_items();
		if (sells == null)
			return null;
		foreach (int tpid in sells.IntKeys)
		{
			Variant conf = LoadConfigManager.svrItemConfig.get_item_conf((uint)tpid);
			if (conf != null && conf["conf"] != null && conf["conf"].ContainsKey(prop))
				return conf;
		}
		return null;
	}

	/// <summary>
	/// True when a level's or activity's time check (tmchk) closes it today: its days (optm..cltm from
	/// the server's opening) do not hold today. Its hours do not: outside them it stays listed (미개방,
	/// 종료) and its entry is the server's to refuse.
	/// </summary>
	public static bool IsLvlClosed(List<Variant> tmchk)
	{
		long curTm = NetSocket.Connection.cur_server_tm / 1000;
		return !ConfigUtility.check_day(curTm, tmchk, GameDataManager.activityData.firstracttmt, GameDataManager.activityData.combracttm);
	}

	/// <summary>True when an NPC serves the player's camp: it has no camp, or the player's.</summary>
	public static bool IsNpcSameCamp(uint npcid)
	{
		Variant npc = LoadConfigManager.svrNpcConfig.get_npc_data(npcid);
		if (npc == null || !npc.ContainsKey("camp"))
			return true;
		return npc["camp"]._uint == PlayerManager.characterInfo.camp;
	}

	/// <summary>Puts on (add) or takes off an equipped item by its id.</summary>
	public static void TakeOffEqup(uint id, bool add)
	{
		NetSocket.Request.c2s_change_eqp req = new NetSocket.Request.c2s_change_eqp();
		req.id = id;
		req.add = add;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>
	/// Takes the player to an NPC: to cell (x, y) of the NPC's map (info["map"]; 0 the current map),
	/// at once with fast, else walking through the portals; there the NPC's dialog opens as at a tap.
	/// </summary>
	public static void TrantoNPC(uint npcid, uint x, uint y, bool fast, Variant info)
	{
		uint map = info != null && info.ContainsKey("map") ? info["map"]._uint : 0;
		if (map == 0)
			map = MapManager.Instance.currentId;
		AImgr.goto_map(map, x, y, fast, () => NpcManager.Instance.OpenDialog(npcid));
	}

	/// <summary>An item's description text (the language pack's itemdesc by template id); \n marks line breaks.</summary>
	public static string createItemDescData(Variant conf)
	{
		return SystemManager.database.GetLanguagePark("itemdesc", conf["id"]._str);
	}

	private static readonly string[] timedTypes = { "wing", "ride", "guard", "pet" };

	/// <summary>The kind of timed item a template is ("wing", "ride", "guard", "pet"): the kind whose permanent items (any row) name it; "" if none.</summary>
	public static string get_type_by_tpid(uint tpid)
	{
		for (int i = 0; i < timedTypes.Length; i++)
		{
			Variant items = LoadConfigManager.clientGeneralConfig.get_permanentItems_by_type(timedTypes[i]);
			for (int j = 0; items != null && j < items["itm"].Count; j++)
			{
				if (System.Array.IndexOf(items["itm"][j]["tpid"]._str.split(","), tpid.ToString()) >= 0)
					return timedTypes[i];
			}
		}
		return string.Empty;
	}
}
