using Cross;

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
	}

	public void GetChallengePlayerInfo()
	{
	}

	public void sendGetchallengePlayerMsg(uint tp, uint rank, uint id)
	{
	}

	public void sendClearCdTimeMsg()
	{
	}

	public void sendGetChallengeLogMsg()
	{
	}

	public void SendGetAwards()
	{
	}

	public void SendChargeTimes(uint cnt)
	{
	}
}
