using System.Collections.Generic;
using Cross;
using NetSocket.Request;

/// <summary>
/// The clan's repeatable task pool: the pool the server sent (rmisarryid and its rmisarry
/// entries), the player's state on each task, and the extra award of a task.
/// </summary>
public class RmissionData
{
	private Variant _clanRmisInfo;
	private Dictionary<int, Variant> _playerRmis = new Dictionary<int, Variant>();

	/// <summary>The pool config the clan tasks use (the first rmisarr entry).</summary>
	public Variant GetClanRmisData(Variant rmisarrConf)
	{
		if (rmisarrConf == null || rmisarrConf.Count == 0)
			return null;
		return rmisarrConf.isArr ? rmisarrConf[0] : rmisarrConf;
	}

	/// <summary>The pool the server sent, null before it arrived.</summary>
	public Variant GetClanRmisInfo()
	{
		return _clanRmisInfo;
	}

	public Variant GetPlayerRmisInfo(int rmisid)
	{
		Variant info;
		_playerRmis.TryGetValue(rmisid, out info);
		return info;
	}

	/// <summary>The extra experience a task of the pool gives (its appawd entry), 0 when none.</summary>
	public int GetRmisAppwdExp(int rmis, uint misid)
	{
		Variant awd = LoadConfigManager.svrMissionConfig.get_mis_appawd((uint)rmis);
		return awd != null && awd.ContainsKey("exp") ? awd["exp"]._int : 0;
	}

	// ---- server state ----

	public void set_clan_rmis_info(Variant info)
	{
		_clanRmisInfo = info;
	}

	public void set_player_rmis(int rmisid, Variant info)
	{
		_playerRmis[rmisid] = info;
	}

	// ---- requests ----

	public void get_clan_rmis_info(uint rmisarryid)
	{
		c2s_get_clan_rmis_info req = new c2s_get_clan_rmis_info();
		req.rmisarryid = rmisarryid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void AcceptRmis(uint rmis)
	{
		c2s_accept_rmis req = new c2s_accept_rmis();
		req.rmis = rmis;
		NetworkManager.ClientHandle.Send(req);
	}
}
