using Cross;
using NetSocket.Request;

/// <summary>
/// The server's open and merge times that the activities count their days from, and the arena
/// (ladder) requests.
/// </summary>
public class ActivityData
{
	/// <summary>When the server first opened (seconds).</summary>
	public long firstracttmt;
	/// <summary>When the server was merged with another (seconds, 0: never).</summary>
	public long combracttm;

	/// <summary>
	/// An activity's start and end (act_start/act_over, milliseconds as text) from its tmchk (a
	/// dict, or an array whose first entry counts): optm..cltm are 0-based day offsets from the
	/// server's opening day, cb_optm..cb_cltm from the merge day; the last day is included.
	/// </summary>
	public Variant set_time_str(Variant conf)
	{
		Variant res = new Variant();
		if (conf == null || !conf.ContainsKey("tmchk"))
			return res;
		Variant chk = conf["tmchk"];
		if (chk.isArr)
		{
			if (chk.Count == 0)
				return res;
			chk = chk[0];
		}
		bool cb = chk.ContainsKey("cb_optm");
		long baseTm = cb ? combracttm : firstracttmt;
		long dayStart = baseTm - baseTm % 86400;
		long start = dayStart + chk[cb ? "cb_optm" : "optm"]._long * 86400;
		long over = dayStart + (chk[cb ? "cb_cltm" : "cltm"]._long + 1) * 86400;
		res["act_start"] = (start * 1000).ToString();
		res["act_over"] = (over * 1000).ToString();
		return res;
	}

	public void GetSelfChallengeInfoMsg()
	{
		olarena(1, 0, 0, 0);
	}

	public void GetChallengePlayerInfo()
	{
		olarena(2, 0, 0, 0);
	}

	public void sendGetchallengePlayerMsg(uint tp, uint rank, uint id)
	{
		olarena(3, rank, id, tp);
	}

	public void sendClearCdTimeMsg()
	{
		olarena(4, 0, 0, 0);
	}

	public void sendGetChallengeLogMsg()
	{
		olarena(5, 0, 0, 0);
	}

	public void SendGetAwards()
	{
		olarena(6, 0, 0, 0);
	}

	public void SendChargeTimes(uint cnt)
	{
		olarena(7, 0, 0, cnt);
	}

	/// <summary>An arena request by op (c2s_olarena_msg).</summary>
	private void olarena(uint op, uint rank, uint id, uint cnt)
	{
		c2s_olarena_msg req = new c2s_olarena_msg();
		req.op = op;
		req.rank = rank;
		req.id = id;
		req.cnt = cnt;
		NetworkManager.ClientHandle.Send(req);
	}
}
