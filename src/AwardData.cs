/// <summary>The PvP ranking rewards and the reward list of the welfare screen.</summary>
public class AwardData
{
	public void GetPvpRankAwd(uint ltpid)
	{
	}

	public void GetPvpRankInfo(uint ltpid)
	{
	}

	public void SendGetAwardInfo()
	{
	}
}
