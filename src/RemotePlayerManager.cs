using System;
using System.Collections.Generic;
using NetSocket.Request;

/// <summary>
/// The other players in view (by iid) and the player-info queries by cid: a query is sent once per
/// cid while it waits for its answer, and every callback that asked for that cid gets the answer.
/// The screen that handled the answer takes the cid out of backActlist, so the next ask queries
/// again.
/// </summary>
public class RemotePlayerManager
{
	private static RemotePlayerManager _instance;

	public static RemotePlayerManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new RemotePlayerManager();
			return _instance;
		}
	}

	public Dictionary<uint, RemotePlayerInfo> RemotePlayerInfos = new Dictionary<uint, RemotePlayerInfo>();
	/// <summary>The spawned models of the players in view, by iid.</summary>
	public Dictionary<uint, RemotePlayerController> RemotePlayerControllers = new Dictionary<uint, RemotePlayerController>();

	/// <summary>Pending player-info queries: cid -> the callbacks waiting for its answer.</summary>
	public Dictionary<uint, List<Action<uint, s2c_query_ply_info_res>>> backActlist = new Dictionary<uint, List<Action<uint, s2c_query_ply_info_res>>>();

	private uint _followIid;
	/// <summary>Pending name queries: name -> the callback waiting for its cid.</summary>
	private Dictionary<string, Action<string, uint>> _nameCbs = new Dictionary<string, Action<string, uint>>();

	/// <summary>
	/// Asks for a player's details; cb(cid, info) runs when s2c_query_ply_info_res arrives. tp is
	/// the kind of details asked for (1: profile with equipment).
	/// </summary>
	public void GetPlayerInfoByCid(uint cid, Action<uint, s2c_query_ply_info_res> cb, int tp = 0, bool showErr = true, bool showWait = true)
	{
		List<Action<uint, s2c_query_ply_info_res>> cbs;
		if (backActlist.TryGetValue(cid, out cbs))
		{
			if (cb != null && !cbs.Contains(cb))
				cbs.Add(cb);
			return;
		}
		cbs = new List<Action<uint, s2c_query_ply_info_res>>();
		if (cb != null)
			cbs.Add(cb);
		backActlist[cid] = cbs;
		c2s_query_ply_info req = new c2s_query_ply_info();
		req.cid = cid;
		req.tp = tp;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>The answer to GetPlayerInfoByCid: refreshes the player in view and runs the waiting callbacks.</summary>
	public void OnQueryPlyInfoRes(s2c_query_ply_info_res msg)
	{
		uint iid = get_iid_by_cid(msg.cid);
		if (iid != 0)
		{
			RemotePlayerInfo info = RemotePlayerInfos[iid];
			info.level = msg.level;
			info.carrlvl = msg.carrlvl;
			info.hp = msg.hp;
			info.max_hp = msg.max_hp;
		}
		List<Action<uint, s2c_query_ply_info_res>> cbs;
		if (!backActlist.TryGetValue(msg.cid, out cbs))
			return;
		Action<uint, s2c_query_ply_info_res>[] list = cbs.ToArray();
		for (int i = 0; i < list.Length; i++)
			list[i](msg.cid, msg);
	}

	/// <summary>A player entered the view (its model may still be loading).</summary>
	public void AddPlayer(RemotePlayerController rc)
	{
		RemotePlayerInfos[rc.IID] = rc.components.attr.RemotePlayerInfo;
		RemotePlayerControllers[rc.IID] = rc;
	}

	/// <summary>A player left the view.</summary>
	public void RemovePlayer(uint iid)
	{
		RemotePlayerInfos.Remove(iid);
		RemotePlayerControllers.Remove(iid);
	}

	/// <summary>Refreshes the details of the players near by (the invite list).</summary>
	public void AskRemotePlayer(List<uint> cids)
	{
		for (int i = 0; i < cids.Count; i++)
			GetPlayerInfoByCid(cids[i], _onAskRemotePlayer);
	}

	private void _onAskRemotePlayer(uint cid, s2c_query_ply_info_res msg)
	{
		backActlist.Remove(cid);
	}

	public RemotePlayerInfo get_player_by_iid(uint iid)
	{
		RemotePlayerInfo info;
		RemotePlayerInfos.TryGetValue(iid, out info);
		return info;
	}

	/// <summary>The player in view with that cid, null when none is.</summary>
	public RemotePlayerInfo get_player_by_cid(uint cid)
	{
		return get_player_by_iid(get_iid_by_cid(cid));
	}

	/// <summary>The iid of the player in view with that cid, 0 when none is.</summary>
	public uint get_iid_by_cid(uint cid)
	{
		foreach (KeyValuePair<uint, RemotePlayerInfo> kv in RemotePlayerInfos)
		{
			if (kv.Value.cid == cid)
				return kv.Key;
		}
		return 0;
	}

	/// <summary>
	/// Asks the server for the cid of the player of that name (any player, not only those in
	/// view); cb(name, cid) runs with its answer, cid 0 when nobody has the name.
	/// </summary>
	public void get_player_cid_by_name(string name, bool exact, Action<string, uint> cb)
	{
		_nameCbs[name] = cb;
		c2s_query_cid_by_name req = new c2s_query_cid_by_name();
		req.name = name;
		req.exact = exact;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>The answer to get_player_cid_by_name.</summary>
	public void OnCidByName(s2c_query_cid_by_name_res msg)
	{
		Action<string, uint> cb;
		if (!_nameCbs.TryGetValue(msg.name, out cb))
			return;
		_nameCbs.Remove(msg.name);
		if (cb != null)
			cb(msg.name, msg.cid);
	}

	public uint GetFollowId()
	{
		return _followIid;
	}

	/// <summary>Follows the player of that iid (0 stops following): the player walks up to where it
	/// stands, and after it on each of its moves (FollowMove).</summary>
	public void SetFollowTarget(uint iid)
	{
		_followIid = iid;
		RemotePlayerController rc;
		if (iid != 0 && RemotePlayerControllers.TryGetValue(iid, out rc) && rc.IsValid())
			AImgr.goto_map(MapManager.Instance.currentId, (uint)rc.CacheTrans.position.x, (uint)rc.CacheTrans.position.z);
	}

	/// <summary>A move of a player in view (hundredths): the followed one is walked after, to its end.</summary>
	public void FollowMove(s2c_move m)
	{
		if (m.iid != 0 && m.iid == _followIid)
			AImgr.goto_map(MapManager.Instance.currentId, m.to_x / 100, m.to_y / 100);
	}

	/// <summary>After a map change nobody from the old map is in view: a followed player is let go.</summary>
	public void OnChangeMapFin()
	{
		if (_followIid != 0 && !RemotePlayerInfos.ContainsKey(_followIid))
			_followIid = 0;
	}

	/// <summary>Leaving the map: nobody of it stays in view (their objects go too); those announced
	/// on the map being entered stay.</summary>
	public void Dispose()
	{
		List<RemotePlayerController> all = new List<RemotePlayerController>(RemotePlayerControllers.Values);
		RemotePlayerInfos.Clear();
		RemotePlayerControllers.Clear();
		for (int i = 0; i < all.Count; i++)
		{
			if (all[i] != null && all[i].forNextMap)
				AddPlayer(all[i]);
			else if (all[i] != null)
				all[i].RemoveFromScene();
		}
		backActlist.Clear();
		_followIid = 0;
	}
}
