using System;
using System.Collections.Generic;
using Cross;
using NetSocket.Request;

/// <summary>
/// The player's bag (PlayerManager.bagPacks): the items by id, the worn equipment by id, the open
/// slot count, and the item purchases and uses the screens ask for.
/// </summary>
public class BagPacks
{
	public const int BUYSUCCESS = 0;
	public const int BUYFAILHINT = 1;
	public const int BUYFAIL = 2;

	public Dictionary<uint, BagItem> BagItemPackIndexs = new Dictionary<uint, BagItem>();
	public Dictionary<uint, EquipmentItem> EquipmentPackIndexs = new Dictionary<uint, EquipmentItem>();
	public uint bagOpenCount;

	/// <summary>Runs once after the next purchase the shop tip made goes through.</summary>
	public Action _buy_callback;
	private Action _eqpChangeBack;
	private uint _expireTimer;

	// ---- filled from the server's item messages ----

	public void AddItems(List<ItemInfo> items)
	{
		for (int i = 0; i < items.Count; i++)
		{
			BagItem item = BagItem.Create(BagItemType.Generic);
			item.Init(items[i]);
			BagItemPackIndexs[items[i].id] = item;
			if (items[i].expire > 0 && _expireTimer == 0)
				_expireTimer = Mogo.Util.TimerHeap.AddTimer(1000, 1000, CheckExpired);
		}
	}

	/// <summary>
	/// Each second while the bag holds timed (trial) items: those whose time is up (server seconds)
	/// go (UIExperienceTip._selectDeleteItem); a trial wing (client config notifywing) leaves its
	/// reminder first, the wing's bottom tip, whose tap opens the page that offers one to keep; any
	/// other its time reminder (UIExperienceTip.notifytimeReminder: a pet's or guard's bottom tip).
	/// </summary>
	void CheckExpired()
	{
		if (GUIManager.ExperiencePanel == null)
			return;
		long now = NetSocket.Connection.cur_server_tm / 1000;
		List<BaseItemInfo> over = new List<BaseItemInfo>();
		bool timed = false;
		foreach (BagItem item in BagItemPackIndexs.Values)
		{
			if (item.info.expire > 0 && now >= item.info.expire)
				over.Add(item.info);
			else if (item.info.expire > 0)
				timed = true;
		}
		for (int i = 0; i < over.Count; i++)
		{
			if (LoadConfigManager.clientGeneralConfig.GetNotifyWingInfoByTpid((int)over[i].tpid) != null)
			{
				del_education wing = new del_education();
				wing.id = over[i].tpid;
				wing.expire = over[i].expire;
				GUIManager.ExperiencePanel.notifyCloaktimeReminder(wing);
				GUIManager.MainGUIPanel.ShowBottomTip(5, true);
			}
			else
			{
				TmPrompt prompt = new TmPrompt();
				prompt.item = over[i];
				GUIManager.ExperiencePanel.notifytimeReminder(prompt);
			}
			GUIManager.ExperiencePanel._selectDeleteItem(over[i].tpid);
		}
		if (!timed)
		{
			Mogo.Util.TimerHeap.DelTimer(_expireTimer);
			_expireTimer = 0;
		}
	}

	public void RemoveItems(List<uint> ids)
	{
		for (int i = 0; i < ids.Count; i++)
			BagItemPackIndexs.Remove(ids[i]);
	}

	/// <summary>A new count for one item; a count of 0 takes it out of the bag.</summary>
	public void ModItemCnt(uint id, uint cnt)
	{
		BagItem item;
		if (!BagItemPackIndexs.TryGetValue(id, out item))
			return;
		if (cnt == 0)
			BagItemPackIndexs.Remove(id);
		else
			item.info.cnt = cnt;
	}

	public void SetEquips(List<EquipInfo> eqps)
	{
		EquipmentPackIndexs.Clear();
		for (int i = 0; i < eqps.Count; i++)
		{
			EquipmentItem item = (EquipmentItem)BagItem.Create(BagItemType.Equement);
			item.Init(eqps[i]);
			EquipmentPackIndexs[eqps[i].id] = item;
		}
		if (_eqpChangeBack != null)
		{
			Action cb = _eqpChangeBack;
			_eqpChangeBack = null;
			cb();
		}
	}

	/// <summary>The mount model of the worn ride (the item in position 10 with a zqmodelid), 0 for none.</summary>
	public int GetRideModelId()
	{
		foreach (EquipmentItem item in EquipmentPackIndexs.Values)
		{
			if (item.GetBaseItemTempValue("pos")._int == (int)EquipmentPosType.pos_pet && item.GetBaseItemTempValue("zqmodelid")._int > 0)
				return item.GetBaseItemTempValue("zqmodelid")._int;
		}
		return 0;
	}

	// ---- counts ----

	public int GetItemCount(int tpid)
	{
		return (int)pkg_get_item_count_bytpid((uint)tpid);
	}

	public uint pkg_get_item_count_bytpid(uint tpid)
	{
		uint cnt = 0;
		foreach (BagItem item in BagItemPackIndexs.Values)
		{
			if (item.info.tpid == tpid)
				cnt += item.info.cnt;
		}
		return cnt;
	}

	/// <summary>The first item of that template in the bag, null when there is none.</summary>
	public BagItem GetItemDataBytpid(uint tpid)
	{
		foreach (BagItem item in BagItemPackIndexs.Values)
		{
			if (item.info.tpid == tpid)
				return item;
		}
		return null;
	}

	/// <summary>Drops an item whose time ran out.</summary>
	public void DeleteTypeExprieItems(uint id)
	{
		BagItemPackIndexs.Remove(id);
	}

	// ---- buying ----

	/// <summary>
	/// Buys cnt of an item at its configured price (yb, else gold): BUYSUCCESS when the request went
	/// out, BUYFAILHINT when the money is short and hint is asked for, else BUYFAIL.
	/// </summary>
	public int BuyItem(int tpid, uint cnt, bool hint)
	{
		Variant conf = LoadConfigManager.svrItemConfig.get_item_conf((uint)tpid);
		if (conf == null || !conf.ContainsKey("conf"))
			return BUYFAIL;
		conf = conf["conf"];
		RoleInfo role = PlayerManager.characterInfo;
		bool enough;
		if (conf.ContainsKey("yb") && conf["yb"]._uint > 0)
			enough = role.yb >= (long)conf["yb"]._uint * cnt;
		else if (conf.ContainsKey("gold") && conf["gold"]._uint > 0)
			enough = role.gold >= (long)conf["gold"]._uint * cnt;
		else
			return BUYFAIL;
		if (!enough)
			return hint ? BUYFAILHINT : BUYFAIL;
		BuyItemNormal(0, (uint)tpid, cnt, 0, -1);
		return BUYSUCCESS;
	}

	/// <summary>Sends the purchase of cnt of an item from the market mktp (gift_cid: a friend to give it to, -1 none).</summary>
	public void BuyItemNormal(uint npcid, uint tpid, uint cnt, uint mktp, int gift_cid)
	{
		c2s_buy_item req = new c2s_buy_item();
		req.tpid = tpid;
		req.cnt = cnt;
		req.mktp = mktp;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>A purchase went through: runs the callback the shop tip left.</summary>
	public void BuyItemSuccBack(uint tpid, Variant data)
	{
		if (_buy_callback != null)
		{
			Action cb = _buy_callback;
			_buy_callback = null;
			cb();
		}
	}

	/// <summary>Buys cnt of an item from the business (trade) shop.</summary>
	public void inBusinessBuyitem(uint tpid, uint cnt)
	{
		c2s_business_buy_item req = new c2s_business_buy_item();
		req.tpid = tpid;
		req.cnt = cnt;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>Buys cnt more slots: of the bag (0), the warehouse (1) or the personal shop (2).</summary>
	public void mod_pkg_spc(uint cnt, int tp)
	{
		c2s_mod_pkg_spc req = new c2s_mod_pkg_spc();
		req.cnt = cnt;
		req.tp = tp;
		NetworkManager.ClientHandle.Send(req);
	}

	// ---- using ----

	/// <summary>Uses cnt of the item (the batch-use tip).</summary>
	public void SetBatchData(BagItem item, int cnt)
	{
		GameDataManager.itemData.UseItem((int)item.info.tpid, cnt);
	}

	public void user_Item(BagItem item)
	{
		GameDataManager.itemData.UseItem((int)item.info.tpid, 1);
	}

	public void SetEqpChangeBack(Action cb)
	{
		_eqpChangeBack = cb;
	}
}
