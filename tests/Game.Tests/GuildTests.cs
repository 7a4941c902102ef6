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

	// The guild page of its first member (the leader): a notice over 200 characters is refused and
	// the page stays open, a short one is saved and shown; leaving is refused inside a dungeon,
	// and outside it, once confirmed, the player is out of the guild.
	[Fact]
	public void GuildPageNoticeAndLeave()
	{
		using (Online on = new Online("tom", 20))
		{
			on.Peer("uma", 20, new List<Iclient_requst>());
			GameDataManager.clanData.JoinClan(2);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.clanid == 2));
			c2s_join_clan join = new c2s_join_clan();
			join.clanid = 2;
			on.PeerSend(0, join);
			ClanPanel cp = GUIManager.ClanPanel;
			cp.ShowPad(true);
			cp.ChangeTog(0);
			myClanpage page = cp._myClanpage;
			Assert.True(Online.Pump(() => page.Member.text == "[ff2728]2[-]/20"));
			Assert.Equal("Wanderers", page.ClanName.text);
			Assert.Equal("tom", page.Leader.text);

			UICamera.Tap(page.btn_Writebtn);
			page._write.text = new string('a', 201);
			UICamera.Tap(page.WritePage.transform.Find("btn_save").gameObject);
			Assert.True(page.WritePage.activeSelf);
			page._write.text = "Hunt at dusk";
			UICamera.Tap(page.WritePage.transform.Find("btn_save").gameObject);
			Assert.False(page.WritePage.activeSelf);
			Assert.True(Online.Pump(() => page.announcement.text == "Hunt at dusk"));

			GameDataManager.levelData.on_enter_level(101, 1, 1, 0);
			UICamera.Tap(page.btn_quit);
			Assert.False(UIToolTipManager.Instance.ToolDialogTip.gameObject.activeSelf);
			GameDataManager.levelData.on_leave_level();
			UICamera.Tap(page.btn_quit);
			UIToolTipManager.Instance.ToolDialogTip.OnClickSure();
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.clanid == 0));
		}
	}
}
