using System;
using System.Collections.Generic;
using Cross;

/// <summary>
/// The client's general config (DataBase's generalConfig XML): common values by key and the
/// tables the screens look entries up in. Each table is a section of the root element whose
/// entries carry the looked-up ids as attributes; a lookup that finds nothing gives null
/// (0 or "" for plain values).
/// </summary>
public class ClientGeneralConfig
{
	private Variant _conf;

	public void _loadConifg(byte[] data)
	{
		_conf = ConfigBuilder.Xml(data);
	}

	// The entries of a table: the root's child elements of that name (one or many).
	private List<Variant> entries(string table)
	{
		Variant s = _conf == null ? null : _conf[table];
		return s == null ? new List<Variant>() : s._arr;
	}

	// The first entry of a section whose attribute key has this value.
	private Variant find(string section, string key, long value)
	{
		foreach (Variant e in entries(section))
		{
			if (e.ContainsKey(key) && e[key]._long == value)
				return e;
		}
		return null;
	}

	// The first entry matching two attributes.
	private Variant find(string section, string key1, long value1, string key2, long value2)
	{
		foreach (Variant e in entries(section))
		{
			if (e.ContainsKey(key1) && e[key1]._long == value1 && e.ContainsKey(key2) && e[key2]._long == value2)
				return e;
		}
		return null;
	}

	/// <summary>A common value by its key (the attributes of the common element).</summary>
	public Variant GetCommonConf(string key)
	{
		Variant common = _conf == null ? null : _conf["common"];
		if (common != null && common[key] != null)
			return common[key];
		// Keys an XML attribute cannot be named (the recharge products' picture numbers) are
		// <commonval key=".." val=".."/> entries.
		foreach (Variant e in entries("commonval"))
		{
			if (e["key"] != null && e["key"]._str == key)
				return e["val"];
		}
		return null;
	}

	/// <summary>The skills a class (and class level) casts in auto fight, in order.</summary>
	public List<int> GetAttackSKill(int carr, int carrlvl)
	{
		Variant e = find("autoskill", "carr", carr, "carrlvl", carrlvl);
		if (e == null)
			e = find("autoskill", "carr", carr);
		return e == null ? null : ints(e["skills"]);
	}

	private static List<int> ints(Variant list)
	{
		List<int> r = new List<int>();
		if (list == null)
			return r;
		foreach (string s in list._str.split(","))
		{
			if (s.Length > 0)
				r.Add(s.ToInt());
		}
		return r;
	}

	private static List<uint> uints(Variant list)
	{
		List<uint> r = new List<uint>();
		foreach (int i in ints(list))
			r.Add((uint)i);
		return r;
	}

	public Variant GetAutoMis()
	{
		return _conf == null ? null : _conf["automis"];
	}

	public Variant GetCampWarConf()
	{
		return _conf == null ? null : _conf["campwar"];
	}

	public Variant GetClanWarConf()
	{
		return _conf == null ? null : _conf["clanwar"];
	}

	public Variant GetChallengelvl()
	{
		return _conf == null ? null : _conf["challengelvl"];
	}

	/// <summary>The VIP reward item ids for a camp, sex and class, or null.</summary>
	public string[] GetClientVipAwd(int camp, int sex, int carr)
	{
		foreach (Variant e in entries("vipawd"))
		{
			if (e["camp"]._int == camp && e["sex"]._int == sex && e["carr"]._int == carr)
				return e["itms"]._str.split(",");
		}
		return null;
	}

	public Variant GetCrossCollisionConf(int id)
	{
		return find("cross", "id", id);
	}

	/// <summary>The class's anger skill id (0 if none).</summary>
	public int GetCurCarrAngerySkill(int carr)
	{
		Variant e = find("angryskill", "carr", carr);
		return e == null ? 0 : e["skid"]._int;
	}

	/// <summary>The quality of a daily mission's reward: the configured one for the mission if any, else qual.</summary>
	public Variant GetDailyQual(int misid, int appawd, Variant qual)
	{
		Variant e = find("dailyqual", "misid", misid);
		return e == null ? qual : e["qual"];
	}

	public Variant GetEduConfByIdAndLine(uint id, uint line)
	{
		return find("edu", "id", id, "line", line);
	}

	/// <summary>The education (outfit) entries of a line.</summary>
	public List<Variant> GetEduConfsByLine(uint line)
	{
		List<Variant> res = new List<Variant>();
		foreach (Variant e in entries("edu"))
		{
			if (e["line"]._uint == line)
				res.Add(e);
		}
		return res;
	}

	/// <summary>The item template of an education equipment: the class's own if carr is given and configured, else the entry's.</summary>
	public uint GetEduTpid(uint id, uint line, int carr = 0)
	{
		Variant e = GetEduConfByIdAndLine(id, line);
		if (e == null)
			return 0;
		if (carr > 0 && e.ContainsKey("tpid" + carr))
			return e["tpid" + carr]._uint;
		return e["tpid"]._uint;
	}

	public Variant GetFashionAchieves()
	{
		return _conf == null ? null : _conf["fashion"];
	}

	public Variant GetFashionParts(uint id)
	{
		return find("fashion", "id", id);
	}

	/// <summary>The item ids given as the rune quiz's extra award.</summary>
	public List<int> GetFuShiExtraAward()
	{
		Variant common = GetCommonConf("fushi_extra_award");
		return common == null ? null : ints(common);
	}

	/// <summary>The drop (id, items) of a drop package.</summary>
	public Variant GetGetDropItms(int dpid, object characterInfo)
	{
		return find("drop", "id", dpid);
	}

	/// <summary>Whether a level hides all the UI when it ends.</summary>
	public bool GetHidAllUI(int ltpid)
	{
		return find("hidallui", "ltpid", ltpid) != null;
	}

	/// <summary>The items a reset level keeps out of the shop.</summary>
	public Variant GetItemsByResetlvl(int resetlvl)
	{
		// The shop counts the items shielded at a reset level: none is an empty list.
		Variant items = find("resetlvlitems", "resetlvl", resetlvl);
		return items == null ? new Variant() : items;
	}

	public Variant GetLvlGrp(int id)
	{
		return find("lvlgrp", "id", id);
	}

	public Variant GetMessengerConf(int type, uint carr)
	{
		return find("messenger", "type", type, "carr", carr);
	}

	public Variant GetMultiLvlConf(int ltpid, int camp)
	{
		Variant e = find("multilvl", "ltpid", ltpid, "camp", camp);
		return e != null ? e : find("multilvl", "ltpid", ltpid);
	}

	public Variant GetNotifyWingInfoByTpid(int tpid)
	{
		return find("notifywing", "tpid", tpid);
	}

	public Variant GetNpcFunData(uint npcid)
	{
		return find("npcfun", "npcid", npcid);
	}

	public Variant GetPetBreederConf(uint lvl)
	{
		return find("petbreeder", "lvl", lvl);
	}

	public Variant GetPetBreederConfBygrade(uint grade)
	{
		return find("petbreeder", "grade", grade);
	}

	public Variant GetRideObj(int tpid)
	{
		return find("ride", "tpid", tpid);
	}

	/// <summary>The team dungeons' groups, index type - 1 (0 experience, 1 gems), each with its ltpid list; its callers index it whatever type they pass.</summary>
	public Variant GetSinglelvlInfos(int type)
	{
		return _conf == null ? null : _conf["singlelvl"];
	}

	/// <summary>The weapon effect for a class at a strengthen level: the entry with the highest level not above it.</summary>
	public string GetStrongWpnEff(int carr, int level)
	{
		return effectUpTo("strongwpneff", carr, "level", level);
	}

	public string GetfushuWpnEff(int carr, int kind)
	{
		Variant e = find("fushuwpneff", "carr", carr, "kind", kind);
		return e == null ? string.Empty : e["eff"]._str;
	}

	private string effectUpTo(string section, int carr, string key, int value)
	{
		string eff = string.Empty;
		int best = int.MinValue;
		foreach (Variant e in entries(section))
		{
			int v = e[key]._int;
			if (e["carr"]._int == carr && v <= value && v > best)
			{
				best = v;
				eff = e["eff"]._str;
			}
		}
		return eff;
	}

	/// <summary>The treasure missions of a level as a comma list, or null.</summary>
	public string GetTreasureMisssion(int ltpid)
	{
		Variant e = find("treasuremis", "ltpid", ltpid);
		return e == null ? null : e["mis"]._str;
	}

	/// <summary>The item a VIP purchase needs.</summary>
	public uint GetVipNeedItm()
	{
		Variant v = GetCommonConf("vip_need_itm");
		return v == null ? 0 : v._uint;
	}

	public Variant getAutoGameConfByMapid(int mapid)
	{
		return find("autogame", "mapid", mapid);
	}

	/// <summary>The map a camp auto-fights on at a level: the entry with the highest level not above it.</summary>
	public Variant getAutoMapByLvl(int camp, int level)
	{
		Variant best = null;
		foreach (Variant e in entries("automap"))
		{
			if (e["camp"]._int == camp && e["lvl"]._int <= level && (best == null || e["lvl"]._int > best["lvl"]._int))
				best = e;
		}
		return best;
	}

	public List<uint> getCloakCoatAvatarList()
	{
		return uints(GetCommonConf("cloak_coat_avatar"));
	}

	public List<uint> getCloakEquAvatarList()
	{
		return uints(GetCommonConf("cloak_equ_avatar"));
	}

	public Variant getMdlg_Chainof_show_item(string type)
	{
		foreach (Variant e in entries("chainshow"))
		{
			if (e["type"]._str == type)
				return e;
		}
		return null;
	}

	public Variant getPlayerCarrStruct(uint carr, uint carrlvl)
	{
		return find("carr", "carr", carr, "carrlvl", carrlvl);
	}

	public Variant getRandPosConfById(int id)
	{
		return find("randpos", "id", id);
	}

	/// <summary>The world map regions of a camp (every region when camp is 0).</summary>
	public List<Variant> getWorldMapByCamp(int camp, bool withTown, bool withField)
	{
		List<Variant> maps = new List<Variant>();
		foreach (Variant e in entries("worldmap"))
		{
			if (camp == 0 || !e.ContainsKey("camp") || e["camp"]._int == camp)
				maps.Add(e);
		}
		return maps;
	}

	public Variant getWorldmapDropItem(int id)
	{
		return find("worldmapdrop", "id", id);
	}

	public Variant get_CbCompose_conf()
	{
		return _conf == null ? null : _conf["cbcompose"];
	}

	public Variant get_buffSkill()
	{
		return _conf == null ? null : _conf["buffskill"];
	}

	/// <summary>The item that serves a feature ("live": the revive item).</summary>
	public uint get_itemId_byFeatures(string feature)
	{
		foreach (Variant e in entries("featureitem"))
		{
			if (e["feature"]._str == feature)
				return e["tpid"]._uint;
		}
		return 0;
	}

	public Variant get_npcLentry(int npcid)
	{
		return find("npclentry", "npcid", npcid);
	}

	/// <summary>
	/// The permanent items of a kind of timed item (wing, ride, guard, pet): its itm rows (camp, carr,
	/// tpid: the items kept for good, comma separated, offered in place of the timed ones); null if none.
	/// </summary>
	public Variant get_permanentItems_by_type(string type)
	{
		foreach (Variant e in entries("permanent"))
		{
			if (e["type"]._str == type)
				return e;
		}
		return null;
	}

	/// <summary>The colours of task texts by kind: taskColor["mainBranchColor"]["val"].</summary>
	public Variant taskColor
	{
		get { return _conf == null ? null : _conf["taskcolor"]; }
	}

	/// <summary>The reward items of the first recharge for a camp, class and sex.</summary>
	public List<Variant> GetFirstChargeAwdItems(uint camp, int carr, uint sex)
	{
		foreach (Variant e in entries("firstcharge"))
		{
			if (e["camp"]._uint == camp && e["carr"]._int == carr && e["sex"]._uint == sex)
				return e["itm"]._arr;
		}
		return new List<Variant>();
	}

	/// <summary>The picture a notification of a type shows ("" if none).</summary>
	public string getNotificationImgPath(string type)
	{
		foreach (Variant e in entries("notifyimg"))
		{
			if (e["type"]._str == type)
				return e["path"]._str;
		}
		return string.Empty;
	}
}
