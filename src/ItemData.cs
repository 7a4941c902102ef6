using System.Collections.Generic;
using NetSocket.Request;

/// <summary>
/// Item services beside the bag: item use, the warehouse and personal-shop sizes, the items lying
/// on the map (drops) and the item requests.
/// </summary>
public class ItemData
{
	/// <summary>The warehouse's open slots.</summary>
	public uint _repo_maxi;
	private uint _pshopGrid;
	private Dictionary<uint, dropItem> _drops = new Dictionary<uint, dropItem>();

	/// <summary>Uses an item of that template from the bag; false when the bag has none.</summary>
	public bool UseItem(int tpid, int cnt = 1)
	{
		BagItem item = PlayerManager.bagPacks.GetItemDataBytpid((uint)tpid);
		if (item == null)
			return false;
		c2s_use_item req = new c2s_use_item();
		req.tpid = (uint)tpid;
		req.cnt = (uint)cnt;
		NetworkManager.ClientHandle.Send(req);
		return true;
	}

	/// <summary>The bag's item of the template configured for a feature ("cclanl": the clan leader order), null when none.</summary>
	public BagItem get_item_by_Features(string feature, int a, string b, int c)
	{
		uint tpid = LoadConfigManager.clientGeneralConfig.get_itemId_byFeatures(feature);
		return tpid > 0 ? PlayerManager.bagPacks.GetItemDataBytpid(tpid) : null;
	}

	/// <summary>The personal shop's open slots.</summary>
	public uint pshop_get_grid()
	{
		return _pshopGrid;
	}

	// ---- drops ----

	/// <summary>A new map's drops: the old map's go, these lie on it.</summary>
	public void InitDropItems(List<dropItem> drops)
	{
		ClearDropItems();
		AddDropItems(drops);
	}

	public void ClearDropItems()
	{
		_drops.Clear();
		if (DropItemManager.Instance != null)
			DropItemManager.Instance.Dispos();
	}

	/// <summary>New drops on the map (s2c_add_dpitms): each is shown where it lies.</summary>
	public void AddDropItems(List<dropItem> drops)
	{
		for (int i = 0; i < drops.Count; i++)
		{
			_drops[drops[i].dpid] = drops[i];
			if (DropItemManager.Instance != null)
				DropItemManager.Instance.Spawn(drops[i]);
		}
	}

	/// <summary>A drop picked up by unit iid (s2c_rmv_dpitm) leaves the map; one the player picked up
	/// in a level is listed in its settlement.</summary>
	public void RemoveDropItem(uint dpid, uint iid)
	{
		DropItemController shown;
		if (iid == PlayerManager.characterInfo.iid && GameDataManager.levelData.in_level && DropItemManager.Instance != null && DropItemManager.Instance._dropItems.TryGetValue(dpid, out shown))
			GUIManager.CopyEndPanel._allDropItem.Add(shown.dpitem);
		_drops.Remove(dpid);
		if (DropItemManager.Instance != null)
			DropItemManager.Instance.RemoveDropobj(dpid);
	}

	/// <summary>Picks up a drop, once (the server puts it in the bag and takes it off the map).</summary>
	public void pick_drop_item(uint dpid)
	{
		if (!_drops.Remove(dpid))
			return;
		c2s_pick_drop_item req = new c2s_pick_drop_item();
		req.dpid = dpid;
		NetworkManager.ClientHandle.Send(req);
	}

	// ---- server state ----

	public void set_spaces(uint repo, uint pshop)
	{
		_repo_maxi = repo;
		_pshopGrid = pshop;
	}

	// ---- requests ----

	public void trans_repo_itm(uint id, uint npcid, uint a, uint b)
	{
		c2s_trans_repo_itm req = new c2s_trans_repo_itm();
		req.id = id;
		req.npcid = npcid;
		req.from_tp = a;
		req.to_tp = b;
		NetworkManager.ClientHandle.Send(req);
	}

	public void temp_get_items()
	{
		c2s_temp_get_items req = new c2s_temp_get_items();
		NetworkManager.ClientHandle.Send(req);
	}

	public void sort_pkg(uint tp)
	{
		c2s_sort_pkg req = new c2s_sort_pkg();
		req.tp = tp;
		NetworkManager.ClientHandle.Send(req);
	}
}
