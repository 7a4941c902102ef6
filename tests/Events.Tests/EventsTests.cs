using System.Collections.Generic;
using System.IO;
using Cross;
using NetSocket.Request;
using UnityEngine;
using Xunit;

// The activity jobs from the screens' buttons, the game's client signed in on the stand-in.
[FreshGame]
public class EventsTests
{
	/// <summary>
	/// What the start's config step gives the client (the harness builds no start): the client
	/// configs of the database and the server's of data/server; the texture loader and the map;
	/// the timers' driver (the character screen's first timer starts it; it runs APP.timer).
	/// </summary>
	static void Configs()
	{
		LoadConfigManager.LoadClientConfig();
		string server = Path.Combine(Application.streamingAssetsPath, "..", "server");
		LoadConfigManager.svrGeneralConfig.LoadGeneralConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "general.xml"))));
		LoadConfigManager.svrMonsterConfig.LoadMonsterConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "mons.xml"))));
		LoadConfigManager.svrNpcConfig.LoadNPCConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "npcs.xml"))));
		if (LuaPanelManager.Instance == null)
			new GameObject("LuaPanelManager").AddComponent<LuaPanelManager>();
		if (MapManager.Instance == null)
			new GameObject("MapManager").AddComponent<MapManager>();
		Mogo.Util.TimerHeap.AddTimer(0, 0, delegate { });
	}

	/// <summary>The player joins guild 1 and leads it.</summary>
	static void LeadFirstClan()
	{
		c2s_join_clan join = new c2s_join_clan();
		join.clanid = 1;
		NetworkManager.ClientHandle.Send(join);
		Assert.True(Online.Pump(() => GameDataManager.clanData.selfIsClanLeader()));
	}

	/// <summary>
	/// A copy of data/server for the stand-in, whose clock is the real one: the wars' windows
	/// (level.xml tmchk) last all day (open) or never open, whatever hour the test runs at.
	/// </summary>
	static string WarWindows(bool open)
	{
		string dir = Path.Combine(Application.persistentDataPath, open ? "wars-open" : "wars-shut");
		Directory.CreateDirectory(dir);
		foreach (string f in Directory.GetFiles(Path.Combine(Application.streamingAssetsPath, "..", "server"), "*.xml"))
			File.Copy(f, Path.Combine(dir, Path.GetFileName(f)), true);
		System.Xml.XmlDocument level = new System.Xml.XmlDocument();
		level.Load(Path.Combine(dir, "level.xml"));
		foreach (System.Xml.XmlElement chk in level.SelectNodes("//lvl/tmchk"))
		{
			chk["dtb"].SetAttribute("h", "0");
			chk["dtb"].SetAttribute("min", "0");
			chk["dte"].SetAttribute("h", open ? "24" : "0");
			chk["dte"].SetAttribute("min", "0");
		}
		level.Save(Path.Combine(dir, "level.xml"));
		return dir;
	}

	/// <summary>
	/// The maps' overview, whose NPC positions a hall's go reads (its map files' queue is not
	/// started); the spawned player in town, already at the NPC (no map to walk), and its route
	/// keeper (PlayController._Spawn adds it); the NPCs' manager.
	/// </summary>
	static void InTownForAGo()
	{
		new GameObject("DLManager").AddComponent<DLManager>();
		LoadConfigManager.svrMapConfig.LoadMapsConfig(ConfigBuilder.BuildMaps(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "..", "server", "maps.xml"))));
		MapManager.Instance.currentId = 1;
		PlayController player = new GameObject("Player").AddComponent<PlayController>();
		player.CacheTrans = player.transform;
		player.IsInitial = player.isModelSpawnedOver = true;
		player.components.aiMgr = player.gameObject.AddComponent<AImgr>();
		player.components.aiMgr.SetInst(player);
		new GameObject("npcs").AddComponent<NpcManager>();
	}

	static c2s_olarena_msg Arena(uint op, uint rank, uint id)
	{
		c2s_olarena_msg req = new c2s_olarena_msg();
		req.op = op;
		req.rank = rank;
		req.id = id;
		return req;
	}

	/// <summary>
	/// The arena tab open with the player second on the ladder, below the peer "bob" (whose
	/// first look at the ladder put him first).
	/// </summary>
	static ActivityHall ArenaBelowBob(Online on, List<Iclient_requst> bob, out uint bobCid)
	{
		Configs();
		bobCid = on.Peer("bob", 30, bob);
		on.PeerSend(0, Arena(1, 0, 0));
		Assert.True(Online.Pump(() => { lock (bob) return bob.Exists(m => m is s2c_olarena_ladder); }));
		ActivityHall hall = GUIManager.ActivityHallPanel;
		hall.ShowPad(true, 5);
		Assert.True(Online.Pump(() => hall.pvpRank.text == "2"));
		return hall;
	}

	// The arena tab: below another player on the ladder, the player sees their rank (shown from 1),
	// the day's challenges, that player's card among the monsters'; the other's fight shows in the
	// log; the daily award of the rank is claimed (the button greys).
	[Fact]
	public void ArenaLadderLogAndDailyAward()
	{
		using (Online on = new Online("ann", 30))
		{
			List<Iclient_requst> bob = new List<Iclient_requst>();
			uint bobCid;
			ActivityHall hall = ArenaBelowBob(on, bob, out bobCid);
			Assert.Equal("[00ff00]5/5", hall.pvpCount.text);
			Assert.True(Online.Pump(() => hall.modelPvp[2].lableName.text == "bob"));
			Assert.Equal("Bandit chief", hall.modelPvp[0].lableName.text);

			on.PeerSend(0, Arena(3, 1, on.cid));
			Assert.True(Online.Pump(() => { lock (bob) return bob.FindAll(m => m is s2c_olarena_ladder).Count == 2; }));
			UICamera.Tap(hall._Pvp.transform.Find("btn_log").gameObject);
			Assert.True(Online.Pump(() => hall.logPvpParent.transform.childCount == 1));

			UICamera.Tap(hall.rewardButton.gameObject);
			Assert.True(Online.Pump(() => hall.rewardButton.isGray));
		}
	}

	// An opponent card's attack enters the ladder level; the fight's result page shows the win and
	// its award, the player takes the beaten one's rank; leaving goes back to the world.
	[Fact]
	public void ArenaChallengeFightsInTheLadderLevel()
	{
		using (Online on = new Online("gus", 30))
		{
			List<Iclient_requst> bob = new List<Iclient_requst>();
			uint bobCid;
			ActivityHall hall = ArenaBelowBob(on, bob, out bobCid);
			Assert.True(Online.Pump(() => hall.modelPvp[2].lableName.text == "bob"));
			UICamera.Tap(hall.modelPvp[2].modeplayer.gameObject);
			UICamera.Tap(hall.modelPvp[2].btnAtk.gameObject);
			CopyEndPanel end = GUIManager.CopyEndPanel;
			Assert.True(Online.Pump(() => end.IsShow() && end.WinOrLose.spriteName == "胜利"));
			Assert.Equal(301u, GameDataManager.levelData.get_curr_lvl_info().ltpid);
			Assert.True(Online.Pump(() => hall.pvpRank.text == "1"));

			UICamera.Tap(end.TowerlevelBtn);
			Assert.True(Online.Pump(() => !GameDataManager.levelData.in_level));
		}
	}

	// A monster's card, shown ranked past the ladder's players: its fight is won and uses a
	// challenge (the top player's too), and the player keeps their rank.
	[Fact]
	public void ArenaMonsterFightUsesAChallenge()
	{
		using (Online on = new Online("kim", 30))
		{
			Configs();
			ActivityHall hall = GUIManager.ActivityHallPanel;
			hall.ShowPad(true, 5);
			Assert.True(Online.Pump(() => hall.pvpRank.text == "1" && hall.modelPvp[0].lableName.text == "Wolf"));
			Assert.Equal(4, hall.modelPvp[0].getRank());
			UICamera.Tap(hall.modelPvp[0].modeplayer.gameObject);
			UICamera.Tap(hall.modelPvp[0].btnAtk.gameObject);
			CopyEndPanel end = GUIManager.CopyEndPanel;
			Assert.True(Online.Pump(() => end.IsShow() && end.WinOrLose.spriteName == "胜利"));
			Assert.True(Online.Pump(() => hall.pvpCount.text == "[00ff00]4/5"));
			Assert.Equal("1", hall.pvpRank.text);
		}
	}

	// A monster's card is fought by combat power: the bandit chief's (5000) is lost, and the log
	// names it (its monName row).
	[Fact]
	public void ArenaLogNamesTheMonsterFought()
	{
		using (Online on = new Online("lee", 30))
		{
			Configs();
			ActivityHall hall = GUIManager.ActivityHallPanel;
			hall.ShowPad(true, 5);
			Assert.True(Online.Pump(() => hall.modelPvp[1].lableName.text == "Bandit chief"));
			UICamera.Tap(hall.modelPvp[1].modeplayer.gameObject);
			UICamera.Tap(hall.modelPvp[1].btnAtk.gameObject);
			CopyEndPanel end = GUIManager.CopyEndPanel;
			Assert.True(Online.Pump(() => end.IsShow() && end.WinOrLose.spriteName == "失败"));
			UICamera.Tap(hall._Pvp.transform.Find("btn_log").gameObject);
			Assert.True(Online.Pump(() => hall.logPvpParent.transform.childCount == 1));
			Assert.Equal("Bandit chief에게 도전했지만 패배했습니다", hall.logPvpParent.GetComponentInChildren<LogTemplate>().msg.text);
		}
	}

	// The arena's two reward slots: a tap shows the slot's bubble with its reward's name,
	// the other slot's bubble closing.
	[Fact]
	public void ArenaRewardSlotsShowTheirNames()
	{
		using (Online on = new Online("ria", 30))
		{
			Configs();
			ActivityHall hall = GUIManager.ActivityHallPanel;
			hall.ShowPad(true, 5);
			Assert.True(Online.Pump(() => hall.pvpRank.text == "1"));
			Assert.False(hall.wuxuninfolable.gameObject.activeInHierarchy);
			UICamera.Tap(hall.pvpAward1);
			Assert.True(hall.wuxuninfolable.gameObject.activeInHierarchy);
			Assert.Equal("Small HP potion", hall.wuxuninfolable.text);
			UICamera.Tap(hall.pvpWward2);
			Assert.False(hall.wuxuninfolable.gameObject.activeInHierarchy);
			Assert.True(hall.jingyaninfolable.gameObject.activeInHierarchy);
			Assert.Equal("Small MP potion", hall.jingyaninfolable.text);
		}
	}

	// The arena tab's rank button opens the rank screen on the arena's rank: a row each of the
	// ladder's players, best first, with their name and class; a row's button opens that player's
	// options, their close the rank screen again; the player's own row's does nothing.
	[Fact]
	public void ArenaRankScreenListsTheLadder()
	{
		using (Online on = new Online("oli", 30))
		{
			List<Iclient_requst> bob = new List<Iclient_requst>();
			uint bobCid;
			ActivityHall hall = ArenaBelowBob(on, bob, out bobCid);
			UICamera.Tap(hall._Pvp.transform.Find("btn_rank").gameObject);
			PadRank rank = GUIManager.PadRank;
			Assert.True(rank.IsShow());
			Transform list = rank.template.transform.parent;
			Assert.True(Online.Pump(() => list.childCount == 3 && list.GetChild(2).GetComponent<RankChildCtr>().name.text == "oli" && list.GetChild(1).GetComponent<RankChildCtr>().name.text == "bob"));
			Assert.Equal("[f2da00]Warrior[-]", list.GetChild(1).GetComponent<RankChildCtr>().job.text);
			UIToolCheckInfoTip tip = UIToolTipManager.Instance.ToolCheckInfoTip;
			UICamera.Tap(list.GetChild(2).GetComponent<RankChildCtr>().operate);
			Assert.False(tip.gameObject.activeSelf);
			UICamera.Tap(list.GetChild(1).GetComponent<RankChildCtr>().operate);
			Assert.True(tip.gameObject.activeSelf);
			Assert.Equal("bob", tip.labName.text);
			UICamera.Tap(tip.btnGrid.transform.Find("privateChat").gameObject);
			Assert.Equal("bob", GUIManager.chattingroomPanel.privateName);
			Assert.True(rank.IsShow());
		}
	}

	// The world battle tab worships its first player (the stand-in's: the ladder's first), whose
	// name shows; a second worship the same day is refused with a tip.
	[Fact]
	public void WorldBattleTabWorshipsItsFirstPlayerOnceADay()
	{
		using (Online on = new Online("lou", 30))
		{
			Configs();
			ActivityHall hall = GUIManager.ActivityHallPanel;
			hall.ShowPad(true, 5);
			Assert.True(Online.Pump(() => hall.pvpRank.text == "1"));
			hall.ShowPad(true, 4);
			Assert.True(Online.Pump(() => hall.NameLabel.text == "lou"));
			hall.ShowPad(true, 3);
			hall.ShowPad(true, 4);
			Assert.True(Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.labMsg.text == "오늘 이미 경배하였습니다"));
		}
	}

	// The territory tab's office reward: taken by a clan's leader (the "not taken" mark hides),
	// refused with a tip the second time the same day.
	[Fact]
	public void OfficeRewardIsTakenOnceADay()
	{
		using (Online on = new Online("max", 30))
		{
			Configs();
			LeadFirstClan();
			ActivityHall hall = GUIManager.ActivityHallPanel;
			hall.ShowPad(true, 2);
			Assert.True(hall.notGetClanAwd.activeSelf);
			GameObject award = hall._School.transform.Find("btn_award").gameObject;
			UICamera.Tap(award);
			Assert.True(Online.Pump(() => !hall.notGetClanAwd.activeSelf));
			UICamera.Tap(award);
			Assert.True(Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.labMsg.text == "오늘 관직 보상을 이미 받았습니다"));
		}
	}

	// The server's festivals show the main screen's festival icon; it opens the festival window
	// with the tabs of today's festivals (the first chosen), no red dot set; tomorrow's tab stays hidden.
	[Fact]
	public void FestivalIconOpensTheWindowWithTodaysTabs()
	{
		using (Online on = new Online("ned", 30))
		{
			Configs();
			GameObject icon = GUIManager.MainGUIPanel.FirstIcons[0];
			Assert.True(Online.Pump(() => icon.activeSelf));
			UICamera.Tap(icon);
			Pad_CbAcitve fes = GUIManager.CbPanel;
			Assert.True(fes.IsShow());
			Assert.True(fes.LeftButton[0].gameObject.activeSelf && fes.LeftButton[3].gameObject.activeSelf);
			Assert.False(fes.LeftButton[1].gameObject.activeSelf);
			Assert.True(fes.Contents[0].activeSelf);
			Assert.DoesNotContain(fes.LeftButtonRed, red => red.activeSelf);
		}
	}

	// Festival tab 4's boss button sets off for the boss's place (FestivalActiveAsset's type-13 row):
	// the loading screen keeps the fight there for when the map has loaded.
	[Fact]
	public void FestivalBossButtonSetsOffForTheBoss()
	{
		using (Online on = new Online("bea", 30))
		{
			Configs();
			Loading loading = new GameObject("Loading").AddComponent<Loading>();
			SystemManager.instance._loading = loading;
			GameObject icon = GUIManager.MainGUIPanel.FirstIcons[0];
			Assert.True(Online.Pump(() => icon.activeSelf));
			UICamera.Tap(icon);
			Pad_CbAcitve fes = GUIManager.CbPanel;
			UICamera.Tap(fes.LeftButton[3].gameObject);
			UICamera.Tap(fes.Content4_Button);
			Assert.NotNull(loading.LoadOverAct);
		}
	}

	// The level investment: bought with gems, its first return step (reached) marks the
	// new-server hub's red dot, and taking it gives the bound gems and clears the dot. (The
	// server's open time, which the new-server activities count their days from, came with it.)
	[Fact]
	public void LevelInvestmentReturnsBoundGems()
	{
		using (Online on = new Online("pia", 5))
		{
			Configs();
			LGUINewKfActivityData act = GameDataManager.lguiNewKfActivityData;
			RoleInfo me = PlayerManager.characterInfo;
			Assert.True(Online.Pump(() => GameDataManager.activityData.firstracttmt > 0));
			act.evtCallBack("investYb", 100);
			Assert.True(Online.Pump(() => act.ChargeBackRedTips[3] == 1));
			Assert.Equal(0, me.yb);
			long bndyb = me.bndyb;
			act.evtCallBack("getUplvlYb", 0);
			Assert.True(Online.Pump(() => act.ChargeBackRedTips[3] == 0));
			Assert.Equal(bndyb + 50, me.bndyb);
		}
	}

	// In a level, the faction battle's info button opens the side panel: the level's score board
	// (the player on it, their side) and the player's own rank.
	[Fact]
	public void FactionBattlePanelShowsTheScoreBoard()
	{
		using (Online on = new Online("hal", 30))
		{
			Configs();
			GameDataManager.playerFunData.SetSelfCamp(1, 0);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.camp == 1));
			GameDataManager.levelData.enter_scritp(101, 0, 1, false, 0, false, -1);
			Assert.True(Online.Pump(() => GameDataManager.levelData.in_level));
			FightGuide guide = GUIManager.CopyGuidePanel._fightGuide;
			GameObject button = GUIManager.MainGUIPanel.transform.Find("btn_campwar").gameObject;
			UICamera.Tap(button);
			Assert.True(guide.gameObject.activeInHierarchy);
			Assert.True(Online.Pump(() => guide.scoreRank[0].gameObject.activeSelf));
			Assert.Equal("hal", guide.scoreRank[0].nameLabel.text);
			Assert.Equal("zheng", guide.scoreRank[0].campLabel.text);
			Assert.Equal("1", guide.myRank.text);
		}
	}

	// The war tabs (guild territory, camp war, world battle) each show their war's time from the
	// level config; the camp war's standing comes from the server (no side ahead: the neutral owner).
	[Fact]
	public void WarTabsShowTheirWarTimes()
	{
		using (Online on = new Online("ivy", 30))
		{
			Configs();
			ActivityHall hall = GUIManager.ActivityHallPanel;
			hall.ShowPad(true, 2);
			Assert.True(Online.Pump(() => hall.SchoolTime.text != ""));
			hall.campowner1.SetActive(false);
			hall.ShowPad(true, 3);
			Assert.NotEqual("", hall.WarTime.text);
			Assert.True(Online.Pump(() => hall.campowner1.activeSelf));
			hall.ShowPad(true, 4);
			Assert.NotEqual("", hall.WLActsTime.text);
			Assert.Equal("공석", hall.NameLabel.text);
		}
	}

	// A war's hours (level.xml tmchk) are the game's time, KST: on a morning the camp war tab
	// announces the war at 20:30 as written, and at 20:45 it is on.
	[Fact]
	public void WarHoursAreReadInTheGamesTime()
	{
		using (Online on = new Online("kai", 30))
		{
			Configs();
			ActivityHall hall = GUIManager.ActivityHallPanel;
			long midnight = ((NetSocket.Connection.local_tm / 1000 + 9 * 3600) / 86400 * 86400 - 9 * 3600) * 1000;
			NetSocket.Connection.server_tm_diff_s = midnight + 10 * 3600000 - NetSocket.Connection.local_tm;
			hall.ShowPad(true, 3);
			Assert.EndsWith(" 20:30", hall.WarTime.text);
			NetSocket.Connection.server_tm_diff_s = midnight + (20 * 60 + 45) * 60000 - NetSocket.Connection.local_tm;
			hall.ShowPad(true, 4);
			hall.ShowPad(true, 3);
			Assert.Equal("진행 중", hall.WarTime.text);
			NetSocket.Connection.server_tm_diff_s = 0;
		}
	}

	// A fight starts the arena's cooldown: the hall counts it down locked (red) and an attack is
	// refused; clearing it costs a gem a minute left and unlocks the attacks.
	[Fact]
	public void ArenaCooldownIsClearedForGems()
	{
		using (Online on = new Online("jon", 30))
		{
			List<Iclient_requst> bob = new List<Iclient_requst>();
			uint bobCid;
			ActivityHall hall = ArenaBelowBob(on, bob, out bobCid);

			GameDataManager.activityData.sendGetchallengePlayerMsg(0, 0, bobCid);
			Assert.True(Online.Pump(() => hall.cd_lock && hall.pvpTime.text.StartsWith("대기시간:[ff0000]0")));
			UICamera.Tap(hall.modelPvp[2].modeplayer.gameObject);
			UICamera.Tap(hall.modelPvp[2].btnAtk.gameObject);
			Assert.True(UIToolTipManager.Instance.ToolPopTip.gameObject.activeSelf);
			Assert.False(GameDataManager.levelData.in_level);

			long yb = PlayerManager.characterInfo.yb;
			UICamera.Tap(hall._Pvp.transform.Find("btn_clear").gameObject);
			UIToolTipManager.Instance.ToolDialogTip.OnClickSure();
			Assert.True(Online.Pump(() => !hall.cd_lock && PlayerManager.characterInfo.yb < yb));
			Assert.True(yb - PlayerManager.characterInfo.yb >= 9);
		}
	}

	// The daily events tab lists today's events, a row each; joining one below its level gets the
	// level check's tip instead of the entry.
	[Fact]
	public void DailyEventsListTodaysEventsAndCheckTheLevel()
	{
		using (Online on = new Online("cat", 5))
		{
			Configs();
			ActivityHall hall = GUIManager.ActivityHallPanel;
			hall.ShowPad(true, 1);
			Assert.True(Online.Pump(() => hall.OnlineList.childCount > 0 && hall.currAct != null));
			Assert.Equal(hall._actDatas.Count, hall.OnlineList.childCount);
			ActivityPrefab ruins = null;
			List<string> names = new List<string>();
			foreach (ActivityPrefab row in hall.OnlineList.GetComponentsInChildren<ActivityPrefab>())
			{
				names.Add(row.actName.text);
				if (row.actName.text == "유적시험")
					ruins = row;
			}
			Assert.Contains("마룡의 금굴", names);

			UICamera.Tap(ruins.gameObject);
			UICamera.Tap(hall._Online.transform.Find("btn_join").gameObject);
			Assert.Equal("Needs level 10", UIToolTipManager.Instance.ToolPopTip.labMsg.text);
		}
	}

	// Joining an event with free entries left enters its level (the entry's cost check reads the
	// entries the server counted, s2c_lvl_cnt).
	[Fact]
	public void JoiningAnEventWithFreeEntriesEntersItsLevel()
	{
		using (Online on = new Online("fay", 5))
		{
			Configs();
			Assert.True(Online.Pump(() => GameDataManager.levelData.get_lvl_residue_cnt(101) == 2));
			ActivityHall hall = GUIManager.ActivityHallPanel;
			hall.ShowPad(true, 1);
			Assert.True(Online.Pump(() => hall.OnlineList.childCount > 0 && hall.currAct != null));
			foreach (ActivityPrefab row in hall.OnlineList.GetComponentsInChildren<ActivityPrefab>())
			{
				if (row.actName.text == "마룡의 금굴")
					UICamera.Tap(row.gameObject);
			}
			UICamera.Tap(hall._Online.transform.Find("btn_join").gameObject);
			Assert.True(Online.Pump(() => GameDataManager.levelData.in_level && GameDataManager.levelData.get_curr_lvl_info().ltpid == 101));
		}
	}

	// The territory tab's go takes the player to the guild war's herald (NPC 7201), whose dialog
	// opens on arrival and lists the guild war; its entry enters the level, whose time trigger opens
	// the guild war guide: the trigger's time left, the gate's health and the first step's tip.
	[Fact]
	public void GuildWarIsEnteredAtItsHeraldAndItsGuideShowsTheTrigger()
	{
		using (Online on = new Online("gil", 30, 1, WarWindows(true)))
		{
			Configs();
			LeadFirstClan();
			Assert.True(Online.Pump(() => GameDataManager.levelData.get_lvl_residue_cnt(502) == 2));
			InTownForAGo();
			GUIManager.ActivityHallPanel.ShowPad(true, 2);
			UICamera.Tap(GUIManager.ActivityHallPanel._School.transform.Find("btn_goto").gameObject);
			Assert.Equal("던전: 길드전 (오늘 남은 횟수 2회)", GUIManager.NpcPanel.desc.text);
			UICamera.Tap(GUIManager.NpcPanel.btn_getaward);
			ClanWarGuide guide = GUIManager.CopyGuidePanel._clanWarGuide;
			Assert.True(Online.Pump(() => guide.gameObject.activeInHierarchy && guide.bloodLabel.text == "100%"));
			Assert.True(Online.Pump(() => guide.timeLabel.text.StartsWith("00:01:")));
			Assert.Equal("1/4", guide.processLabel.text);
			Assert.Equal(SystemManager.database.GetLanguagePark("clanwarStepTips", "0_2"), guide.stepTipLable.text);
		}
	}

	// The camp war's and the world battle's go take the player to their NPCs (7202, 7203),
	// whose dialogs open on arrival and offer the war (at any hour); within the war's time
	// window (level.xml tmchk, the game's time of day, KST; all day on this stand-in) its entry enters it.
	[Fact]
	public void CampWarAndWorldBattleAreEnteredAtTheirNpcsInTheirWindows()
	{
		using (Online on = new Online("wes", 40, 1, WarWindows(true)))
		{
			Configs();
			Assert.True(Online.Pump(() => GameDataManager.levelData.get_lvl_residue_cnt(541) == 2));
			InTownForAGo();
			ActivityHall hall = GUIManager.ActivityHallPanel;
			foreach (uint ltpid in new uint[] { 501, 541 })
			{
				hall.ShowPad(true, ltpid == 501 ? 3 : 4);
				UICamera.Tap((ltpid == 501 ? hall._Influence : hall._Single).transform.Find("btn_goto").gameObject);
				Assert.True(GUIManager.NpcPanel.IsShow());
				Assert.Equal("던전: " + SystemManager.database.GetLanguagePark("levelName", ltpid.ToString()) + " (오늘 남은 횟수 2회)", GUIManager.NpcPanel.desc.text);
				UICamera.Tap(GUIManager.NpcPanel.btn_getaward);
				Assert.True(Online.Pump(() => GameDataManager.levelData.in_level && GameDataManager.levelData.get_curr_lvl_info().ltpid == ltpid));
				GameDataManager.levelData.OutLevel();
				Assert.True(Online.Pump(() => !GameDataManager.levelData.in_level));
				GUIManager.NpcPanel.ShowPad(false, 0);
			}
			Assert.False(GameDataManager.levelData.in_level);
		}
	}

	// The guild war takes guild members only: without a guild, the herald's entry is refused with the
	// reason's tip and the player stays out.
	[Fact]
	public void GuildWarRefusedWithoutAGuild()
	{
		using (Online on = new Online("ida", 30, 1, WarWindows(true)))
		{
			Configs();
			Assert.True(Online.Pump(() => GameDataManager.levelData.get_lvl_residue_cnt(502) == 2));
			PlayController player = new GameObject("Player").AddComponent<PlayController>();
			player.components.aiMgr = player.gameObject.AddComponent<AImgr>();
			new GameObject("npcs").AddComponent<NpcManager>().OpenDialog(7201);
			UICamera.Tap(GUIManager.NpcPanel.btn_getaward);
			Assert.True(Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.labMsg.text == "길드에 가입되어 있지 않습니다"));
			Online.Pump(() => false, 300);
			Assert.False(GameDataManager.levelData.in_level);
		}
	}

	// The daily list's war rows keep their levels' windows and NPCs, in the game's time
	// (KST), all day and every day as their levels open: before its window a row is 미개방,
	// within it 진행중 (the countdown icon counts down the war's time left), after it 종료. Each row's
	// join takes the player to the war's NPC, whose dialog offers it; outside the window its entry is
	// refused with the time's tip (the stand-in's windows never open here).
	[Fact]
	public void WarRowsOfTheDailyListGoToTheirNpcsAllDay()
	{
		using (Online on = new Online("sam", 40, 1, WarWindows(false)))
		{
			Configs();
			LeadFirstClan();
			Assert.True(Online.Pump(() => GameDataManager.levelData.get_lvl_residue_cnt(541) == 2));
			InTownForAGo();
			ActivityHall hall = GUIManager.ActivityHallPanel;
			UIToolTipManager tips = UIToolTipManager.Instance;
			// 2026-12-11 is a Friday: the icon's day changes to the Saturday after it; 12-15 is a Tuesday.
			string[] rows = { "11 12:00", "12 20:35 세력전 20:30-21:00 501 진행중", "13 21:05 최강자 21:00-21:30 541 진행중",
				"15 20:35 길드전 20:00-21:00 502 진행중", "15 12:00 세력전 20:30-21:00 501 미개방", "15 21:40 최강자 21:00-21:30 541 종료", "15 23:00 길드전 20:00-21:00 502 종료" };
			foreach (string row in rows)
			{
				string[] r = row.Split(' ');
				string[] hm = r[1].Split(':');
				long at = new System.DateTimeOffset(2026, 12, int.Parse(r[0]), int.Parse(hm[0]), int.Parse(hm[1]), 0, System.TimeSpan.FromHours(9)).ToUnixTimeMilliseconds();
				System.Func<bool, bool> clock = done => { NetSocket.Connection.server_tm_diff_s = at - NetSocket.Connection.local_tm; return done; };
				clock(true);
				tips.GetTodayActivityData();
				if (r.Length == 2)
					continue;
				if (r[5] == "진행중")
					Assert.True(Online.Pump(() => clock(tips.TipSprite.gameObject.activeInHierarchy && tips.TipLabel.text.StartsWith("00:2"))));
				hall.ShowPad(true, 1);
				System.Func<ActivityPrefab> find = () => System.Array.Find(hall.OnlineList.GetComponentsInChildren<ActivityPrefab>(), a => a.actName.text == r[2]);
				Assert.True(Online.Pump(() => clock(find() != null)));
				ActivityPrefab war = find();
				Assert.Equal(r[3], war.actTime.text);
				Assert.EndsWith(r[5], war.isAttend.text);
				UICamera.Tap(war.gameObject);
				UICamera.Tap(hall._Online.transform.Find("btn_join").gameObject);
				Assert.True(GUIManager.NpcPanel.IsShow());
				Assert.Equal("던전: " + SystemManager.database.GetLanguagePark("levelName", r[4]) + " (오늘 남은 횟수 2회)", GUIManager.NpcPanel.desc.text);
				if (r[5] != "진행중")
				{
					UICamera.Tap(GUIManager.NpcPanel.btn_getaward);
					Assert.True(Online.Pump(() => clock(tips.ToolPopTip.labMsg.text == "지금은 입장 시간이 아닙니다")));
					tips.ToolPopTip.labMsg.text = "";
				}
				GUIManager.NpcPanel.ShowPad(false, 0);
			}
			NetSocket.Connection.server_tm_diff_s = 0;
		}
	}

	// From level 39, outside levels, the countdown icon shows the time left of a running event (its
	// label shown with it); its click opens the hall on the events tab.
	[Fact]
	public void CountdownIconOpensTheActivityHall()
	{
		using (Online on = new Online("dan", 40))
		{
			Configs();
			UIToolTipManager tips = UIToolTipManager.Instance;
			// At noon (KST) only the daily events run; from 20:00 to 21:30 a war's icon opens its own tab.
			// Tomorrow's: the entry read the day's events before Configs, and only another day reads them again.
			System.TimeSpan kst = System.TimeSpan.FromHours(9);
			long noon = new System.DateTimeOffset(System.DateTimeOffset.UtcNow.ToOffset(kst).Date.AddDays(1).AddHours(12), kst).ToUnixTimeMilliseconds();
			System.Func<bool, bool> clock = done => { NetSocket.Connection.server_tm_diff_s = noon - NetSocket.Connection.local_tm; return done; };
			clock(true);
			tips.GetTodayActivityData();
			Assert.True(Online.Pump(() => clock(tips.TipSprite.gameObject.activeInHierarchy)));
			Assert.NotEqual("", tips.TipLabel.text);
			Assert.True(tips.TipLabel.gameObject.activeInHierarchy);

			UICamera.Tap(tips.TipSprite.gameObject);
			Assert.True(GUIManager.ActivityHallPanel.IsShow());
			Assert.Equal(1, GUIManager.ActivityHallPanel.currPanelId);
			NetSocket.Connection.server_tm_diff_s = 0;
		}
	}

	// A character of no camp is offered the picker (its statues wait for its open animation); confirming with no side chosen shows the alert, a
	// side chosen and confirmed becomes the character's camp, named on the main screen, and closes the picker.
	[Fact]
	public void CampPickerSetsTheCamp()
	{
		using (Online on = new Online("eve", 1))
		{
			Configs();
			Pad_ChoseCamp pick = GUIManager.ChoseCampPanel;
			UICamera.Tap(GUIManager.MainGUIPanel.transform.Find("btn_camp").gameObject);
			Assert.True(pick.IsShow());
			Assert.False(pick.statue1.activeInHierarchy || pick.statue2_ani.gameObject.activeInHierarchy);
			UICamera.Tap(pick.transform.Find("btn_sure").gameObject);
			Assert.True(pick.alert.activeSelf);

			UICamera.Tap(pick.transform.Find("good").gameObject);
			UICamera.Tap(pick.transform.Find("btn_sure").gameObject);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.camp == 1));
			Assert.Equal("1레벨 선의 진영", GUIManager.MainGUIPanel.Lable_Name.text);
			Assert.False(pick.IsShow());
		}
	}

	// The picker's open animation's events light the statues (Playlight) and fly their
	// animations (fly); its close hides the animations.
	[Fact]
	public void CampPickerOpenAnimationShowsTheStatues()
	{
		using (Online on = new Online("oriel", 1))
		{
			Pad_ChoseCamp pick = GUIManager.ChoseCampPanel;
			pick.ShowPad(true);
			Assert.True(Online.Pump(() => pick.statue2_ani.gameObject.activeInHierarchy));
			Assert.True(pick.statue1.activeInHierarchy && pick.statue2.activeInHierarchy && pick.statue1_ani.gameObject.activeInHierarchy);
			pick.ShowPad(false);
			Assert.False(pick.statue1_ani.gameObject.activeSelf || pick.statue2_ani.gameObject.activeSelf);
		}
	}

	// A rank row's options, closed, open the rank screen again with its rows filled; lookInfo from a
	// row shows that player's profile, each time.
	[Fact]
	public void ArenaRankRowLooksUpItsPlayerEachTime()
	{
		using (Online on = new Online("ivy", 30))
		{
			uint bobCid;
			ActivityHall hall = ArenaBelowBob(on, new List<Iclient_requst>(), out bobCid);
			UICamera.Tap(hall._Pvp.transform.Find("btn_rank").gameObject);
			Transform list = GUIManager.PadRank.template.transform.parent;
			RoleInfoScript role = GUIManager.RoleInfoPanel;
			for (int i = 0; i < 2; i++)
			{
				Assert.True(Online.Pump(() => list.childCount == 3 && list.GetChild(1).GetComponent<RankChildCtr>().name.text == "bob"));
				UICamera.Tap(list.GetChild(1).GetComponent<RankChildCtr>().operate);
				UICamera.Tap(UIToolTipManager.Instance.ToolCheckInfoTip.btnGrid.transform.Find("lookInfo").gameObject);
				Assert.True(Online.Pump(() => role.IsShow() && role.RoleName.text == "bob"));
				role.Close();
			}
		}
	}

	// Each hall tab shows its own parts only: the daily list on the events tab, the camp
	// war's ranks and time on its tab (not the daily rows nor the arena's count), the arena's count
	// and reward slots on the arena tab.
	[Fact]
	public void EachHallTabShowsItsOwnPartsOnly()
	{
		using (Online on = new Online("tab", 30))
		{
			Configs();
			ActivityHall hall = GUIManager.ActivityHallPanel;
			hall.ShowPad(true, 1);
			Assert.True(hall.OnlineList.gameObject.activeInHierarchy);
			Assert.False(hall.pvpCount.gameObject.activeInHierarchy || hall.SchoolTime.gameObject.activeInHierarchy);
			UICamera.Tap(hall.AllToggle[2].gameObject);
			Assert.True(hall.campWarParent.activeInHierarchy && hall.WarTime.gameObject.activeInHierarchy);
			Assert.False(hall.OnlineList.gameObject.activeInHierarchy || hall.pvpCount.gameObject.activeInHierarchy);
			UICamera.Tap(hall.AllToggle[4].gameObject);
			Assert.True(hall.pvpCount.gameObject.activeInHierarchy && hall.pvpAward1.activeInHierarchy);
			Assert.False(hall.campWarParent.activeInHierarchy || hall.NameLabel.gameObject.activeInHierarchy);
		}
	}

	// The festival window's tabs show their own panel's parts only: the first tab its
	// time (its claim buttons in their rows, none with no login day's row), not the boss tab's button;
	// the boss tab its button, not the first's; tab 5 (festival 5 open) its time, its claim buttons in their rows (none with no card).
	[Fact]
	public void EachFestivalTabShowsItsOwnPartsOnly()
	{
		using (Online on = new Online("fay", 30))
		{
			Configs();
			GameObject icon = GUIManager.MainGUIPanel.FirstIcons[0];
			Assert.True(Online.Pump(() => icon.activeSelf));
			GUIManager.CbPanel.FesOpenStatus[4] = 1;
			UICamera.Tap(icon);
			Pad_CbAcitve fes = GUIManager.CbPanel;
			Assert.True(fes.Content1_TimeLabel.gameObject.activeInHierarchy && !fes.Content1_GetBtn[0].gameObject.activeInHierarchy);
			Assert.False(fes.Content4_Button.activeInHierarchy || fes.Content8_btn.activeInHierarchy);
			UICamera.Tap(fes.LeftButton[3].gameObject);
			Assert.True(fes.Content4_Button.activeInHierarchy);
			Assert.False(fes.Content1_TimeLabel.gameObject.activeInHierarchy || fes.Content1_GetBtn[0].gameObject.activeInHierarchy);
			UICamera.Tap(fes.LeftButton[4].gameObject);
			Assert.True(fes.Content5_TimeLabel.gameObject.activeInHierarchy && !fes.Content5_GetBtn[0].gameObject.activeInHierarchy);
		}
	}
}
