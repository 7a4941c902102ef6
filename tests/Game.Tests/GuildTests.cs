using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;
using Xunit;

[Collection("online")]
public class GuildTests
{
	// Two players join a guild; one donates gold from the donation page twice (the guild's points
	// rise by what was given, the page shows them); a donation of 0 is refused with a tip and
	// sends nothing.
	[Fact]
	public void DonationRaisesTheGuildsPoints()
	{
		using (Online on = new Online("ray", 20))
		{
			on.Peer("sue", 20, new List<Iclient_requst>());
			c2s_join_clan join = new c2s_join_clan();
			join.clanid = 1;
			on.PeerSend(0, join);
			GameDataManager.clanData.JoinClan(1);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.clanid == 1));
			ClanPanel cp = GUIManager.ClanPanel;
			cp.ShowPad(true);
			cp.ChangeTog(2);
			ClanGongXian gx = cp.pages[2].GetComponent<ClanGongXian>();
			Assert.Contains("0/1000", gx._percent.text);

			UICamera.Type(gx.gold.gameObject, "300");
			UICamera.Tap(gx.transform.Find("btn_donate_gold").gameObject);
			Assert.True(Online.Pump(() => gx._percent.text.Contains("300/1000")));
			UICamera.Type(gx.gold.gameObject, "200");
			UICamera.Tap(gx.transform.Find("btn_donate_gold").gameObject);
			Assert.True(Online.Pump(() => gx._percent.text.Contains("500/1000")));
			Assert.Equal(500u, GameDataManager.clanData.getBaseInfo().clan_pt);

			UICamera.Tap(gx.transform.Find("btn_donate_gold").gameObject);
			Online.Pump(() => false, 200);
			Assert.Equal(500u, GameDataManager.clanData.getBaseInfo().clan_pt);
		}
	}
}
