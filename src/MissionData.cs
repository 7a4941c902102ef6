using System.Collections.Generic;
using Cross;
using NetSocket.Request;

/// <summary>
/// The player's missions: the accepted ones (with their progress as the server sent it) and the
/// finished ones, their states, awards and the NPCs that give them, and the mission requests.
/// </summary>
public class MissionData
{
	private Dictionary<uint, Variant> _accepted = new Dictionary<uint, Variant>();
	private List<uint> _finished = new List<uint>();

	/// <summary>An accepted mission's progress ({cnt: goals met, done: all met}), null when it is not accepted.</summary>
	public Variant get_accept_mis_info(uint misid)
	{
		Variant info;
		_accepted.TryGetValue(misid, out info);
		return info;
	}

	/// <summary>The ids of the accepted missions.</summary>
	public List<uint> get_accepted()
	{
		return new List<uint>(_accepted.Keys);
	}

	public bool is_mis_has_complete(uint misid)
	{
		return _finished.Contains(misid);
	}

	/// <summary>An accepted mission whose goals are all met.</summary>
	public bool is_mis_complete(uint misid)
	{
		Variant info = get_accept_mis_info(misid);
		return info != null && info.ContainsKey("done") && info["done"]._bool;
	}

	/// <summary>0: not accepted, 1: under way, 2: goals met (to hand in), 3: finished.</summary>
	public int get_mis_state(uint misid)
	{
		if (is_mis_has_complete(misid))
			return 3;
		if (!_accepted.ContainsKey(misid))
			return 0;
		return is_mis_complete(misid) ? 2 : 1;
	}

	private static Variant _conf(uint misid)
	{
		return LoadConfigManager.svrMissionConfig.get_mission_conf(misid, PlayerManager.characterInfo.camp);
	}

	/// <summary>The mission may be handed in: its goals are met and the player passes its attribute check.</summary>
	public bool is_attchk_commit_mis(uint misid)
	{
		Variant conf = _conf(misid);
		if (conf == null || !is_mis_complete(misid))
			return false;
		return !conf.ContainsKey("attchk") || PlayerManager.chks.attchk(PlayerManager.characterInfo, conf["attchk"]);
	}

	/// <summary>The mission's award (its awd entry), an empty one when it has none.</summary>
	public Variant get_mis_award(uint misid, int carr, Variant extra = null)
	{
		Variant conf = _conf(misid);
		return conf != null && conf.ContainsKey("awd") ? conf["awd"] : new Variant();
	}

	/// <summary>The missions an NPC takes in now: the accepted ones of the NPC whose goals are met.</summary>
	public Variant get_first_mis_npc(int npcid)
	{
		Variant res = new Variant();
		res.setToArr();
		foreach (uint misid in _accepted.Keys)
		{
			Variant conf = _conf(misid);
			if (conf != null && conf["npc"]._int == npcid && is_mis_complete(misid))
				res.pushBack(misid);
		}
		return res;
	}

	/// <summary>Walks to the NPC of the mission (the path finding is the player controller's part).</summary>
	public void go_toNpc(uint misid)
	{
	}

	// ---- server state ----

	public void on_accept(uint misid, Variant info)
	{
		_accepted[misid] = info != null ? info : new Variant();
	}

	public void on_finish(uint misid)
	{
		_accepted.Remove(misid);
		if (!_finished.Contains(misid))
			_finished.Add(misid);
	}

	// ---- requests ----

	public void comit_mis(uint misid, bool double_awd, bool cost_bndyb)
	{
		c2s_comit_mis req = new c2s_comit_mis();
		req.misid = misid;
		NetworkManager.ClientHandle.Send(req);
	}
}
