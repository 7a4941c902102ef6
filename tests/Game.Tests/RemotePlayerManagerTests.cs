using System.Collections.Generic;
using NetSocket.Request;
using Xunit;

[FreshGame]
public class RemotePlayerManagerTests
{
	// One query per cid while its answer is pending: every caller's callback gets the answer, the
	// screen that handled it takes the cid out of backActlist, and only then may it be asked again.
	[Fact]
	public void PendingCallbacksPerCid()
	{
		RemotePlayerManager m = RemotePlayerManager.Instance;
		m.Dispose();
		List<string> got = new List<string>();
		m.GetPlayerInfoByCid(5, (cid, info) => got.Add("a" + info.level));
		m.GetPlayerInfoByCid(5, (cid, info) => { got.Add("b" + cid); m.backActlist.Remove(cid); }, 1);
		m.GetPlayerInfoByCid(6, (cid, info) => got.Add("c"));
		Assert.Equal(2, m.backActlist.Count);
		Assert.Equal(2, m.backActlist[5].Count);

		m.RemotePlayerInfos[31] = new RemotePlayerInfo { iid = 31, cid = 5, level = 1 };
		m.OnQueryPlyInfoRes(new s2c_query_ply_info_res { cid = 5, level = 40 });
		Assert.Equal(new[] { "a40", "b5" }, got.ToArray());
		Assert.False(m.backActlist.ContainsKey(5));
		Assert.True(m.backActlist.ContainsKey(6));
		Assert.Equal(40u, m.RemotePlayerInfos[31].level);
		Assert.Equal(31u, m.get_iid_by_cid(5));

		m.OnQueryPlyInfoRes(new s2c_query_ply_info_res { cid = 9 });
		Assert.Equal(2, got.Count);
		m.Dispose();
	}
}
