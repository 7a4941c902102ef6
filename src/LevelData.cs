using System.Collections.Generic;
using Cross;
using NetSocket.Request;

/// <summary>
/// The levels (instanced maps): the one the player is in, the player's level records and entry
/// counts, the scores of a PvP level, the clan territories and their offices, and the level
/// requests.
/// </summary>
public class LevelData
{
	/// <summary>The level the player is in.</summary>
	public class CurLevel
	{
		public uint ltpid;
		public uint llid;
		public uint diff;
		/// <summary>When it closes (server seconds); 0 while it waits for its start.</summary>
		public long end_tm;
		public List<msg_level_sidept> sidept = new List<msg_level_sidept>();
	}

	/// <summary>The reset counts of the level missions (the tower) and its floor to play next.</summary>
	public class LvlMisData
	{
		public uint reset_cnt;
		public uint can_buy_reset_cnt;
		public uint floor;
	}

	public CurLevel _cur_level;

	private Dictionary<uint, msg_lvls> _lvls = new Dictionary<uint, msg_lvls>();
	private Dictionary<uint, int> _residueCnt = new Dictionary<uint, int>();
	private Dictionary<uint, int> _canBuyCnt = new Dictionary<uint, int>();
	private Dictionary<uint, uint> _score = new Dictionary<uint, uint>();
	private Dictionary<uint, Variant> _collectCnt = new Dictionary<uint, Variant>();
	private LvlMisData _lvlMis;
	private List<msg_pvipinfo_board> _board = new List<msg_pvipinfo_board>();
	private Dictionary<uint, s2c_clanter_res> _clanter = new Dictionary<uint, s2c_clanter_res>();
	private Dictionary<uint, uint> _clteOwner = new Dictionary<uint, uint>();
	private Dictionary<uint, msg_clanter_office_awd> _officeAwd = new Dictionary<uint, msg_clanter_office_awd>();
	private Variant _citywar;
	private List<tmtrigs> _tmtrigs = new List<tmtrigs>();
	private List<uint> _killMonTrigs = new List<uint>();

	public bool in_level
	{
		get { return _cur_level != null; }
	}

	public int current_lvl
	{
		get { return _cur_level != null ? (int)_cur_level.ltpid : 0; }
	}

	public uint current_diff
	{
		get { return _cur_level != null ? _cur_level.diff : 0; }
	}

	/// <summary>The level waits for its start (no end time yet): the player may not move.</summary>
	public bool IsWaitingStart()
	{
		return _cur_level != null && _cur_level.end_tm == 0;
	}

	public Variant get_curr_lvl_conf()
	{
		return _cur_level != null ? LoadConfigManager.svrLevelConfig.get_level_data(_cur_level.ltpid) : null;
	}

	public CurLevel get_curr_lvl_info()
	{
		return _cur_level;
	}

	/// <summary>A cross-server (battle server) level: its config says so.</summary>
	public bool IsInBattleSrvLvl()
	{
		Variant conf = get_curr_lvl_conf();
		return conf != null && conf.ContainsKey("battle_srv") && conf["battle_srv"]._bool;
	}

	public msg_lvls get_lvl_llid(uint tpid)
	{
		msg_lvls lvl;
		_lvls.TryGetValue(tpid, out lvl);
		return lvl;
	}

	public int get_lvl_residue_cnt(uint tpid)
	{
		int cnt;
		return _residueCnt.TryGetValue(tpid, out cnt) ? cnt : 0;
	}

	public int GetCanBuyCnt(uint tpid)
	{
		int cnt;
		return _canBuyCnt.TryGetValue(tpid, out cnt) ? cnt : 0;
	}

	/// <summary>The player's best score (stars) in a level, 0 before it was cleared.</summary>
	public uint get_lvl_score(uint tpid)
	{
		uint score;
		return _score.TryGetValue(tpid, out score) ? score : 0;
	}

	public Variant GetLvlCollectCnt(uint ltpid)
	{
		Variant v;
		return _collectCnt.TryGetValue(ltpid, out v) ? v : new Variant();
	}

	public LvlMisData get_lvlmis_data()
	{
		return _lvlMis;
	}

	// ---- PvP board ----

	/// <summary>The player's place on the score board (1-based), -1 when not on it.</summary>
	public int Get_self_campPt_rankIdx()
	{
		uint cid = PlayerManager.characterInfo.cid;
		for (int i = 0; i < _board.Count; i++)
		{
			if (_board[i].cid == cid)
				return i + 1;
		}
		return -1;
	}

	public int GetSelfPt()
	{
		uint cid = PlayerManager.characterInfo.cid;
		for (int i = 0; i < _board.Count; i++)
		{
			if (_board[i].cid == cid)
				return (int)_board[i].pt;
		}
		return 0;
	}

	/// <summary>The score board, highest score first.</summary>
	public void set_pvpinfo_board(List<msg_pvipinfo_board> infos)
	{
		_board = new List<msg_pvipinfo_board>(infos);
		_board.Sort(delegate(msg_pvipinfo_board a, msg_pvipinfo_board b) { return b.pt.CompareTo(a.pt); });
	}

	// ---- clan territories ----

	public s2c_clanter_res GetClanTerrInfo(uint terid)
	{
		s2c_clanter_res res;
		_clanter.TryGetValue(terid, out res);
		return res;
	}

	/// <summary>The clan holding a territory, 0 for none.</summary>
	public uint IsClanHasClte(uint terid)
	{
		uint clanid;
		return _clteOwner.TryGetValue(terid, out clanid) ? clanid : 0;
	}

	public bool IsCltNotOwn(uint terid)
	{
		return IsClanHasClte(terid) == 0;
	}

	public void set_clte_owner(uint terid, uint clanid, s2c_clanter_res info)
	{
		_clteOwner[terid] = clanid;
		if (info != null)
			_clanter[terid] = info;
	}

	/// <summary>A territory's news; with clear the office rewards known so far are dropped (they come again).</summary>
	public void update_clanter_office_info(s2c_clanter_res data, bool clear)
	{
		if (clear)
			_officeAwd.Clear();
	}

	/// <summary>The player's office reward of a territory side (camp * 2).</summary>
	public void set_office_awd(uint side, msg_clanter_office_awd awd)
	{
		_officeAwd[side] = awd;
	}

	/// <summary>The office reward of the player (cid) on that side, null when none is known.</summary>
	public msg_clanter_office_awd get_clanter_office_info(uint side, int cid)
	{
		msg_clanter_office_awd awd;
		if ((uint)cid != PlayerManager.characterInfo.cid || !_officeAwd.TryGetValue(side, out awd))
			return null;
		return awd;
	}

	public Variant GetCitywarInfo()
	{
		return _citywar != null ? _citywar : new Variant();
	}

	public void set_citywar_info(Variant info)
	{
		_citywar = info;
	}

	/// <summary>The level is the city war of that territory.</summary>
	public bool is_city_war(uint cltwarid, uint ltpid)
	{
		return _clteOwner.ContainsKey(cltwarid);
	}

	// ---- triggers of the level's map ----

	/// <summary>The level's time triggers: kept, and handed to the level guide (its stages).</summary>
	public void SetTmtrigArr(List<tmtrigs> trigs)
	{
		_tmtrigs = trigs;
		GUIManager.CopyGuidePanel._battleGuide.OnAddTrigger(trigs);
	}

	public void SetKillMonTrigs(List<uint> mids)
	{
		_killMonTrigs = mids;
	}

	public void OnKillTrigMon(uint mid)
	{
		_killMonTrigs.Remove(mid);
	}

	// ---- server state ----

	public void set_lvls(List<msg_lvls> lvls, List<uint> tpids)
	{
		for (int i = 0; i < lvls.Count && i < tpids.Count; i++)
			_lvls[tpids[i]] = lvls[i];
	}

	public void set_lvl_cnt(uint tpid, int residue, int canBuy, uint score)
	{
		_residueCnt[tpid] = residue;
		_canBuyCnt[tpid] = canBuy;
		_score[tpid] = score;
	}

	public void set_lvlmis_data(LvlMisData data)
	{
		_lvlMis = data;
	}

	public void set_collect_cnt(uint ltpid, Variant cnt)
	{
		_collectCnt[ltpid] = cnt;
	}

	/// <summary>The player entered a level (end_tm 0 while it waits for its start).</summary>
	public void on_enter_level(uint ltpid, uint llid, uint diff, long end_tm)
	{
		_cur_level = new CurLevel();
		_cur_level.ltpid = ltpid;
		_cur_level.llid = llid;
		_cur_level.diff = diff;
		_cur_level.end_tm = end_tm;
	}

	public void on_side_pt(List<msg_level_sidept> sidept)
	{
		if (_cur_level != null)
			_cur_level.sidept = sidept;
	}

	public void on_leave_level()
	{
		_cur_level = null;
		_board.Clear();
		_tmtrigs.Clear();
		_killMonTrigs.Clear();
	}

	// ---- requests ----

	/// <summary>Creates and enters a level (costtp: what pays for an entry beyond the free ones).</summary>
	public void enter_scritp(uint ltpid, uint npcid, uint diff, bool showTip, int costtp, bool buy_enter_lvl, int rank)
	{
		c2s_create_lvl req = new c2s_create_lvl();
		req.ltpid = ltpid;
		req.npcid = npcid;
		req.diff_lvl = diff;
		req.cost_tp = costtp;
		req.rank = rank;
		NetworkManager.ClientHandle.Send(req);
	}

	public void OutLevel()
	{
		c2s_leave_lvl req = new c2s_leave_lvl();
		NetworkManager.ClientHandle.Send(req);
	}

	public void get_lvl_pvpinfo_pt()
	{
		c2s_get_lvl_pvpinfo req = new c2s_get_lvl_pvpinfo();
		NetworkManager.ClientHandle.Send(req);
	}

	public void get_clter_office_awd(uint side)
	{
		c2s_get_clter_office_awd req = new c2s_get_clter_office_awd();
		req.side = side;
		NetworkManager.ClientHandle.Send(req);
	}

	public void GetWorship()
	{
		c2s_worship req = new c2s_worship();
		NetworkManager.ClientHandle.Send(req);
	}
}
