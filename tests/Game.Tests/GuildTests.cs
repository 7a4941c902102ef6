using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using NetSocket;
using NetSocket.Request;
using UnityEngine;
using Xunit;

// The guild screen as the start builds it (example/Views/GuildViews.cs), fed the server's replies
// through the handlers MsgManager registers; the player is cid 1. They run apart from the other
// tests: MsgManager's handlers and the managers' instances are the whole program's.
[CollectionDefinition("guild", DisableParallelization = true)]
public class GuildCollection { }

[FreshGame]
[Collection("guild")]
public class GuildTests : System.IDisposable
{
	// The objects a test made, gone with it (the start's test looks its scene's objects up).
	static readonly List<GameObject> made = new List<GameObject>();

	public void Dispose()
	{
		foreach (GameObject go in made)
			Object.DestroyImmediate(go);
		made.Clear();
		GameDataManager.clanData.on_leave_clan();
		PlayerManager.characterInfo.cid = 0;
		LoadConfigManager.svrGeneralConfig = new SvrGeneralConfig();
		LoadConfigManager.svrMissionConfig = new SvrMissionConfig();
		LoadConfigManager.svrItemConfig = new SvrItemsConfig();
		typeof(SystemManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(UIToolTipManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		PlayerManager.Instance = null;
	}

	static ClanPanel Panel()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		MsgManager.instance = new MsgManager();
		// The managers and configs the screen reads, the test's own (whatever ran before).
		GameObject sys = new GameObject("sys");
		sys.SetActive(false);
		made.Add(sys);
		SystemManager sm = sys.AddComponent<SystemManager>();
		sm.m_database = sys.AddComponent<DataBase>();
		typeof(SystemManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, sm);
		GameObject tips = new GameObject("tips");
		tips.SetActive(false);
		made.Add(tips);
		typeof(UIToolTipManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, tips.AddComponent<UIToolTipManager>());
		GameManager.audioManager = sys.AddComponent<AudioManager>();
		PlayerManager.Instance = sys.AddComponent<PlayerManager>();
		string dir = Path.GetDirectoryName(typeof(GuildTests).Assembly.Location);
		while (!File.Exists(Path.Combine(dir, "Game.sln")))
			dir = Path.GetDirectoryName(dir);
		LoadConfigManager.svrGeneralConfig.LoadGeneralConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(dir, "data/server/general.xml"))));
		LoadConfigManager.svrItemConfig.LoadItemConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(dir, "data/server/items.xml"))));
		LoadConfigManager.svrMissionConfig.LoadMissionConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(dir, "data/server/mis.xml"))));
		PlayerManager.characterInfo.cid = 1;
		GameDataManager.clanData.on_leave_clan();
		GameObject gui = new GameObject("GUIManager");
		made.Add(gui);
		GameObject go = new GameObject("ClanPanel");
		go.transform.parent = gui.transform;
		go.SetActive(false);
		GUIManager.ClanPanel = go.AddComponent<ClanPanel>();
		return GUIManager.ClanPanel;
	}

	// The rows shown (the hidden templates left out), on any page.
	static List<T> Shown<T>(Component root) where T : Component
	{
		List<T> rows = new List<T>();
		foreach (T row in root.GetComponentsInChildren<T>(true))
			if (row.gameObject.activeSelf)
				rows.Add(row);
		return rows;
	}

	static void Reply(Protocol_base msg)
	{
		MessageHandler.handlers[msg.msg_type_](msg);
	}

	static clan_plysC Ply(uint cid, string name, uint clanc, uint lastlogoff)
	{
		return new clan_plysC { cid = cid, name = name, lvl = 10, clanc = clanc, clana = 5, lastlogoff = lastlogoff };
	}

	static s2c_clan_info Clan(uint clanPt, params clan_plysC[] plys)
	{
		s2c_clan_info msg = new s2c_clan_info();
		msg.clanid = 1;
		msg.info = new clan_base_info { clname = "Founders", name = "Hero", lvl = 1, board = "", clan_pt = clanPt };
		msg.plys = new List<clan_plysC>(plys);
		msg.self = new self_clan_infoC();
		return msg;
	}

	// The guild list: a row a guild, joinable ones green; after joining, the my-guild page (name,
	// leader, members against the level's cap, offices) and a member row each; a member's actions
	// (the leader's page, its offices' page) name him, and their names close with them; a member put
	// out leaves the rows.
	[Fact]
	public void GuildListThenMyGuildAndMemberRows()
	{
		ClanPanel p = Panel();
		p.gameObject.SetActive(true);
		s2c_clan_list list = new s2c_clan_list();
		list.clans = new List<clan_listC> { new clan_listC { id = 1, clname = "Founders", name = "Hero", lvl = 1, camp = 1, plycnt = 20 },
			new clan_listC { id = 2, clname = "Wanderers", lvl = 1, camp = 2, plycnt = 3 } };
		Reply(list);
		Assert.True(p.listPage.activeSelf);
		clanlist[] rows = p.listPage.GetComponentsInChildren<clanlist>();
		Assert.Equal(2, rows.Length);
		Assert.Equal("[ff0000]20/20", rows[0].memberNumber.text);
		Assert.Equal("[00ff00]3/20", rows[1].memberNumber.text);
		Assert.Equal(2u, rows[1].clanid);

		Reply(Clan(0, Ply(1, "Hero", ClanData.LEADER, 0), Ply(2, "Bob", ClanData.PRESBYTER, 1800000000)));
		Assert.False(p.listPage.activeSelf);
		Assert.Equal("Founders", p._myClanpage.ClanName.text);
		Assert.Equal("Hero", p._myClanpage.Leader.text);
		Assert.Equal("[ff2728]2[-]/20", p._myClanpage.Member.text);
		Assert.Equal("Bob", p._myClanpage.honourlist.transform.GetChild(1).Find("name").GetComponent<UILabel>().text);
		List<clanMemberinfo> members = Shown<clanMemberinfo>(p);
		Assert.Equal(2, members.Count);
		Assert.Equal("[585858]Bob", members[1].menmbername.text);
		clanmemberfun fun = members[1].funpage;
		p.ChangeTog(1);
		UICamera.Tap(members[1].FUNbtn);
		Assert.Equal("Bob", fun.leaderPageNameLabel.text);
		UICamera.Tap(fun.LeaderPage.transform.Find("btn_job").gameObject);
		Assert.True(fun.appointNameLabel.gameObject.activeInHierarchy);
		UICamera.Tap(fun.background);
		Assert.False(fun.leaderPageNameLabel.gameObject.activeInHierarchy || fun.appointNameLabel.gameObject.activeInHierarchy);

		Reply(Clan(0, Ply(1, "Hero", ClanData.LEADER, 0)));
		Assert.Equal("[ff2728]1[-]/20", p._myClanpage.Member.text);
		Assert.Single(Shown<clanMemberinfo>(p));
	}

	// The notice editor: over 200 characters (counted as mbcs) it stays open, unsent; within the
	// limit it is sent and closes.
	[Fact]
	public void NoticeOverTheLimitIsKept()
	{
		ClanPanel p = Panel();
		Reply(Clan(0, Ply(1, "Hero", ClanData.LEADER, 0)));
		myClanpage my = p._myClanpage;
		my.WritePage.SetActive(true);
		my._write.text = new string('x', 199) + "가";
		my.SaveNotice();
		Assert.True(my.WritePage.activeSelf);
		my._write.text = new string('x', 198) + "가";
		my.SaveNotice();
		Assert.False(my.WritePage.activeSelf);
	}

	// Join requests: a row each; the leader gets the live buttons, a plain member the grey ones.
	[Fact]
	public void JoinRequestRowsAnswerableByTheLeader()
	{
		ClanPanel p = Panel();
		s2c_clan_reqs reqs = new s2c_clan_reqs();
		reqs.reqs = new List<clan_reqsC> { new clan_reqsC { cid = 3, name = "Cy", lvl = 7 }, new clan_reqsC { cid = 4, name = "Di", lvl = 9 } };
		Reply(Clan(0, Ply(1, "Hero", ClanData.LEADER, 0)));
		Reply(reqs);
		List<applyListprefab> rows = Shown<applyListprefab>(p);
		Assert.Equal(2, rows.Count);
		Assert.Equal("Di", rows[1].name.text);
		Assert.True(rows[0].agree.activeSelf);

		Reply(Clan(0, Ply(2, "Bob", ClanData.LEADER, 0), Ply(1, "Hero", 0, 0)));
		Reply(reqs);
		rows = Shown<applyListprefab>(p);
		Assert.False(rows[0].agree.activeSelf);
		Assert.True(rows[0].greyagree.activeSelf);
	}

	// The donation page: the guild's points against the level's cost; the upgrade button only for
	// the leader (leaderid comes from the member list); the salary to take until the server says
	// today's was taken.
	[Fact]
	public void DonationPageShowsPointsAndUpgradeForTheLeader()
	{
		ClanPanel p = Panel();
		p.gameObject.SetActive(true);
		PlayerLoop.Step(1);
		Reply(Clan(550, Ply(1, "Hero", ClanData.LEADER, 0), Ply(2, "Bob", 0, 0)));
		p.SetpageIndex(2);
		p.ChangeTog(2);
		PlayerLoop.Step(1);
		ClanGongXian g = p._clanGongXian;
		Assert.Equal("필요 기여도 [ff3838]550/1000", g._percent.text);
		Assert.Equal(1u, g.leaderid);
		Assert.True(g.btn_upgrade.activeSelf);
		Assert.True(g.canget.activeSelf);

		s2c_clan_info after = Clan(1200, Ply(2, "Bob", ClanData.LEADER, 0), Ply(1, "Hero", 0, 0));
		after.self.get_salary = 1;
		Reply(after);
		PlayerLoop.Step(1);
		Assert.Equal("필요 기여도 [5bff2f]1200/1000", g._percent.text);
		Assert.False(g.btn_upgrade.activeSelf);
		Assert.True(g.notget.activeSelf);
		Assert.False(g.canget.activeSelf);
	}

	// Leaving or dissolving is refused inside a dungeon (no confirm dialog); outside, leaving asks
	// for a confirmation first.
	[Fact]
	public void NoLeavingFromADungeon()
	{
		ClanPanel p = Panel();
		Reply(Clan(0, Ply(2, "Bob", ClanData.LEADER, 0), Ply(1, "Hero", 0, 0)));
		UIToolDialogTip dialog = UIToolTipManager.Instance.ToolDialogTip;
		dialog.gameObject.SetActive(false);
		GameDataManager.levelData.on_enter_level(101, 1, 1, 0);
		try
		{
			p._myClanpage.quitClan();
			p._myClanpage._onDismissClan();
			Assert.False(dialog.gameObject.activeSelf);
		}
		finally
		{
			GameDataManager.levelData.on_leave_level();
		}
		p._myClanpage.quitClan();
		Assert.True(dialog.gameObject.activeSelf);
		UIToolTipManager.Instance.ShowPad(false);
	}

	// The task board: opening its tab asks for the clan's tasks; the answer gives a row a task,
	// with its goal, and the count of tasks handed in; the second task picked (a mission with no
	// award) shows no reward slot.
	[Fact]
	public void TaskBoardRowsFromTheClanTasks()
	{
		ClanPanel p = Panel();
		Reply(Clan(0, Ply(1, "Hero", ClanData.LEADER, 0)));
		p.SetpageIndex(3);
		p.ChangeTog(3);
		s2c_rmis_res res = new s2c_rmis_res();
		res.rmisarryid = 1;
		res.misids = new List<uint> { 1, 2 };
		Reply(res);
		List<template_clan_task> rows = Shown<template_clan_task>(p);
		Assert.Equal(2, rows.Count);
		Assert.Equal("First steps", rows[0].taskName.text);
		Assert.StartsWith("First steps [c1472b]", rows[0].desc.text);
		Assert.EndsWith("/3[-]", rows[0].desc.text);
		Assert.Equal("0 / 8", p._clanTask.taskNum.text);
		// The row's tap (its Start joins it) on the shown board.
		p.gameObject.SetActive(true);
		typeof(template_clan_task).GetMethod("OnClickTask", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rows[1], new object[] { rows[1].gameObject });
		Assert.All(p._clanTask.awardItems, slot => Assert.False(slot.gameObject.activeSelf));
		// The refresh's confirmation text stands in its closed box.
		Assert.False(p._clanTask.tip.gameObject.activeInHierarchy);
	}

	// A guild shop row: the price green when the player's clan points reach it, the stock; a row
	// above the guild's level shows the lock and cannot be clicked.
	[Fact]
	public void ShopRowPriceStockAndGuildLevelLock()
	{
		Panel();
		s2c_clan_info clan = Clan(0, Ply(1, "Hero", ClanData.LEADER, 0));
		clan.self.clana = 60;
		clan.self.clang = 60;
		Reply(clan);
		GameObject go = new GameObject("row");
		go.SetActive(false);
		made.Add(go);
		template_clan_shop row = go.AddComponent<template_clan_shop>();
		row.InitData(APP.createGroup("tpid", 10001, "clang", 50, "clanlvl", 1, "daycanbuy", 3));
		Assert.Equal("[00ff00]50", row.cost.text);
		Assert.Equal("남은수량：3", row.state.text);
		Assert.True(row.btn_up.enabled);

		row.InitData(APP.createGroup("tpid", 10001, "clang", 80, "clanlvl", 2, "daycanbuy", 3));
		Assert.Equal("[ff0000]80", row.cost.text);
		Assert.Equal("[ff3838]2레벨 길드기능 사용가능[-]", row.state.text);
		Assert.False(row.btn_up.enabled);
	}

	// The guild screen's shop tab: a row an item of the guild shop config; a row's buy is paid in
	// the member's guild points (given by donating) and the row shows what is left today; with too
	// few points left it is the game's own tip and nothing is bought.
	[Fact]
	public void ShopRowBuysWithTheMembersGuildPoints()
	{
		using (Online o = new Online("keeper", 10))
		{
			LoadConfigManager.svrItemConfig.LoadItemConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(o.srv.DataDir, "items.xml"))));
			LoadConfigManager.svrMarketConfig.LoadMarketConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(o.srv.DataDir, "market.xml"))));
			ClanData clan = GameDataManager.clanData;
			clan.JoinClan(1);
			Online.Pump(() => clan.GetSelfInfo() != null);
			clan.clan_donate(60, -1);
			Online.Pump(() => clan.GetSelfInfo().clang == 60);
			ClanPanel panel = GUIManager.ClanPanel;
			panel.ShowPad(true);
			Online.Pump(() => false, 100);
			UICamera.Tap(panel.toggleParent.Find("ClanShop").gameObject);
			Assert.True(Online.Pump(() => Shown<template_clan_shop>(panel.shopPage.transform).Count == 2));
			template_clan_shop row = Shown<template_clan_shop>(panel.shopPage.transform)[0];
			Assert.Equal("남은수량：3", row.state.text);
			// The purchase's answer (s2c_buy_item_res) runs the bag's buy callback.
			int bought = 0;
			PlayerManager.bagPacks._buy_callback = () => bought++;
			UICamera.Tap(row.btn_up.gameObject);
			Online.Pump(() => bought == 1);
			Assert.Equal(1, bought);
			Assert.Equal(10u, clan.GetSelfInfo().clang);
			row = Shown<template_clan_shop>(panel.shopPage.transform)[0];
			Assert.True(Online.Pump(() => row.state.text == "남은수량：2"));

			// The price is red now: the points given (clana 60) are no longer what can be spent.
			Assert.Equal("[ff0000]50", row.cost.text);
			PlayerManager.bagPacks._buy_callback = () => bought++;
			UICamera.Tap(row.btn_up.gameObject);
			Assert.Equal("길드 공헌도가 부족합니다", UIToolTipManager.Instance.ToolPopTip.labMsg.text);
			Online.Pump(() => false, 300);
			Assert.Equal(1, bought);
			PlayerManager.bagPacks._buy_callback = null;
			panel.ShowPad(false);
		}
	}
}

// The guild jobs that need the server stand-in's answers, the game's client signed in.
[FreshGame]
[Collection("online")]
public class GuildOnlineTests
{
	// The salary's label reads the guild level's day salary (clan_salary's awd), and a guild raised to
	// level 2 pays the member who takes it what its label reads.
	[Fact]
	public void SalaryPaidAfterTheGuildsUpgrade()
	{
		using (Online on = new Online("sal", 20))
		{
			c2s_join_clan join = new c2s_join_clan();
			join.clanid = 1;
			NetworkManager.ClientHandle.Send(join);
			Assert.True(Online.Pump(() => GameDataManager.clanData.selfIsClanLeader()));
			ClanGongXian gx = GUIManager.ClanPanel._clanGongXian;
			gx.UpdateText();
			Assert.Equal("1000", gx.canGetText.text);
			c2s_clan_donate don = new c2s_clan_donate();
			don.gold = 1000;
			NetworkManager.ClientHandle.Send(don);
			c2s_spend_clan_money up = new c2s_spend_clan_money();
			up.tartp = (uint)SpendClandMoneyType.TYPE_UPGRADE;
			NetworkManager.ClientHandle.Send(up);
			Assert.True(Online.Pump(() => GameDataManager.clanData.getBaseInfo().lvl == 2 && PlayerManager.characterInfo.gold == 0));
			gx.UpdateText();
			Assert.Equal("2000", gx.canGetText.text);
			long bound = PlayerManager.characterInfo.bndyb;
			gx.OnClickGet();
			Assert.True(Online.Pump(() => GameDataManager.clanData.IsGetClanDaySalary));
			Assert.Equal(bound + 2000, PlayerManager.characterInfo.bndyb);
		}
	}
}
