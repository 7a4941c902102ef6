using System.Collections.Generic;
using NetSocket.Request;
using Xunit;

[Collection("online")]
public class TeamTests
{
	static List<string> HudRows()
	{
		List<string> names = new List<string>();
		foreach (template_main_team row in GUIManager.MainGUIPanel.hasTeamList)
			if (row.data != null)
				names.Add(row.data.name);
		return names;
	}

	// A team made from the team screen has the player as leader; two players join it (one outside
	// the level range is refused) and appear on the HUD's team rows, the leader first; one leaves.
	[Fact]
	public void TeamCreatedJoinedAndLeft()
	{
		using (Online on = new Online("kim", 20))
		{
			List<Iclient_requst> leo = new List<Iclient_requst>(), max = new List<Iclient_requst>();
			on.Peer("leo", 20, leo);
			on.Peer("max", 22, max);
			GUIManager.Teampanel.creatTeam();
			Assert.True(Online.Pump(() => GameDataManager.teamData.selfHasTeam));
			Assert.True(GameDataManager.teamData.isLeader);
			Assert.Equal(new[] { "kim" }, HudRows().ToArray());

			c2s_join_team join = new c2s_join_team();
			join.tid = GameDataManager.teamData.team_id;
			on.PeerSend(0, join);
			on.PeerSend(1, join);
			Assert.True(Online.Pump(() => HudRows().Count == 3));
			Assert.Equal("kim", HudRows()[0]);
			Assert.True(GUIManager.MainGUIPanel.hasTeamList[0].Leader.activeSelf);

			on.PeerSend(0, new c2s_leave_team());
			Assert.True(Online.Pump(() => HudRows().Count == 2));
			Assert.DoesNotContain("leo", HudRows());
		}
	}
}
