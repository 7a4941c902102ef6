using System.Collections.Generic;
using Cross;
using NetSocket.Request;

/// <summary>
/// The new-server and festival activities: the activity list, the rankings (third_mode), the gem
/// rankings, the award activities and the shopping gifts as the server sent them, the claimable
/// counts behind the red dots, and the activity requests.
/// </summary>
public class NewActivityData
{
	public string TYPE_SHOPPING = "shopact";
	public string TYPE_RANKACT = "rankact";
	public string TYPE_YBACT = "ybract";

	/// <summary>Claimable awards per new-server day (0-based) and per festival tab.</summary>
	public Dictionary<int, int> cntKfCanGets = new Dictionary<int, int>();
	public Dictionary<int, int> cntHfCanGets = new Dictionary<int, int>();

	private Variant _kfActs;
	private Dictionary<int, third_mode> _ranks = new Dictionary<int, third_mode>();
	private Dictionary<int, ybract> _ybRanks = new Dictionary<int, ybract>();
	private Dictionary<uint, awdacts> _awdActs = new Dictionary<uint, awdacts>();
	private Dictionary<int, List<int>> _loginDays = new Dictionary<int, List<int>>();
	private Dictionary<uint, List<int>> _buyStates = new Dictionary<uint, List<int>>();

	/// <summary>The new-server activities open now (entries with type, id, tmchk, sort), null before the server sent them.</summary>
	public Variant getOpenKFActCliConf()
	{
		return _kfActs;
	}

	public third_mode GetRankInfo(int actid)
	{
		third_mode m;
		_ranks.TryGetValue(actid, out m);
		return m;
	}

	public ybract GetYbRankInfo(int actid)
	{
		ybract m;
		_ybRanks.TryGetValue(actid, out m);
		return m;
	}

	public awdacts GetAwdActInfo(uint actid)
	{
		awdacts a;
		_awdActs.TryGetValue(actid, out a);
		return a;
	}

	/// <summary>Which of the first days the player logged in on (1) or not (0), days entries.</summary>
	public List<int> GetContinueLoginData(int actid, int days)
	{
		List<int> res = new List<int>();
		List<int> got;
		_loginDays.TryGetValue(actid, out got);
		for (int i = 0; i < days; i++)
			res.Add(got != null && i < got.Count ? got[i] : 0);
		return res;
	}

	/// <summary>A shopping gift's button: 0 not yet buyable, 1 buyable, 2 bought.</summary>
	public int getBuyBtnState(uint idx, uint actid)
	{
		List<int> st;
		if (!_buyStates.TryGetValue(actid, out st) || idx >= st.Count)
			return 0;
		return st[(int)idx];
	}

	/// <summary>The item of a shopping gift (its shopact entry's idx-th item).</summary>
	public int getCurBuyTpid(int idx, uint actid)
	{
		Variant conf = LoadConfigManager.svrGeneralConfig.GetShoppingActConf(actid);
		if (conf == null || !conf.ContainsKey("itm") || idx >= conf["itm"].Count)
			return 0;
		return conf["itm"][idx]["tpid"]._int;
	}

	// ---- server state ----

	public void set_kf_acts(Variant acts)
	{
		_kfActs = acts;
	}

	public void set_rank(int actid, third_mode m)
	{
		_ranks[actid] = m;
	}

	public void set_yb_rank(int actid, ybract m)
	{
		_ybRanks[actid] = m;
	}

	public void set_awd_act(uint actid, awdacts a)
	{
		_awdActs[actid] = a;
	}

	public void set_login_days(int actid, List<int> days)
	{
		_loginDays[actid] = days;
	}

	public void set_buy_states(uint actid, List<int> states)
	{
		_buyStates[actid] = states;
	}

	// ---- shown on the activity screen (its rows are the screen's part) ----

	public void _refershFirMode(awdacts info, string type, int actid)
	{
	}

	public void _refreshSecMode(awdacts info, string type, int actid)
	{
	}

	// ---- requests ----

	public void flush_normal_act(uint actid)
	{
		c2s_flush_normal_act req = new c2s_flush_normal_act();
		req.actid = actid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void get_normal_act_awds()
	{
		get_normal_act_awds(0, 0, 0);
	}

	public void get_normal_act_awds(uint actid, uint d, uint awdid)
	{
		c2s_get_normal_act_awds req = new c2s_get_normal_act_awds();
		req.actid = actid;
		req.d = d;
		req.awdid = awdid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void _getRankAwd(first_mode mode)
	{
		c2s_get_rank_act_awd req = new c2s_get_rank_act_awd();
		req.actid = mode.actid;
		req.awdid = mode.awdid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void _getRankAwdyb(first_mode mode)
	{
		c2s_get_rank_act_awd req = new c2s_get_rank_act_awd();
		req.actid = mode.actid;
		req.awdid = mode.awdid;
		req.yb = true;
		NetworkManager.ClientHandle.Send(req);
	}

	public void get_rank_list(uint actid, uint start, uint cnt)
	{
		c2s_get_rank_list req = new c2s_get_rank_list();
		req.actid = actid;
		req.start = start;
		req.cnt = cnt;
		NetworkManager.ClientHandle.Send(req);
	}
}
