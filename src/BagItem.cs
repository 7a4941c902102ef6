using Cross;

/// <summary>
/// One item as the screens show it: the server's item record (info) and its template from the
/// item (or skill) configuration (baseItemTemp).
/// </summary>
public class BagItem
{
	public BagItemType type;
	public BaseItemInfo info;
	public Variant baseItemTemp;
	public PositionType posType = PositionType.None;

	public static BagItem Create(BagItemType tp)
	{
		BagItem item = tp == BagItemType.Equement ? new EquipmentItem() : new BagItem();
		item.type = tp;
		return item;
	}

	public void Init(BaseItemInfo data)
	{
		info = data;
		baseItemTemp = _loadTemp(data.tpid);
	}

	/// <summary>An item (or, for a skill slot, a skill) known by its template id only.</summary>
	public void Init(uint tpid)
	{
		info = new BaseItemInfo();
		info.tpid = tpid;
		info.cnt = 1;
		baseItemTemp = _loadTemp(tpid);
	}

	private Variant _loadTemp(uint tpid)
	{
		if (type == BagItemType.Skill)
			return LoadConfigManager.svrSkillConfig.get_skill_conf((int)tpid);
		Variant conf = LoadConfigManager.svrItemConfig.get_item_conf(tpid);
		return conf != null && conf.ContainsKey("conf") ? conf["conf"] : conf;
	}

	/// <summary>The item record under the name the notice tips read it by (the same object as info).</summary>
	public BaseItemInfo data
	{
		get { return info; }
	}

	public string itemName
	{
		get { return SystemManager.database.GetLanguagePark(type == BagItemType.Skill ? "skillName" : "itemname", info.tpid.ToString()); }
	}

	/// <summary>The template's item kind (1, 2, 4: goods; 3: equipment).</summary>
	public int GetBaseItemTempTpid()
	{
		return GetBaseItemTempValue("tp")._int;
	}

	public Variant GetBaseItemTempValue(string key)
	{
		if (baseItemTemp == null || !baseItemTemp.ContainsKey(key))
			return new Variant();
		return baseItemTemp[key];
	}
}
