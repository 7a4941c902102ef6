/*
 * Keeps the clan state the server sent and sends the clan requests. The set_ and on_ methods store
 * or patch that state. The request methods only send a message and change nothing locally, so the
 * getters change only after one of the set_ or on_ methods runs. set_clan_plys builds the member
 * list page by page, and the office checks read the player's own row from it.
 * get_claninfo_by_clanid and on_claninfo share _infoCbs to match replies about other clans to
 * their callers.
 */
using System;
using System.Collections.Generic;
using NetSocket.Request;

/// <summary>
/// The player's clan: its base info, the member list, the player's own clan record and today's
/// donations as the server sent them, and the clan requests.
/// </summary>
public class ClanData
{
	/// <summary>Offices (clan_plysC.clanc).</summary>
	public const int LEADER = 4;
	public const int PRESBYTER = 3;
	public const int HUFA = 2;
	/// <summary>
	/// 0 means no office; _selfClanc also gives 0 when the player's own row is not loaded.
	/// </summary>
	public const int ZHANGLAO = 1;

	private clan_base_info _baseInfo;
	private self_clan_infoC _selfInfo;
	private day_recordC _dayRecord;
	/// <summary>
	/// Holds only the pages fetched so far, in arrival order, with at most one entry per cid.
	/// </summary>
	private List<clan_plysC> _plys = new List<clan_plysC>();
	private uint _plysNum;
	/// <summary>
	/// Callbacks waiting for another clan's info, by clanid; a key present means a request for it
	/// was sent and not yet answered.
	/// </summary>
	private Dictionary<uint, List<Action<uint, clan_base_info>>> _infoCbs = new Dictionary<uint, List<Action<uint, clan_base_info>>>();

	/// <summary>Today's salary was taken.</summary>
	public bool IsGetClanDaySalary;

	public clan_base_info getBaseInfo()
	{
		return _baseInfo;
	}

	public clan_base_info GetClanBaseInfo()
	{
		return _baseInfo;
	}

	public self_clan_infoC GetSelfInfo()
	{
		return _selfInfo;
	}

	public day_recordC GetClanDayRecord()
	{
		return _dayRecord;
	}

	public List<clan_plysC> GetClanPlys()
	{
		return _plys;
	}

	/// <summary>How many members the clan has (the list may hold only the part fetched so far).</summary>
	public uint GetClanPlysNum()
	{
		return _plysNum;
	}

	/// <summary>
	/// Searches only the loaded members, so a member on a page not yet fetched reads as false.
	/// </summary>
	public bool isClanPly(uint cid)
	{
		return _findPly(cid) != null;
	}

	public uint clanCamp()
	{
		return PlayerManager.characterInfo.camp;
	}

	public bool selfIsClanLeader()
	{
		return _selfClanc() == LEADER;
	}

	/// <summary>The player holds no office.</summary>
	public bool selfIsClanNormal()
	{
		return _selfClanc() == 0;
	}

	/// <summary>
	/// Until the player's own row is loaded this gives 0, so selfIsClanNormal is true and
	/// selfIsClanLeader false.
	/// </summary>
	private int _selfClanc()
	{
		clan_plysC self = _findPly(PlayerManager.characterInfo.cid);
		return self != null ? (int)self.clanc : 0;
	}

	private clan_plysC _findPly(uint cid)
	{
		for (int i = 0; i < _plys.Count; i++)
		{
			if (_plys[i].cid == cid)
				return _plys[i];
		}
		return null;
	}

	// ---- server state ----

	public void set_base_info(clan_base_info info)
	{
		_baseInfo = info;
	}

	public void set_self_info(self_clan_infoC info)
	{
		_selfInfo = info;
		// A null record also clears the flag.
		IsGetClanDaySalary = info != null && info.get_salary != 0;
	}

	public void set_day_record(day_recordC rec)
	{
		_dayRecord = rec;
	}

	/// <summary>A page of members starting at start, and the clan's member count.</summary>
	public void set_clan_plys(uint start, List<clan_plysC> plys, uint total)
	{
		_plysNum = total;
		// A page from start 0 clears the list first, so members gone since the last fetch drop
		// out; later pages add to it. A cid already listed is removed and added again at the end:
		// start 20 resending cid 5 moves it behind the other members.
		if (start == 0)
			_plys.Clear();
		for (int i = 0; i < plys.Count; i++)
		{
			clan_plysC old = _findPly(plys[i].cid);
			if (old != null)
				_plys.Remove(old);
			_plys.Add(plys[i]);
		}
	}

	public void on_ply_leave(uint cid)
	{
		clan_plysC ply = _findPly(cid);
		if (ply != null)
		{
			_plys.Remove(ply);
			// The guard keeps the uint count from wrapping past zero.
			if (_plysNum > 0)
				_plysNum--;
		}
	}

	public void on_ply_clanc(uint cid, uint clanc)
	{
		clan_plysC ply = _findPly(cid);
		if (ply != null)
			ply.clanc = clanc;
	}

	/// <summary>Another clan's info, for those who asked get_claninfo_by_clanid.</summary>
	public void on_claninfo(uint clanid, clan_base_info info)
	{
		List<Action<uint, clan_base_info>> cbs;
		if (!_infoCbs.TryGetValue(clanid, out cbs))
			return;
		// The key is removed before the callbacks run, so a callback asking for the same clan
		// again sends a new request instead of joining this list.
		_infoCbs.Remove(clanid);
		for (int i = 0; i < cbs.Count; i++)
			cbs[i](clanid, info);
	}

	/// <summary>The player left or lost the clan.</summary>
	public void on_leave_clan()
	{
		_baseInfo = null;
		_selfInfo = null;
		_dayRecord = null;
		_plys.Clear();
		_plysNum = 0;
		PlayerManager.characterInfo.clanid = 0;
		PlayerManager.characterInfo._adjustFactionName();
	}

	// ---- requests ----

	public void get_claninfo_by_clanid(uint clanid, Action<uint, clan_base_info> cb)
	{
		List<Action<uint, clan_base_info>> cbs;
		// Only the first caller for a clanid sends c2s_get_claninfo; two calls for clan 7 before
		// the reply send one request, and both callbacks run on it.
		if (!_infoCbs.TryGetValue(clanid, out cbs))
		{
			cbs = new List<Action<uint, clan_base_info>>();
			_infoCbs[clanid] = cbs;
			c2s_get_claninfo req = new c2s_get_claninfo();
			req.clanid = clanid;
			NetworkManager.ClientHandle.Send(req);
		}
		cbs.Add(cb);
	}

	public void get_all_clan_plys(uint start, uint num)
	{
		c2s_get_clan_plys req = new c2s_get_clan_plys();
		req.start = start;
		req.num = num;
		NetworkManager.ClientHandle.Send(req);
	}

	public void JoinClan(uint clanid)
	{
		c2s_join_clan req = new c2s_join_clan();
		req.clanid = clanid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void leave_clan()
	{
		c2s_leave_clan req = new c2s_leave_clan();
		NetworkManager.ClientHandle.Send(req);
	}

	public void dismis_clan()
	{
		c2s_dismis_clan req = new c2s_dismis_clan();
		NetworkManager.ClientHandle.Send(req);
	}

	public void ChangeClanDirectJoin(int directJoin)
	{
		c2s_clan_direct_join req = new c2s_clan_direct_join();
		req.direct_join = directJoin;
		NetworkManager.ClientHandle.Send(req);
	}

	public void change_clan_info(int tp, string text)
	{
		c2s_change_clan_info req = new c2s_change_clan_info();
		req.tp = tp;
		req.text = text;
		NetworkManager.ClientHandle.Send(req);
	}

	public void fire_clan_leader(uint cid, uint tpid)
	{
		c2s_fire_clan_leader req = new c2s_fire_clan_leader();
		req.cid = cid;
		req.tpid = tpid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void invite_add_clan(uint cid)
	{
		c2s_invite_add_clan req = new c2s_invite_add_clan();
		req.cid = cid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void agreeInvite_add_clan()
	{
		c2s_agree_invite_clan req = new c2s_agree_invite_clan();
		NetworkManager.ClientHandle.Send(req);
	}

	public void get_clan_reqs()
	{
		c2s_get_clan_reqs req = new c2s_get_clan_reqs();
		NetworkManager.ClientHandle.Send(req);
	}

	public void aprov_join_clan(uint cid, bool agree)
	{
		c2s_aprov_join_clan req = new c2s_aprov_join_clan();
		req.cid = cid;
		req.agree = agree;
		NetworkManager.ClientHandle.Send(req);
	}

	public void remove_clan_req(uint cid)
	{
		c2s_remove_clan_req req = new c2s_remove_clan_req();
		req.cid = cid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void kick_clan_ply(uint cid)
	{
		c2s_kick_clan_ply req = new c2s_kick_clan_ply();
		req.cid = cid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void change_clan_leader(uint cid)
	{
		c2s_change_clan_leader req = new c2s_change_clan_leader();
		req.cid = cid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void change_ply_clanc(uint cid, uint clanc)
	{
		c2s_change_ply_clanc req = new c2s_change_ply_clanc();
		req.cid = cid;
		req.clanc = clanc;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>Donates gold, yb or items (-1: none of that kind).</summary>
	public void clan_donate(long gold, long yb, List<itmsC> items = null)
	{
		// With items given, only the item donation is sent and gold and yb are ignored.
		if (items != null)
		{
			c2s_clan_donate_itm itm = new c2s_clan_donate_itm();
			itm.itms = items;
			NetworkManager.ClientHandle.Send(itm);
			return;
		}
		c2s_clan_donate req = new c2s_clan_donate();
		// Zero and negative amounts, the -1 for none included, go as 0: gold -1 and yb 500 send
		// gold 0 and yb 500.
		req.gold = gold > 0 ? (uint)gold : 0u;
		req.yb = yb > 0 ? (uint)yb : 0u;
		NetworkManager.ClientHandle.Send(req);
	}
}
