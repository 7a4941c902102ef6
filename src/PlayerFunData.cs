using System.Collections.Generic;
using NetSocket.Request;

/// <summary>
/// The player's smaller features: the quiz (answers per round, time left, reward flag), the
/// per-day shop limits, the app activities, investments and the camp choice.
/// </summary>
public class PlayerFunData
{
	/// <summary>The quiz answers so far: round 1 and round 2.</summary>
	public Dictionary<int, List<msg_answer_list>> answerdata = new Dictionary<int, List<msg_answer_list>>();
	/// <summary>Round 2: 0 before it starts, the seconds left while it runs, -1 once it ended.</summary>
	public long qaleftTime;
	/// <summary>When round 2 ends (server milliseconds).</summary>
	public long EndTime;
	/// <summary>0 while the quiz reward is not taken.</summary>
	public uint award_flag;

	private Dictionary<string, int> _leftCanBuy = new Dictionary<string, int>();
	private List<msg_app_act> _appActs = new List<msg_app_act>();

	public PlayerFunData()
	{
		answerdata[1] = new List<msg_answer_list>();
		answerdata[2] = new List<msg_answer_list>();
	}

	/// <summary>The share of right answers (flag 1) of a round, 0 before any answer.</summary>
	public float ProbOfAnswer(int type)
	{
		List<msg_answer_list> list = answerdata[type];
		if (list.Count == 0)
			return 0f;
		int right = 0;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].flag == 1)
				right++;
		}
		return (float)right / list.Count;
	}

	/// <summary>How many more of the item the player may buy today in that market, -1 when there is no limit.</summary>
	public int GetItemLeftCanBuyCnt(uint tpid, int mktp)
	{
		int left;
		return _leftCanBuy.TryGetValue(tpid + "_" + mktp, out left) ? left : -1;
	}

	public List<msg_app_act> GetCbAppActData()
	{
		return _appActs;
	}

	// ---- server state ----

	public void set_answers(int type, List<msg_answer_list> list)
	{
		answerdata[type] = list != null ? list : new List<msg_answer_list>();
	}

	public void on_answer(int type, msg_answer_list ans)
	{
		answerdata[type].Add(ans);
	}

	public void set_left_can_buy(uint tpid, int mktp, int left)
	{
		_leftCanBuy[tpid + "_" + mktp] = left;
	}

	public void set_app_acts(List<msg_app_act> acts)
	{
		_appActs = acts != null ? acts : new List<msg_app_act>();
	}

	// ---- requests ----

	public void get_answer_game_init(int type)
	{
		answer_game(c2s_answer_game.TP_INIT, type);
	}

	public void start_answer_game(int type)
	{
		answer_game(c2s_answer_game.TP_START, type);
	}

	public void test_answer_game(uint qid, uint answer, int type)
	{
		c2s_answer req = new c2s_answer();
		req.qid = qid;
		req.answer = answer;
		req.type = (uint)type;
		NetworkManager.ClientHandle.Send(req);
	}

	public void get_answer_game_awd(int type)
	{
		answer_game(c2s_answer_game.TP_AWARD, type);
	}

	public void reset_answer_game_time()
	{
		answer_game(c2s_answer_game.TP_RESET_TIME, 2);
	}

	private void answer_game(uint tp, int type)
	{
		c2s_answer_game req = new c2s_answer_game();
		req.tp = tp;
		req.type = type;
		NetworkManager.ClientHandle.Send(req);
	}

	public void GetShopDayItemData()
	{
		c2s_get_shop_day_itm req = new c2s_get_shop_day_itm();
		NetworkManager.ClientHandle.Send(req);
	}

	public void UpdateWorldLvl()
	{
		c2s_get_world_lvl req = new c2s_get_world_lvl();
		NetworkManager.ClientHandle.Send(req);
	}

	public void SetSelfCamp(uint camp, uint randomFlag)
	{
		c2s_set_camp req = new c2s_set_camp();
		req.camp = camp;
		req.random = randomFlag;
		NetworkManager.ClientHandle.Send(req);
	}

	public void SendWeekInvestMsg()
	{
		invest(c2s_invest.TP_WEEK, 0);
	}

	public void GetWeekAward()
	{
		invest(c2s_invest.TP_WEEK_AWARD, 0);
	}

	public void SendUplvlInvestMsg(uint lvl)
	{
		invest(c2s_invest.TP_UPLVL, lvl);
	}

	public void GetUplvlInvestAward(uint lvl)
	{
		invest(c2s_invest.TP_UPLVL_AWARD, lvl);
	}

	private void invest(uint tp, uint lvl)
	{
		c2s_invest req = new c2s_invest();
		req.tp = tp;
		req.lvl = lvl;
		NetworkManager.ClientHandle.Send(req);
	}

	public void sendChessMsg(int tp)
	{
		c2s_chess req = new c2s_chess();
		req.tp = tp;
		NetworkManager.ClientHandle.Send(req);
	}
}
