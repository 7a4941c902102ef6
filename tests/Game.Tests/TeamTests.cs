using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;
using Xunit;

[FreshGame]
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

	/// <summary>
	/// A team of the player's for level ltpid, which the first peer has joined; the join request
	/// (for the other peers).
	/// </summary>
	internal static c2s_join_team TeamWithMember(Online on, uint ltpid)
	{
		GameDataManager.teamData.create_teamToLtpid(ltpid, 1, 1);
		Assert.True(Online.Pump(() => GameDataManager.teamData.selfHasTeam));
		c2s_join_team join = new c2s_join_team();
		join.tid = GameDataManager.teamData.team_id;
		on.PeerSend(0, join);
		Assert.True(Online.Pump(() => GameDataManager.teamData.teamdata.Count == 2));
		return join;
	}

	// A dungeon team has the player as leader; two players join it (one below the dungeon's level
	// range is refused) and appear on the HUD's team rows, the leader first; one leaves, then the
	// player: the rows show no names.
	[Fact]
	public void TeamCreatedJoinedAndLeft()
	{
		using (Online on = new Online("kim", 20))
		{
			List<Iclient_requst> leo = new List<Iclient_requst>(), max = new List<Iclient_requst>(), ned = new List<Iclient_requst>();
			on.Peer("leo", 20, leo);
			on.Peer("max", 22, max);
			on.Peer("ned", 5, ned);
			// The team for the gem cave (level 102, levels 10-100), as the team screen sends it once
			// that dungeon is chosen.
			GameDataManager.teamData.create_teamToLtpid(102, 1, 1);
			Assert.True(Online.Pump(() => GameDataManager.teamData.selfHasTeam));
			Assert.True(GameDataManager.teamData.isLeader);
			Assert.Equal(new[] { "kim" }, HudRows().ToArray());

			c2s_join_team join = new c2s_join_team();
			join.tid = GameDataManager.teamData.team_id;
			on.PeerSend(0, join);
			Assert.True(Online.Pump(() => HudRows().Count == 2));
			on.PeerSend(1, join);
			on.PeerSend(2, join);
			Assert.True(Online.Pump(() => HudRows().Count == 3));
			Assert.True(Online.Pump(() => { lock (ned) return ned.Exists(m => m is s2c_err_msg); }));
			Online.Pump(() => false, 100);
			Assert.Equal(3, HudRows().Count);
			Assert.Equal("kim", HudRows()[0]);
			Assert.True(GUIManager.MainGUIPanel.hasTeamList[0].Leader.activeSelf);

			on.PeerSend(0, new c2s_leave_team());
			Assert.True(Online.Pump(() => HudRows().Count == 2));
			Assert.DoesNotContain("leo", HudRows());

			GameDataManager.teamData.leave_team();
			Assert.True(Online.Pump(() => HudRows().Count == 0));
			Assert.False(GUIManager.MainGUIPanel.hasTeamList[0].PlayerName.gameObject.activeInHierarchy);
		}
	}

	/// <summary>The HUD on its team tab (its rows started): the task tab is on at first.</summary>
	static Mogo.Game.Pad_MainGUI HudOnTeamTab()
	{
		Mogo.Game.Pad_MainGUI hud = GUIManager.MainGUIPanel;
		hud.gameObject.SetActive(true);
		Online.Pump(() => false, 100);
		UICamera.Tap(hud.teamtog.gameObject);
		Online.Pump(() => false, 100);
		return hud;
	}

	static bool[] Shown(GameObject[] buttons)
	{
		return System.Array.ConvertAll(buttons, b => b.activeSelf);
	}

	// A row of the HUD's team list shows the bar, hidden until then: on a member's row the leader's
	// buttons (follow, the position line, teleport, hand over the lead), on the player's own 清理 and
	// leave; the hand over, confirmed, makes the member the leader, first on the rows, and hides the bar.
	[Fact]
	public void HudTeamRowsBarHandsTheLeadOver()
	{
		using (Online on = new Online("hal", 20))
		{
			uint ina = on.Peer("ina", 20, new List<Iclient_requst>());
			TeamWithMember(on, 101);
			Mogo.Game.Pad_MainGUI hud = HudOnTeamTab();
			Assert.False(hud.arrBtnGo.activeSelf);
			UICamera.Tap(hud.hasTeamList[1].bg);
			Assert.True(hud.arrBtnGo.activeSelf);
			Assert.Equal(new[] { true, true, true, true, false, false, false }, Shown(hud.ArrButton));
			UICamera.Tap(hud.hasTeamList[0].bg);
			Assert.Equal(new[] { false, false, false, false, true, true, false }, Shown(hud.ArrButton));

			UICamera.Tap(hud.hasTeamList[1].bg);
			UICamera.Tap(hud.ArrButton[3]);
			UICamera.Tap(UIToolTipManager.Instance.ToolDialogTip.queding);
			Assert.True(Online.Pump(() => GameDataManager.teamData.team_leader == ina && HudRows()[0] == "ina"));
			Assert.False(hud.arrBtnGo.activeSelf);
		}
	}

	// The HUD's tabs: at first the task tab, with neither noTeam nor hasTeam; the team tab shows
	// noTeam out of a team and hasTeam once one is made (the team-bonus sprite follows); the task tab
	// hides them and the rows' bar.
	[Fact]
	public void HudTabsShowTheTeamPartOfTheBranch()
	{
		using (Online on = new Online("tab", 20))
		{
			Mogo.Game.Pad_MainGUI hud = GUIManager.MainGUIPanel;
			Assert.False(hud.noTeam.activeSelf || hud.hasTeam.activeSelf);
			Assert.Equal("组队有经验加成", hud.autoffSprite.spriteName);
			HudOnTeamTab();
			Assert.True(hud.noTeam.activeSelf);
			Assert.False(hud.hasTeam.activeSelf);
			GameDataManager.teamData.create_teamToLtpid(101, 1, 1);
			Assert.True(Online.Pump(() => hud.hasTeam.activeSelf));
			Assert.False(hud.noTeam.activeSelf);
			Assert.Equal("组队经验加成中", hud.autoffSprite.spriteName);

			Online.Pump(() => false, 100);
			UICamera.Tap(hud.hasTeamList[0].bg);
			Assert.True(hud.arrBtnGo.activeSelf);
			UICamera.Tap(hud.tasktog.gameObject);
			Assert.False(hud.arrBtnGo.activeSelf || hud.hasTeam.activeSelf || hud.noTeam.activeSelf);
			Assert.True(hud._taskList.activeSelf);
		}
	}

	// The team screen's enter asks the level's condition and, all fitting, starts the ready check: the
	// confirmation opens with every member waiting but the leader; a member's "ready" marks that
	// member's row; the leader's no cancels it (back on the team screen).
	[Fact]
	public void ReadyCheckMarksTheMembersReady()
	{
		using (Online on = new Online("oto", 20))
		{
			List<Iclient_requst> pam = new List<Iclient_requst>(), quin = new List<Iclient_requst>();
			uint p = on.Peer("pam", 20, pam);
			on.Peer("quin", 30, quin);
			on.PeerSend(1, TeamWithMember(on, 102));
			Pad_TeamConfirm tc = GUIManager.TeamConfirm;
			Assert.True(Online.Pump(() => tc.playerItems[2].data != null));

			GUIManager.Teampanel.ShowPad(true, 1);
			UICamera.Tap(GUIManager.Teampanel.enterCopyBtn);
			Assert.True(Online.Pump(() => tc.IsShow()));
			Assert.True(tc.NoBtn.activeSelf);
			Assert.False(tc.playerItems[1].isRead);

			c2s_team_ready ready = new c2s_team_ready();
			ready.tp = 2;
			on.PeerSend(0, ready);
			Assert.True(Online.Pump(() => System.Array.Find(tc.playerItems, r => r.data != null && r.data.cid == p).isRead));
			Assert.False(System.Array.Find(tc.playerItems, r => r.data != null && r.data.name == "quin").isRead);
			UICamera.Tap(tc.NoBtn);
			Assert.True(Online.Pump(() => !tc.IsShow() && GUIManager.Teampanel.IsShow()));
		}
	}

	// On a member who never opened the team screen, the leader's no to the ready check opens it on
	// the team's member rows.
	[Fact]
	public void LeadersNoOpensTheTeamScreenOnAMembersRows()
	{
		using (Online on = new Online("una", 20))
		{
			List<Iclient_requst> lea = new List<Iclient_requst>();
			on.Peer("lea", 20, lea);
			on.PeerSend(0, new c2s_create_team { ltpid = 101, diff = 1 });
			Assert.True(Online.Pump(() => { lock (lea) return lea.Exists(m => m is s2c_team_mates); }));
			lock (lea)
				GameDataManager.teamData.join_team_req(((s2c_team_mates)lea.Find(m => m is s2c_team_mates)).tid, 101, 1, 1);
			Assert.True(Online.Pump(() => GameDataManager.teamData.teamdata.Count == 2));
			on.PeerSend(0, new c2s_team_ready { tp = 1, ltpid = 101, diff = 1 });
			Assert.True(Online.Pump(() => GUIManager.TeamConfirm.IsShow()));

			on.PeerSend(0, new c2s_team_ready { tp = 3 });
			TeamScript ts = GUIManager.Teampanel;
			Assert.True(Online.Pump(() => ts.IsShow()));
			Assert.Equal("lea", ts._teamMemberArr[0].PlayerName.text);
			Assert.Equal("una", ts._teamMemberArr[1].PlayerName.text);
		}
	}

	// A member's yes is taken once: the leader's client relays it, and the server tells nobody again;
	// everyone ready, the leader enters the level with no refusal shown.
	[Fact]
	public void ReadyCheckTakesEachYesOnceAndTheLeaderEnters()
	{
		using (Online on = new Online("ora", 20))
		{
			// The wolf den's stages come to the map (the start's MapManager).
			new GameObject("MapManager").AddComponent<MapManager>();
			List<Iclient_requst> pat = new List<Iclient_requst>();
			on.Peer("pat", 20, pat);
			TeamWithMember(on, 101);
			GUIManager.Teampanel.ShowPad(true, 1);
			UICamera.Tap(GUIManager.Teampanel.enterCopyBtn);
			Assert.True(Online.Pump(() => GUIManager.TeamConfirm.IsShow()));

			c2s_team_ready ready = new c2s_team_ready();
			ready.tp = 2;
			on.PeerSend(0, ready);
			Assert.True(Online.Pump(() => GameDataManager.levelData.in_level));
			Online.Pump(() => false, 300);
			lock (pat)
				Assert.Single(pat, m => m is s2c_create_team_res r && r.tp == 2);
			Assert.NotEqual(SystemManager.database.GetLanguagePark("ServerErrorCode", ServerStandIn.GameSide.ERR_TEAM.ToString()), UIToolTipManager.Instance.ToolPopTip.labMsg.text);
		}
	}

	/// <summary>
	/// A team of three led by the first peer: the player and the other peer (level 1) say yes to the
	/// ready check, and the leader enters the wolf den; the level's id.
	/// </summary>
	static uint EnterWithTheLeader(Online on, List<Iclient_requst> lea, List<Iclient_requst> mo)
	{
		new GameObject("MapManager").AddComponent<MapManager>();
		on.Peer("lea", 20, lea);
		on.Peer("mo", 1, mo);
		c2s_create_team create = new c2s_create_team();
		create.ltpid = 101;
		create.diff = 1;
		on.PeerSend(0, create);
		s2c_team_mates team = null;
		Assert.True(Online.Pump(() => { lock (lea) return (team = (s2c_team_mates)lea.Find(m => m is s2c_team_mates)) != null; }));
		GameDataManager.teamData.join_team_req(team.tid, 101, 0, 1);
		c2s_join_team join = new c2s_join_team();
		join.tid = team.tid;
		on.PeerSend(1, join);
		Assert.True(Online.Pump(() => GameDataManager.teamData.teamdata.Count == 3));
		c2s_team_ready check = new c2s_team_ready();
		check.tp = 1;
		check.ltpid = 101;
		check.diff = 1;
		on.PeerSend(0, check);
		Assert.True(Online.Pump(() => GUIManager.TeamConfirm.IsShow()));
		UICamera.Tap(GUIManager.TeamConfirm.YesBtn);
		c2s_team_ready yes = new c2s_team_ready();
		yes.tp = 2;
		on.PeerSend(1, yes);
		Assert.True(Online.Pump(() => { lock (lea) return lea.Exists(m => m is s2c_create_team_res r && r.tp == 3 && r.res); }));
		c2s_create_lvl enter = new c2s_create_lvl();
		enter.ltpid = 101;
		enter.diff_lvl = 1;
		on.PeerSend(0, enter);
		Assert.True(Online.Pump(() => GameDataManager.levelData.in_level));
		return GameDataManager.levelData.get_curr_lvl_info().llid;
	}

	// A team of three led by another player: the player and the other member say yes to the ready
	// check, and the leader's entry takes both into the leader's level.
	[Fact]
	public void ReadyMembersEnterTheLeadersLevel()
	{
		using (Online on = new Online("ivy", 20))
		{
			List<Iclient_requst> lea = new List<Iclient_requst>(), mo = new List<Iclient_requst>();
			uint llid = EnterWithTheLeader(on, lea, mo);
			Assert.True(Online.Pump(() => { lock (mo) return mo.Exists(m => m is s2c_enter_lvl_res r && r.llid == llid); }));
		}
	}

	// In the level the leader kills both wolves: the player, a member, sees them fall and gets the
	// result, the team page with the other two members' rows and the level's exp, as the
	// other member gets it; the leader's guide asks for the player count first, and the player's
	// guide counts the three too.
	[Fact]
	public void MembersSeeTheLeadersKillsAndGetTheResult()
	{
		using (Online on = new Online("una", 20))
		{
			List<Iclient_requst> lea = new List<Iclient_requst>(), mo = new List<Iclient_requst>();
			new GameObject("PlayerManager").AddComponent<PlayerManager>();
			// The monster config, as the login loads it (get_mons).
			LoadConfigManager.svrMonsterConfig.LoadMonsterConfig(ConfigBuilder.BuildCxml(System.IO.File.ReadAllBytes(System.IO.Path.Combine(on.srv.DataDir, "mons.xml"))));
			EnterWithTheLeader(on, lea, mo);
			c2s_ply_msg ask = new c2s_ply_msg();
			ask.tp = (int)cy_ccmd_tp.cy_ccmd_ply_msg;
			ask.subtp = (uint)cy_cg_tp.cg_tp_extra_info_query;
			on.PeerSend(0, ask);
			Assert.True(Online.Pump(() => { lock (lea) return lea.Exists(m => m is s2c_lvl_info_res r && r.plynum == 3); }));
			Assert.True(Online.Pump(() => GUIManager.CopyGuidePanel._battleGuide.personNum.text == "3"));
			List<monstersC> wolves;
			lock (lea)
				wolves = ((s2c_monster_enter_zone)lea.FindLast(m => m is s2c_monster_enter_zone)).monsters;
			Dictionary<uint, MonsterController> inView = MonsterManager.Instance.MonsterControllers;
			Assert.True(Online.Pump(() => inView.ContainsKey(wolves[0].iid) && inView.ContainsKey(wolves[1].iid)));
			foreach (monstersC wolf in wolves)
			{
				for (int i = 0; i < 2; i++)
				{
					c2s_cast_target_skill cast = new c2s_cast_target_skill();
					cast.sid = 101;
					cast.to_iid = wolf.iid;
					on.PeerSend(0, cast);
				}
			}
			Assert.True(Online.Pump(() => !inView.ContainsKey(wolves[0].iid) && !inView.ContainsKey(wolves[1].iid)));
			CopyEndPanel end = GUIManager.CopyEndPanel;
			Assert.True(Online.Pump(() => end.ZuDuiPage.activeInHierarchy));
			CopyEndPlayerItem[] rows = ShownRows(end);
			Assert.Equal(new[] { "lea", "mo" }, System.Array.ConvertAll(rows, r => r.PlayerName.text));
			Assert.Equal(new[] { "20레벨", "head_0" }, new[] { rows[0].PlayerLv.text, rows[0].headSpriteName.spriteName });
			Assert.Equal(new[] { "exp", "200" }, new[] { end.Teambagitems[0].icon.spriteName, end.Teambagitems[0].num.text });
			Assert.True(Online.Pump(() => { lock (mo) return mo.Exists(m => m is s2c_lvl_fin); }));
			// The other member's level-up (1 to 2) shows on the player's HUD row of that member, and
			// on its row of the team screen.
			template_main_team moRow = System.Array.Find(GUIManager.MainGUIPanel.hasTeamList, r => r.data != null && r.data.name == "mo");
			Assert.True(Online.Pump(() => moRow.PlayerLevel.text == "Lv.2"));
			GUIManager.Teampanel.ShowPad(true, 1);
			Assert.Contains(GUIManager.Teampanel._teamMemberArr, r => r.PlayerName.text == "mo" && r.PlayerLevel.text == "Lv.2");
		}
	}

	// A wolf the leader kills leaves its drops (mons.xml: its gold, a potion a cell beside it) at its
	// spot on the members' screens; the player's joystick walk ending on the potion puts it in the bag
	// and takes it off the screens, the other member's too; the level's settlement lists it.
	[Fact]
	public void DropsLieForTheMembersAndAWalkOntoOnePicksItUpForTheSettlement()
	{
		using (Online on = new Online("pim", 20))
		{
			List<Iclient_requst> lea = new List<Iclient_requst>(), mo = new List<Iclient_requst>();
			new GameObject("PlayerManager").AddComponent<PlayerManager>();
			new GameObject("DropItemManager").AddComponent<DropItemManager>();
			PlayController pc = new GameObject("Player").AddComponent<PlayController>();
			pc.components.aiMgr = pc.gameObject.AddComponent<AImgr>();
			EnterWithTheLeader(on, lea, mo);
			List<monstersC> wolves = LevelWolves(lea);
			Kill(on, wolves[0]);
			Dictionary<uint, DropItemController> shown = DropItemManager.Instance._dropItems;
			Assert.True(Online.Pump(() => shown.Count == 2));
			DropItemController potion = null;
			foreach (DropItemController d in shown.Values)
				potion = d.dpitem.itm != null ? d : potion;
			Assert.Equal(new[] { 10001u, wolves[0].x / 100 + 1, wolves[0].y / 100 }, new[] { potion.dpitem.itm.id, potion.dpitem.x, potion.dpitem.y });
			Assert.Equal("dp_" + potion.dpitem.dpid, potion.name);
			Assert.True(Online.Pump(() => { lock (mo) return mo.Exists(m => m is s2c_add_dpitms a && a.dpitms.Count == 2); }));

			// The player's unit, as the map entry sets it (the leader saw it enter).
			lock (lea)
				PlayerManager.characterInfo.iid = ((s2c_player_enter_zone)lea.FindLast(m => m is s2c_player_enter_zone e && e.players.Exists(p => p.name == "pim"))).players.Find(p => p.name == "pim").iid;
			PlayController player = WorldMapTests.SpawnedPlayer();
			MapManager.Instance._mapInfo = new mapInfo();
			player.CacheTrans.position = potion.transform.position;
			PlayController.IsJoyStickMoving = true;
			player.components.locomotor._onReachPos(false);
			PlayController.IsJoyStickMoving = false;
			uint dpid = potion.dpitem.dpid;
			Assert.True(Online.Pump(() => PlayerManager.bagPacks.GetItemDataBytpid(10001) != null && !shown.ContainsKey(dpid)));
			Assert.Single(shown);
			Assert.True(Online.Pump(() => { lock (mo) return mo.Exists(m => m is s2c_rmv_dpitm r && r.dpid == dpid); }));

			Kill(on, wolves[1]);
			CopyEndPanel end = GUIManager.CopyEndPanel;
			Assert.True(Online.Pump(() => end.ZuDuiPage.activeInHierarchy));
			// The potion beside the level's two.
			GuiBagItem potions = System.Array.Find(end.Teambagitems, b => b.bagItem != null && b.bagItem.info.tpid == 10001);
			Assert.Equal("3", potions.num.text);
		}
	}

	// The team page's buttons: the player, invited by the leader into the leader's guild, agrees; then
	// the leader's row reads the same guild, and the guildless member's guild button invites that member, as the
	// add-friend makes the member a friend (the button then grey).
	[Fact]
	public void TheTeamPageAddsAFriendAndInvitesIntoTheGuild()
	{
		using (Online on = new Online("ora", 20))
		{
			List<Iclient_requst> lea = new List<Iclient_requst>(), mo = new List<Iclient_requst>();
			new GameObject("PlayerManager").AddComponent<PlayerManager>();
			EnterWithTheLeader(on, lea, mo);
			c2s_join_clan join = new c2s_join_clan();
			join.clanid = 1;
			on.PeerSend(0, join);
			Assert.True(Online.Pump(() => { lock (lea) return lea.Exists(m => m is s2c_clan_info c && c.clanid == 1); }));
			List<monstersC> wolves = LevelWolves(lea);
			Kill(on, wolves[0]);
			Kill(on, wolves[1]);
			CopyEndPanel end = GUIManager.CopyEndPanel;
			Assert.True(Online.Pump(() => end.ZuDuiPage.activeInHierarchy));
			c2s_invite_add_clan invite = new c2s_invite_add_clan();
			invite.cid = PlayerManager.characterInfo.cid;
			on.PeerSend(0, invite);
			UIToolDialogTip dialog = UIToolTipManager.Instance.ToolDialogTip;
			Assert.True(Online.Pump(() => dialog.gameObject.activeSelf));
			Assert.StartsWith("lea[00ff00]", dialog.labTitle.text);
			UICamera.Tap(dialog.queding);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.clanid == 1));

			CopyEndPlayerItem leader = System.Array.Find(ShownRows(end), r => r.PlayerName.text == "lea");
			CopyEndPlayerItem member = System.Array.Find(ShownRows(end), r => r.PlayerName.text == "mo");
			Assert.True(Online.Pump(() => leader.menPaiLable.text == "동일길드" && member.btnMenPai.activeSelf));
			UICamera.Tap(member.btnMenPai);
			Assert.True(Online.Pump(() => { lock (mo) return mo.Exists(m => m is s2c_ply_msg p && p.tp == 60 && p.name == "ora"); }));
			UICamera.Tap(member.btnFriend);
			Assert.True(Online.Pump(() => member.btnFriendGrey.activeSelf && !member.btnFriend.activeSelf));
			Assert.True(GameDataManager.buddyData.isBuddyInList(1, member.data.cid));
		}
	}

	static CopyEndPlayerItem[] ShownRows(CopyEndPanel end)
	{
		return System.Array.FindAll(end.TeamPlayerItems, r => r.ShowMsg.activeSelf);
	}

	/// <summary>The level's two wolves, as the leader (the first peer) saw them enter.</summary>
	static List<monstersC> LevelWolves(List<Iclient_requst> lea)
	{
		List<monstersC> wolves = null;
		Assert.True(Online.Pump(() => { lock (lea) return (wolves = ((s2c_monster_enter_zone)lea.FindLast(m => m is s2c_monster_enter_zone z && z.monsters.Count == 2))?.monsters) != null; }));
		return wolves;
	}

	/// <summary>The leader (the first peer) kills a monster of the level, two slashes.</summary>
	static void Kill(Online on, monstersC mon)
	{
		for (int i = 0; i < 2; i++)
		{
			c2s_cast_target_skill cast = new c2s_cast_target_skill();
			cast.sid = 101;
			cast.to_iid = mon.iid;
			on.PeerSend(0, cast);
		}
	}

	// A team made without a goal (on a tab above the player's level): the wolf den's tab offers to
	// add it, and the add, once confirmed, makes it the team's goal (its enter button shows).
	[Fact]
	public void AGoalAddedToATeamWithoutOne()
	{
		using (Online on = new Online("zed", 1))
		{
			TeamScript ts = GUIManager.Teampanel;
			ts.ShowPad(true, 1);
			UICamera.Tap(ts.transform.Find("btn_baoshifb").gameObject);
			UICamera.Tap(ts.CreatTeamBtn);
			Assert.True(Online.Pump(() => GameDataManager.teamData.selfHasTeam));
			UICamera.Tap(ts.transform.Find("btn_expfb").gameObject);
			Assert.True(ts.AddGoalBtn.activeSelf);
			UICamera.Tap(ts.AddGoalBtn);
			UICamera.Tap(UIToolTipManager.Instance.ToolDialogTip.queding);
			Assert.True(Online.Pump(() => ts.enterCopyBtn.activeSelf));
			Assert.False(ts.AddGoalBtn.activeSelf);
		}
	}

	// In a team, the team screen shows the team's member rows and no list of other teams; a member
	// who leaves leaves an empty row (no name shown); the player's own leave resets the open screen
	// (create again, no leave or recruit button).
	[Fact]
	public void TeamScreenShowsTheOwnTeamAndEmptiesALeaversRow()
	{
		using (Online on = new Online("vic", 20))
		{
			on.Peer("wes", 20, new List<Iclient_requst>());
			TeamWithMember(on, 101);
			TeamScript ts = GUIManager.Teampanel;
			ts.ShowPad(true, 1);
			Assert.True(Online.Pump(() => ts._teamMemberArr[1].PlayerName.gameObject.activeInHierarchy));
			Assert.Equal("wes", ts._teamMemberArr[1].PlayerName.text);
			Assert.False(ts.teamTeamLis.gameObject.activeInHierarchy);

			on.PeerSend(0, new c2s_leave_team());
			Assert.True(Online.Pump(() => GameDataManager.teamData.teamdata.Count == 1));
			Assert.False(ts._teamMemberArr[1].PlayerName.gameObject.activeInHierarchy);
			Assert.True(ts._teamMemberArr[0].PlayerName.gameObject.activeInHierarchy);

			// The player leaves too, told of the own removal: the open screen offers create again.
			UICamera.Tap(ts.QuitTeamBtn);
			UICamera.Tap(UIToolTipManager.Instance.ToolDialogTip.queding);
			Assert.True(Online.Pump(() => ts.CreatTeamBtn.activeSelf));
			Assert.False(ts.QuitTeamBtn.activeSelf || ts.recruitBtn.activeSelf);
		}
	}

	// Another player's team for the wolf den: the team screen on that dungeon lists it, so does the
	// "find a team" list, whose row's join button joins it; the leader's kick resets the player's screen.
	[Fact]
	public void OthersTeamListedAndJoinedFromTheList()
	{
		using (Online on = new Online("rex", 20))
		{
			on.Peer("sam", 20, new List<Iclient_requst>());
			c2s_create_team create = new c2s_create_team();
			create.ltpid = 101;
			create.diff = 1;
			on.PeerSend(0, create);
			Online.Pump(() => false, 200);
			TeamScript ts = GUIManager.Teampanel;
			ts.ShowPad(true, 1);
			UICamera.Tap(ts.transform.Find("btn_expfb").gameObject);
			Assert.True(Online.Pump(() => ts.teamTeamLis.GetComponentsInChildren<teamTeamItem>().Length == 1));
			Assert.Equal("sam 의 파티", ts.teamTeamLis.GetComponentInChildren<teamTeamItem>().teamName.text);

			UICamera.Tap(ts.transform.Find("btn_findteam").gameObject);
			UIToolTeamPanel list = UIToolTipManager.Instance.ToolTeamPanelTip;
			Assert.True(Online.Pump(() => list.listPos.GetComponentsInChildren<teamItem>().Length == 1));
			UICamera.Tap(list.listPos.GetComponentInChildren<teamItem>().addBtn);
			Assert.True(Online.Pump(() => HudRows().Count == 2));
			Assert.Equal("sam", HudRows()[0]);

			// The leader kicks the player: its open team screen offers create again.
			c2s_kick_team_member kick = new c2s_kick_team_member();
			kick.cid = PlayerManager.characterInfo.cid;
			on.PeerSend(0, kick);
			Assert.True(Online.Pump(() => ts.CreatTeamBtn.activeSelf));
			Assert.False(ts.QuitTeamBtn.activeSelf);
		}
	}

	// A leader's invite shows the HUD's team invite tip; its tap names the inviter on the team
	// notice, whose tap joins the team.
	[Fact]
	public void InviteShownAndAcceptedFromTheHud()
	{
		using (Online on = new Online("tom", 20))
		{
			on.Peer("uma", 20, new List<Iclient_requst>());
			on.PeerSend(0, new c2s_create_team());
			Online.Pump(() => false, 200);
			c2s_invite_join_team invite = new c2s_invite_join_team();
			invite.cid = on.cid;
			on.PeerSend(0, invite);
			GameObject tip = GUIManager.MainGUIPanel.BottomTips[3];
			Assert.True(Online.Pump(() => tip.activeSelf));
			UICamera.Tap(tip);
			UIToolTeamTip notice = UIToolTipManager.Instance.ToolTeamTip;
			Assert.True(notice.gameObject.activeSelf);
			Assert.Equal("uma", notice.labMsg.text);
			UICamera.Tap(notice.openBtn);
			Assert.True(Online.Pump(() => HudRows().Count == 2));
		}
	}

	// The leader's buttons: leave the goal clears it (a tip, 없음, the first tab lit; a
	// newcomer gets the team without it); after a dungeon's tab the first tab unlights it, no goal chosen.
	[Fact]
	public void LeaderLeavesTheGoalAndTheFirstTabClearsTheChoice()
	{
		using (Online on = new Online("ike", 20))
		{
			List<Iclient_requst> jo = new List<Iclient_requst>();
			on.Peer("jo", 20, jo);
			TeamScript ts = GUIManager.Teampanel;
			ts.ShowPad(true, 1);
			UICamera.Tap(ts.transform.Find("btn_expfb").gameObject);
			UICamera.Tap(ts.CreatTeamBtn);
			Assert.True(Online.Pump(() => ts.ExitNoBtn.activeInHierarchy));
			UICamera.Tap(ts.ExitNoBtn);
			Assert.True(Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.labMsg.text == "목표가 없는 파티로 전환"));
			Assert.Equal("없음", ts.copyName.text);
			Assert.True(ts.toggle1.value);
			on.PeerSend(0, new c2s_join_team { tid = GameDataManager.teamData.team_id });
			Assert.True(Online.Pump(() => GameDataManager.teamData.teamdata.Count == 2));
			s2c_team_mates got = null;
			Assert.True(Online.Pump(() => { lock (jo) return (got = (s2c_team_mates)jo.FindLast(m => m is s2c_team_mates)) != null; }));
			Assert.Equal(0u, got.ltpid);

			UICamera.Tap(ts.transform.Find("btn_expfb").gameObject);
			Assert.True(ts.toggle2.value && ts.select1.activeSelf);
			UICamera.Tap(ts.toggle1.gameObject);
			Assert.False(ts.toggle2.value || ts.select1.activeSelf);
			Assert.Equal("없음", ts.copyName.text);
		}
	}

	// Direct join off (the leader's receive check): two joins wait, the leader gets each (the HUD's
	// bottom tip 6 and the red point; the notice counts them and opens the request page); agree takes
	// one in, refuse drops the other (the red point goes); direct join on again, a join goes in at once.
	[Fact]
	public void JoinRequestsWaitForTheLeadersAnswer()
	{
		using (Online on = new Online("ada", 20))
		{
			on.Peer("ben", 20, new List<Iclient_requst>());
			on.Peer("cy", 20, new List<Iclient_requst>());
			TeamScript ts = GUIManager.Teampanel;
			ts.ShowPad(true, 1);
			UICamera.Tap(ts.CreatTeamBtn);
			Assert.True(Online.Pump(() => ts._receiveApply.gameObject.activeInHierarchy));
			Assert.False(ts.applyRed.activeSelf);
			UICamera.Tap(ts._receiveApply.gameObject);
			Online.Pump(() => false, 200);
			c2s_join_team join = new c2s_join_team { tid = GameDataManager.teamData.team_id };
			on.PeerSend(0, join);
			on.PeerSend(1, join);
			UIToolApplyPanel page = UIToolTipManager.Instance.ToolApplyPanelTip;
			Assert.True(Online.Pump(() => page.reqs.Count == 2));
			Assert.True(GUIManager.MainGUIPanel.BottomTips[6].activeSelf && ts.applyRed.activeSelf);
			Assert.Single(GameDataManager.teamData.teamdata);
			UICamera.Tap(GUIManager.MainGUIPanel.BottomTips[6]);
			Assert.Equal("2", UIToolTipManager.Instance.ToolTeamTip.labMsg.text);
			UICamera.Tap(UIToolTipManager.Instance.ToolTeamTip.openBtn);
			Online.Pump(() => false, 50);
			applyItem[] rows = page.grid.GetComponentsInChildren<applyItem>();
			Assert.Equal(2, rows.Length);
			applyItem ben = System.Array.Find(rows, r => r.teamName.text == "ben");
			Assert.Equal("20级", ben.lableLevel.text);
			Assert.False(ben.teamNum.gameObject.activeSelf || ben.teamMuBiao.gameObject.activeSelf);
			UICamera.Tap(ben.yesBtn);
			Assert.True(Online.Pump(() => GameDataManager.teamData.teamdata.Count == 2));
			Online.Pump(() => false, 50);
			UICamera.Tap(page.grid.GetComponentInChildren<applyItem>().noBtn);
			Online.Pump(() => false, 50);
			Assert.Empty(page.grid.GetComponentsInChildren<applyItem>());
			Assert.False(ts.applyRed.activeSelf);

			UICamera.Tap(ts._receiveApply.gameObject);
			Online.Pump(() => false, 200);
			on.PeerSend(1, join);
			Assert.True(Online.Pump(() => GameDataManager.teamData.teamdata.Count == 3));
		}
	}

	// The team screen shows each team dungeon's entry level (green: the player may enter), with no
	// team none of a team's buttons; the gem cave's button chooses it and create makes a team for it
	// with the player as leader, whose dungeon the screen opens on, its enter button in view.
	[Fact]
	public void TeamForTheChosenDungeon()
	{
		using (Online on = new Online("pia", 20))
		{
			TeamScript ts = GUIManager.Teampanel;
			ts.ShowPad(true, 1);
			Assert.Equal("[00ff00](1레벨)[-]", ts.lableName1.text);
			Assert.Equal("[00ff00](10레벨)[-]", ts.lableName2.text);
			foreach (GameObject b in new GameObject[] { ts.ExitNoBtn, ts.AddGoalBtn, ts.ChangeGoalBtn, ts.enterCopyBtn, ts.enterCopyBtnGray, ts.applyBtn })
				Assert.False(b.activeInHierarchy, b.name);
			UICamera.Tap(ts.transform.Find("btn_baoshifb").gameObject);
			Assert.True(ts.select2.activeSelf);
			UICamera.Tap(ts.CreatTeamBtn);
			Assert.True(Online.Pump(() => GameDataManager.teamData.selfHasTeam));
			Assert.True(GameDataManager.teamData.isLeader);
			// The team's dungeon as the server keeps it: the gem cave's tab stays chosen on opening again.
			ts.ShowPad(false);
			ts.ShowPad(true, 1);
			Assert.True(ts.select2.activeSelf);
			Assert.True(ts.enterCopyBtn.activeInHierarchy);
			ts.ShowPad(false);
		}
	}
	// A leader leaves with a join request waiting: the request goes with the team (bottom tip 6,
	// the red point, the request rows); in the next team the asker's new request is agreed and lets her in.
	[Fact]
	public void JoinRequestsGoWithTheTeam()
	{
		using (Online on = new Online("vex", 20))
		{
			on.Peer("uma", 20, new List<Iclient_requst>());
			TeamScript ts = GUIManager.Teampanel;
			UIToolApplyPanel page = UIToolTipManager.Instance.ToolApplyPanelTip;
			ts.ShowPad(true, 1);
			UICamera.Tap(ts.CreatTeamBtn);
			Assert.True(Online.Pump(() => ts._receiveApply.gameObject.activeInHierarchy));
			UICamera.Tap(ts._receiveApply.gameObject);
			Online.Pump(() => false, 200);
			on.PeerSend(0, new c2s_join_team { tid = GameDataManager.teamData.team_id });
			Assert.True(Online.Pump(() => page.reqs.Count == 1));
			GameDataManager.teamData.leave_team();
			Assert.True(Online.Pump(() => !GameDataManager.teamData.selfHasTeam));
			Assert.False(GUIManager.MainGUIPanel.BottomTips[6].activeSelf || ts.applyRed.activeSelf);
			Assert.Empty(page.reqs);

			GameDataManager.teamData.create_teamToLtpid(101, 1, 1);
			Assert.True(Online.Pump(() => GameDataManager.teamData.selfHasTeam));
			GameDataManager.teamData.msg_set_dir_join(false);
			Online.Pump(() => false, 200);
			on.PeerSend(0, new c2s_join_team { tid = GameDataManager.teamData.team_id });
			Assert.True(Online.Pump(() => page.reqs.Count == 1));
			GameDataManager.teamData.cofirm_join_team_req(page.reqs[0].cid, true);
			Assert.True(Online.Pump(() => HudRows().Count == 2));
		}
	}

	// A member whose session ends (a logout, a change role) leaves the team as a leave does: the leader's rows
	// drop her, and his team (which the ready check's rows show) holds only him.
	[Fact]
	public void AMemberLoggingOutLeavesTheTeam()
	{
		using (Online on = new Online("ada", 20))
		{
			on.Peer("bo", 20, new List<Iclient_requst>());
			TeamWithMember(on, 101);
			on.PeerQuit(0);
			Assert.True(Online.Pump(() => HudRows().Count == 1));
			Assert.Single(GameDataManager.teamData.teamdata);
		}
	}

	// 清理 on the player's own HUD row, confirmed, takes the player out of the team as a kick does.
	[Fact]
	public void CleanOnOnesOwnRowTakesThePlayerOut()
	{
		using (Online on = new Online("kai", 20))
		{
			on.Peer("lin", 20, new List<Iclient_requst>());
			TeamWithMember(on, 101);
			Mogo.Game.Pad_MainGUI hud = HudOnTeamTab();
			UICamera.Tap(hud.hasTeamList[0].bg);
			UICamera.Tap(hud.ArrButton[4]);
			UICamera.Tap(UIToolTipManager.Instance.ToolDialogTip.queding);
			Assert.True(Online.Pump(() => !GameDataManager.teamData.selfHasTeam && HudRows().Count == 0));
		}
	}

	// The "find a team" list: its template row stays hidden; its close hides it.
	[Fact]
	public void FindATeamListClosesAndHidesItsTemplateRow()
	{
		using (Online on = new Online("ned", 20))
		{
			GUIManager.Teampanel.ShowPad(true, 1);
			UICamera.Tap(GUIManager.Teampanel.transform.Find("btn_findteam").gameObject);
			UIToolTeamPanel list = UIToolTipManager.Instance.ToolTeamPanelTip;
			Assert.True(list.gameObject.activeSelf);
			Assert.False(list.listItem.gameObject.activeSelf);
			UICamera.Tap(list.transform.Find("btn_close").gameObject);
			Assert.False(list.gameObject.activeSelf);
		}
	}
}
