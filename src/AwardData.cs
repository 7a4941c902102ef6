using NetSocket.Request;

/// <summary>The PvP ranking rewards and the reward list of the welfare screen.</summary>
public class AwardData
{
	public void GetPvpRankAwd(uint ltpid)
	{
		c2s_get_pvp_rank req = new c2s_get_pvp_rank();
		req.ltpid = ltpid;
		req.awd = true;
		NetworkManager.ClientHandle.Send(req);
	}

	public void GetPvpRankInfo(uint ltpid)
	{
		c2s_get_pvp_rank req = new c2s_get_pvp_rank();
		req.ltpid = ltpid;
		NetworkManager.ClientHandle.Send(req);
	}

	public void SendGetAwardInfo()
	{
		c2s_get_award_info req = new c2s_get_award_info();
		NetworkManager.ClientHandle.Send(req);
	}
}
