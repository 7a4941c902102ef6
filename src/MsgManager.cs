using System.Collections.Generic;
using System;
using NetSocket;
using NetSocket.Request;
using UnityEngine.SceneManagement;

/// <summary>
/// Joins each incoming message type to the game's handler of it (MessageHandler calls it when
/// the message has been read), and sends the requests the world code asks for.
/// </summary>
public class MsgManager
{
	public static MsgManager instance = new MsgManager();

	/// <summary>
	/// Run once when the next player details (the nearby refresh) have arrived.
	/// </summary>
	Action funRefresh;

	public MsgManager()
	{
		On<s2c_char_list>(OnCharList);
		On<s2c_join_world_res>(m => { PlayerManager.characterInfo.SetVaules(m); if (GUIManager.MainGUIPanel != null) { GUIManager.MainGUIPanel.gameObject.SetActive(true); GUIManager.MainGUIPanel.ChangePk((int)m.pk_state); } ShowCharacterInfo(); AllianceChanged(); });
		On<s2c_camp_res>(OnCamp);
		On<s2c_player_detail_info>(m => { PlayerManager.characterInfo.SetVaules(m); ShowCharacterInfo(); });
		On<s2c_self_attchange>(m => { PlayerManager.characterInfo.UpdateVaules(m); ShowCharacterInfo(); if (m.hp > 0) CloseDeathTip(); });
		On<s2c_lvl_up>(m => { uint before = PlayerManager.characterInfo.level; PlayerManager.characterInfo.UpdateVaules(m); ShowCharacterInfo(); if (PlayerManager.characterInfo.level > before && GUIManager.effectManager != null) GUIManager.effectManager.ShowLevelUp(); });
		On<s2c_detail_info_change>(m => { PlayerManager.characterInfo.UpdateVaules(m); ShowCharacterInfo(); });
		On<s2c_attchange>(m => { PlayerManager.characterInfo.UpdateVaules(m); ShowCharacterInfo(); });
		On<s2c_mod_exp>(m => { PlayerManager.characterInfo.on_mod_exp(m); ShowCharacterInfo(); if (GUIManager.CopyGuidePanel != null) GUIManager.CopyGuidePanel.OnGetExp(m.exp); ShowExp(m.exp); });
		On<s2c_skexp_up_res>(m => PlayerManager.characterInfo.OnClanSKillUp(m));
		On<s2c_temp_items>(m => { UIToolWareHouse ware = GUIManager.BagPanel.GetComponentInChildren<UIToolWareHouse>(true); ware.temp_set_items(m.info); ware.SetTileList(); });
		On<s2c_item_change>(m => GUIManager.BagPanel.GetComponentInChildren<UIToolWareHouse>(true).SortItem(m));
		On<s2c_eqp_list>(m => { PlayerManager.bagPacks.SetEquips(m.eqps); PlayerManager.characterInfo.eqp_flvl_total_lvl = m.eqp_flvl_total_lvl; PlayerManager.characterInfo.eqp_stone_total_lvl = m.eqp_stone_total_lvl; PlayerManager.characterInfo.eqp_fh_total_lvl = m.eqp_fh_total_lvl; if (PlayController.Instance != null) PlayController.Instance.SetMount(PlayerManager.bagPacks.GetRideModelId()); });
		On<s2c_qexp_change>(m => { PlayerManager.characterInfo.on_qexp_change(m.add); if (GUIManager.SkillPanel != null && GUIManager.SkillPanel.IsShow()) GUIManager.SkillPanel.RefreshSkills(); });
		On<s2c_bstate_change>(m => PlayerManager.characterInfo.BlessChange(m));
		On<s2c_ret_map_change>(m => { if (GUIManager.MapPanel != null) GUIManager.MapPanel.SetLine(m.gpid); SystemManager.instance.DoEnterGame(m); });
		On<s2c_query_ply_info_res>(OnPlayerInfo);
		On<s2c_invite_join_team>(m => GameDataManager.teamData.on_invite(m));
		On<s2c_join_team_req>(m => GameDataManager.teamData.on_join_req(m.req));
		On<s2c_get_vip_res>(m => { GameDataManager.vipInfoData.OnGetVipRes(m); if (UIToolTipManager.Instance != null && UIToolTipManager.Instance.ToolDeathTip.gameObject.activeSelf) UIToolTipManager.Instance.ToolDeathTip.ShowMsg(m); });
		On<s2c_get_archives_res>(m => GameDataManager.achivesData.OnGetAchiveRes(m));
		On<s2c_gain_achive>(m => GameDataManager.achivesData.OnAddAchive(m));
		On<s2c_cur_archive_change>(m => GameDataManager.achivesData.OnActAchiveChange(m));
		On<s2c_pet_breeder>(m => { PlayerManager.characterInfo.pet_breeder_lvl = m.lvl; PlayerManager.characterInfo.pet_breeder_pt = m.pt; PlayerManager.characterInfo.pet_breeder_awd = m.awds; if (GUIManager.padXunshou != null) GUIManager.padXunshou.UpdatePetInfo(); });
		On<s2c_get_mail>(OnMail);
		On<s2c_chat_msg>(OnChat);
		On<s2c_line_info_res>(OnLines);
		On<s2c_sell_data>(m => GUIManager.PadShop.GetBagShopData(m));
		On<s2c_get_dbmkt_itm_res>(m => GUIManager.PadShop.set_dbmkt_items(m));
		On<s2c_create_team_res>(OnTeamCheck);
		On<s2c_buy_item_res>(m => PlayerManager.bagPacks.BuyItemSuccBack(m.tpid, null));
		On<s2c_enter_lvl_res>(OnLevel);
		On<s2c_lvl_cnt>(OnLevelCnt);
		On<s2c_lvl_info_res>(m => GUIManager.CopyGuidePanel.OnLvlInfo(m));
		On<s2c_lvlmis_info>(m => { GameDataManager.levelData.set_lvlmis_data(new LevelData.LvlMisData { reset_cnt = m.reset_cnt, can_buy_reset_cnt = m.can_buy_reset_cnt, floor = m.floor }); GUIManager.pad_CopyMap.OnTowerInfo(); });
		On<s2c_tower_sweep_res>(m => GUIManager.pad_CopyMap.OnSweepAwd(m.itms));
		On<s2c_monster_enter_zone>(m => { foreach (monstersC mon in m.monsters) MonsterController.Create(mon); GUIManager.CopyGuidePanel.OnAddMon(m); });
		On<s2c_cast_skill_res>(m => { if (PlayController.Instance != null && PlayController.Instance.components.skillmgr != null) PlayController.Instance.components.skillmgr.HandleSkillRes(m); });
		On<s2c_collect_res>(OnCollect);
		On<s2c_lvl_fin>(m => { if (m.real_win) GUIManager.pad_CopyMap.OnTowerFloorPassed(m.ltpid); GUIManager.CopyEndPanel.OnLevelFinish(LoadConfigManager.svrLevelConfig.get_level_data(m.ltpid), m); });
		On<s2c_money_change>(OnMoney);
		On<s2c_shop_day_itm_res>(OnShopDayItems);
		On<s2c_bag_change>(OnBagChange);
		On<s2c_add_dpitms>(m => GameDataManager.itemData.AddDropItems(m.dpitms));
		On<s2c_rmv_dpitm>(m => GameDataManager.itemData.RemoveDropItem(m.dpid, m.iid));
		On<s2c_err_msg>(m => UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("ServerErrorCode", m.res.ToString())));
		On<s2c_get_pubed_team_res>(m => { GUIManager.Teampanel.get_publish_team(m); if (UIToolTipManager.Instance.ToolTeamPanelTip.gameObject.activeSelf) UIToolTipManager.Instance.ToolTeamPanelTip.SetTeams(m.teaminfo); });
		// A member's new level stays in the team's data too, which later redraws of the rows read.
		On<s2c_member_att_change>(m => { team_teammate mate = GameDataManager.teamData.teamdata.Find(t => t.cid == m.cid); if (mate != null) mate.level = m.level; GUIManager.MainGUIPanel.refresh_teamRemotePlayerData(m); });
		On<s2c_lvl_err_msg>(m => { if (m.res == 0) GUIManager.Teampanel.SetAskTeamCondition(); else GUIManager.TeamConfirm.SetErrLvl(m); });
		On<s2c_olarena_ladder>(m => { GUIManager.ActivityHallPanel.FreshData(m); GUIManager.ActivityHallPanel.SetSelfInfo(m); UIToolTipManager.Instance.ToolPvpBuyCountTip.refreshMaxChallengeTimes(m); });
		On<s2c_olarena_logs>(m => GUIManager.ActivityHallPanel.setlogInfo(m.logs));
		On<s2c_award_res>(m => { if (GUIManager.PadRank.IsShow() && GUIManager.PadRank.GetCurToggle() == "Pvp") GUIManager.PadRank.SetPvpRank(m); else GUIManager.ActivityHallPanel.UpdatePvpRank(m); });
		On<s2c_clanter_res>(m => GUIManager.ActivityHallPanel.UpdateCltWarInfo(m));
		On<msg_fes_open>(m => { GameDataManager.playerFunData.set_app_acts(m.data); GUIManager.CbPanel.SetFesOpenStatusValue(m.data); });
		On<s2c_pkg_spc_res>(m => { if (m.tp == 0) PlayerManager.bagPacks.bagOpenCount = m.cnt; else if (m.tp == 1) GameDataManager.itemData.set_spaces(m.cnt, GameDataManager.itemData.pshop_get_grid()); else GameDataManager.itemData.set_spaces(GameDataManager.itemData._repo_maxi, m.cnt); });
		On<s2c_svr_act_tm>(m => { GameDataManager.activityData.firstracttmt = m.firstracttm; GameDataManager.activityData.combracttm = m.combracttm; });
		On<s2c_invest_res>(m => { LGUINewKfActivityData act = GameDataManager.lguiNewKfActivityData; act.SetInvestNumber(m.numarr); act.SetInvestInfo((int)m.invest, (int)m.caninvest); act.setUpLvlAwdList(m.infos, m.invest); });
		On<s2c_worship_res>(m => GUIManager.ActivityHallPanel.UpDataWLFirst(m.cid));
		On<s2c_clter_office_awd_res>(m => { GameDataManager.levelData.set_office_awd(m.side, m.awd); GUIManager.ActivityHallPanel.GetAwdRes(); });
		On<s2c_add_npcs>(m => MapManager.Instance.AddMapsTempObj(m));
		On<s2c_team_mates>(OnTeam);
		On<s2c_add_teammate>(OnAddMate);
		On<s2c_rmv_teammate>(OnRemoveMate);
		On<s2c_buddy_list>(OnBuddys);
		On<s2c_recommend_buddy>(m => { GameDataManager.buddyData.set_recommend(m.buddys); if (GUIManager.FriendPanel != null && GUIManager.FriendPanel.IsShow()) GUIManager.FriendPanel.UpdatePanel(); });
		On<s2c_mail_list>(m => { GameDataManager.mailData.set_mails(m.mails); if (GUIManager.MailPanel != null && GUIManager.MailPanel.IsShow()) GUIManager.MailPanel.mailRank(); ShowMailRed(true); });
		On<s2c_mail_change>(OnMailChange);
		On<s2c_marry_res>(OnMarry);
		On<s2c_clan_info>(OnClan);
		// The skill bar's slots unlock as the skills are learnt (the bar was set up before the list came).
		On<s2c_skill_info>(m => { GameDataManager.skillData.set_skills(m.skills); if (GUIManager.SkillPanel != null && GUIManager.SkillPanel.IsShow()) GUIManager.SkillPanel.RefreshSkills(); if (PlayerSkillUseController.Instance != null) PlayerSkillUseController.Instance.InitialSkillLock(); });
		On<s2c_book_info>(m => { GameDataManager.skillData.books = m.books; if (GUIManager.SkillPanel != null && GUIManager.SkillPanel.IsShow()) GUIManager.SkillPanel.RefreshBooks(); });
		On<s2c_answer_res>(OnAnswer);
		On<s2c_answer_game_res>(OnAnswerGame);
		On<s2c_query_cid_by_name_res>(m => RemotePlayerManager.Instance.OnCidByName(m));
		On<s2c_pk_state>(m => { if (m.iid == PlayerManager.characterInfo.iid) { PlayerManager.characterInfo.SetPKState(m.pk_state); if (GUIManager.MainGUIPanel != null) GUIManager.MainGUIPanel.ChangePk((int)m.pk_state); AllianceChanged(); } });
		On<s2c_lvl_pvpinfo_board_res>(m => { GameDataManager.levelData.set_pvpinfo_board(m.infos); GUIManager.CopyGuidePanel._fightGuide.UpdateWarPtRank(m); });
		On<s2c_claninfo_res>(m => GameDataManager.clanData.on_claninfo(m.clanid, m.info));
		On<s2c_hp_change>(OnHpChange);
		On<s2c_mis_change>(OnMisChange);
		On<s2c_clan_list>(m => GUIManager.ClanPanel.SetClanList(m.clans));
		On<s2c_clan_reqs>(OnClanReqs);
		// A guild's invite (the team result page's guild button, ClanData.invite_add_clan) asks the invited.
		On<s2c_ply_msg>(m => { if (m.tp == 60) GUIManager.CopyEndPanel.SetInviteAdd(m); });
		On<s2c_rmis_res>(OnRmis);
		On<s2c_player_enter_zone>(m => { foreach (playersC p in m.players) RemotePlayerController.Create(p); });
		On<s2c_player_leave_zone>(m => { RemotePlayerController rc; if (RemotePlayerManager.Instance.RemotePlayerControllers.TryGetValue(m.iid, out rc)) rc.RemoveFromScene(); });
		On<s2c_move>(m => { RemotePlayerController rc; if (RemotePlayerManager.Instance.RemotePlayerControllers.TryGetValue(m.iid, out rc) && rc.IsValid()) rc.components.locomotor.onMsgMoveTo(m); RemotePlayerManager.Instance.FollowMove(m); });
	}

	void On<T>(Action<T> handler) where T : Protocol_base, new()
	{
		MessageHandler.handlers[new T().msg_type_] = msg => handler((T)msg);
	}

	/// <summary>
	/// The account's characters, after the login and after each create and delete. The login's
	/// list and a create's open the creator (no character yet) or the chooser as its Start lays
	/// them out; a delete's refreshes the open screen. The login's list after a reconnect from the
	/// open screen (as many characters) leaves it as tapped, so the row tapped is the one entered.
	/// </summary>
	void OnCharList(s2c_char_list msg)
	{
		if (msg.res != 1)
		{
			DebugTrace.Log("login refused: " + msg.res);
			return;
		}
		int before = SystemManager.instance.mCharList.Count;
		if (CharacterBuilder.instance != null && msg.chars.Count == before)
			return;
		SystemManager.instance.mCharList = msg.chars;
		if (CharacterBuilder.instance != null && msg.chars.Count < before)
			CharacterBuilder.instance.ShowCharList(true);
		else
		{
			// A create reloads the open screen: its cached atlases go with the old scene, as at a change role.
			if (CharacterBuilder.instance != null)
				LuaPanelManager.Instance.UnloadResources();
			SceneManager.LoadScene(msg.chars.Count == 0 ? SystemManager.charCreateLevel : SystemManager.charChoseLevel);
		}
	}

	/// <summary>
	/// The main screen wakes with the game world, before the character's own info arrives: its
	/// name, level and HP are shown again once it has, and again at each change the server sends.
	/// </summary>
	void ShowCharacterInfo()
	{
		if (GUIManager.MainGUIPanel != null)
			GUIManager.MainGUIPanel.SetCharacterInfo();
	}

	/// <summary>Exp gained floats over the player, as an hp change does.</summary>
	void ShowExp(int exp)
	{
		if (exp > 0 && PlayController.Instance != null && HeadTextEffectManager.Instance != null)
			HeadTextEffectManager.Instance.AddHeadTextByTargetID(PlayController.Instance.GUID, ObjectType.MajorCharacter, exp, 0, false, HeadsDisplay.eNumType.experience);
	}

	void OnCamp(s2c_camp_res msg)
	{
		PlayerManager.characterInfo.camp = msg.camp;
		ShowCharacterInfo();
		if (GUIManager.ChoseCampPanel != null)
			GUIManager.ChoseCampPanel.ShowPad(false);
	}

	void OnPlayerInfo(s2c_query_ply_info_res msg)
	{
		RemotePlayerManager.Instance.OnQueryPlyInfoRes(msg);
		if (funRefresh != null)
		{
			Action fn = funRefresh;
			funRefresh = null;
			fn();
		}
	}

	/// <summary>
	/// The player's clan as it is now (clanid 0: the player is out of it).
	/// </summary>
	void OnClan(s2c_clan_info msg)
	{
		ClanData clan = GameDataManager.clanData;
		if (msg.clanid == 0)
		{
			clan.on_leave_clan();
			GUIManager.ClanPanel.RefreshClan();
			return;
		}
		clan.set_base_info(msg.info);
		clan.set_self_info(msg.self);
		clan.set_clan_plys(0, msg.plys, (uint)msg.plys.Count);
		PlayerManager.characterInfo.clanid = msg.clanid;
		PlayerManager.characterInfo._adjustFactionName();
		GUIManager.ClanPanel.RefreshClan();
	}

	/// <summary>
	/// The requests to join the player's clan: the guild button's red point and the request rows.
	/// </summary>
	void OnClanReqs(s2c_clan_reqs msg)
	{
		GUIManager.ClanPanel.SetClanReqs(msg.reqs);
		// The HUD's red points are its prefab's (the guild's is the sixth).
		if (GUIManager.MainGUIPanel != null && GUIManager.MainGUIPanel.MessageRedPoint.Length > 5)
			GUIManager.MainGUIPanel.RedBack(msg.reqs.Count > 0, 1);
	}

	/// <summary>
	/// The clan's task pool: each task's state from the player's missions (accepted, handed in),
	/// renewed at the start of the next day (server time); then the task board.
	/// </summary>
	void OnRmis(s2c_rmis_res msg)
	{
		Cross.Variant arr = new Cross.Variant();
		arr.setToArr();
		for (int i = 0; i < msg.misids.Count; i++)
		{
			uint misid = msg.misids[i];
			int state = GameDataManager.missionData.get_mis_state(misid);
			arr.pushBack(APP.createGroup("rmis_id", misid, "acpmis", state > 0 ? misid : 0u, "finmis", state == 3 ? 1 : 0));
			GameDataManager.rmissionData.set_player_rmis((int)misid, APP.createGroup("misid", misid, "appgoal", APP.createGroup("qual", 1, "appawd", 1, "qual_grp", LoadConfigManager.svrMissionConfig.get_mis_appawd(1)["qual_grp"])));
		}
		GameDataManager.rmissionData.set_clan_rmis_info(APP.createGroup("rmisarryid", msg.rmisarryid, "rmisarry", arr,
			"next_reflush_tm", (uint)((NetSocket.Connection.cur_server_tm / 1000 / 86400 + 1) * 86400)));
		GUIManager.ClanPanel._clanTask.RefreshClanMis();
	}

	/// <summary>
	/// A sprite was hit or healed: its Health shows it. The player's own hp is kept in the
	/// character record too (the main screen reads it there); when the player dies the respawn
	/// prompt opens: sure respawns in place with the respawn item (or a free VIP respawn), cancel
	/// returns to town, as the prompt's own respawn button does (and the server, when its time runs out).
	/// </summary>
	void OnHpChange(s2c_hp_change msg)
	{
		bool self = msg.iid == PlayerManager.characterInfo.iid;
		if (self)
		{
			if (msg.hpchange.die)
				PlayerManager.characterInfo.hp = 0;
			else
				PlayerManager.characterInfo.modHp(msg.hpchange.hpadd);
		}
		BaseController bc;
		if (PlayerManager.Instance != null && PlayerManager.Instance.Recipients.TryGetValue(msg.iid, out bc) && bc.components.health != null)
			bc.components.health.OnHpChange(msg.hpchange);
		else if (self)
			ShowCharacterInfo();
		if (self && msg.hpchange.die && UIToolTipManager.Instance != null)
		{
			UIToolTipManager.Instance.ShowDeathTip(null,
				() => PlayController.Instance.SendRespawnMessage(LoadConfigManager.clientGeneralConfig.get_itemId_byFeatures("live"), 2),
				() => PlayController.Instance.SendRespawnMessage(1, 1));
		}
	}

	/// <summary>
	/// The player is alive again (the server's respawn once the prompt's time ran out): the prompt closes.
	/// </summary>
	void CloseDeathTip()
	{
		if (UIToolTipManager.Instance != null && UIToolTipManager.Instance.ToolDeathTip.gameObject.activeSelf)
			UIToolTipManager.Instance.ToolDeathTip.Show(false);
	}

	/// <summary>
	/// A mission was accepted, moved on or finished (its effect plays on the HUD): the mission list
	/// keeps it, the task track is rebuilt and the NPC dialog closes.
	/// </summary>
	void OnMisChange(s2c_mis_change msg)
	{
		MissionData missions = GameDataManager.missionData;
		// At the world's entry (the map still changing) the server sends the missions under way and
		// handed in: none is just accepted or finished.
		if (msg.fin)
		{
			missions.on_finish(msg.misid);
			if (GUIManager.MainGUIPanel != null && !SystemManager.IsChangingMap)
				GUIManager.MainGUIPanel.ShowMissionDoneEffect();
		}
		else
		{
			bool accepted = missions.get_mis_state(msg.misid) == 0 && !SystemManager.IsChangingMap;
			Cross.Variant info = new Cross.Variant();
			info["cnt"] = msg.cnt;
			info["done"] = msg.done;
			missions.on_accept(msg.misid, info);
			// A mission just accepted may open its trial (ExpernenceGuild rows: the ride or panda page).
			if (accepted && GUIManager.ExperiencePanel != null)
				GUIManager.ExperiencePanel.CheckEXGuildDataByID((int)msg.misid);
		}
		if (PlayerManager.Instance != null)
			PlayerManager.Instance.mission.RefreshMisTrack(string.Empty);
		// The NPC dialog that accepted or handed in the mission closes.
		if (GUIManager.NpcPanel != null && GUIManager.NpcPanel.IsShow())
			GUIManager.NpcPanel.ShowPad(false, 0);
	}

	/// <summary>
	/// A quiz answer was marked right or wrong: the quiz shows it and draws the next question.
	/// </summary>
	void OnAnswer(s2c_answer_res msg)
	{
		GameDataManager.playerFunData.on_answer((int)msg.type, msg.ans);
		if (GUIManager.QAPanel != null && GUIManager.QAPanel.IsShow())
		{
			GUIManager.QAPanel.UpdateAnswer();
			GUIManager.QAPanel.ShowQuestion();
		}
	}

	/// <summary>
	/// The quiz's state (opened, a round started, the award asked for): the open quiz shows it.
	/// </summary>
	void OnAnswerGame(s2c_answer_game_res msg)
	{
		PlayerFunData fun = GameDataManager.playerFunData;
		fun.set_answers(1, msg.ans1);
		fun.set_answers(2, msg.ans2);
		fun.qaleftTime = msg.left;
		fun.EndTime = NetSocket.Connection.cur_server_tm + (msg.left > 0 ? msg.left * 1000L : 0);
		fun.award_flag = msg.award_flag;
		if (GUIManager.QAPanel != null && GUIManager.QAPanel.IsShow())
		{
			GUIManager.QAPanel.UpdateAnswer();
			GUIManager.QAPanel.ShowQuestion();
		}
	}

	/// <summary>
	/// A chat line: the HUD's feed, and the chat room's list (not the system tips 11 and 12, which
	/// the HUD shows as tips).
	/// </summary>
	void OnChat(s2c_chat_msg msg)
	{
		GUIManager.MainGUIPanel.ShowTalkMsg(msg);
		if (msg.tp != 11 && msg.tp != 12 && GUIManager.chattingroomPanel != null)
			GUIManager.chattingroomPanel.ShowChatMessage(msg);
	}

	/// <summary>
	/// A relation list: the friends window shows it at once, and the friends go to the proposal
	/// page's chooser too while it has no friend picked (a refill would clear the pick).
	/// </summary>
	void OnBuddys(s2c_buddy_list msg)
	{
		GameDataManager.buddyData.set_buddys(msg.type, msg.buddys);
		if (GUIManager.FriendPanel != null && GUIManager.FriendPanel.IsShow())
		{
			// The redraw hides the options panel: the window's online poll (every 3 s) leaves it as it was.
			bool opt = GUIManager.FriendPanel.OptPanel.activeSelf;
			GUIManager.FriendPanel.UpdatePanel();
			NGUITools.SetActive(GUIManager.FriendPanel.OptPanel, opt);
		}
		if (msg.type == 1 && GUIManager.MarryPanel != null && GUIManager.MarryPanel._getMarryPage.hiedselect.activeInHierarchy)
			GUIManager.MarryPanel._getMarryPage.reflushFriendComBox(msg.buddys);
	}

	/// <summary>
	/// The player's whole team after each change (tid 0: none now): the team screen and the HUD's
	/// member rows show it; out of a team, the screen's members are cleared.
	/// </summary>
	void OnTeam(s2c_team_mates msg)
	{
		GameDataManager.teamData.set_team(msg.tid, msg.leader, msg.mates);
		if (msg.tid == 0)
			GUIManager.Teampanel.changeAllTeamMate();
		else
		{
			GUIManager.Teampanel.set_teammates(msg.mates);
			GUIManager.Teampanel.SetNowServCopyltpid((int)msg.ltpid);
		}
		ShowTeam();
	}

	/// <summary>
	/// The team's members on the HUD's rows (its team tab's part and team-bonus sprite following), the tower point
	/// guide's and the ready check's rows.
	/// </summary>
	void ShowTeam()
	{
		GUIManager.MainGUIPanel.set_Team_reqs(GameDataManager.teamData.teamdata);
		if (GUIManager.MainGUIPanel.teamtog.value)
			GUIManager.MainGUIPanel.OnClickTeamBtnWithoutLUA();
		GUIManager.MainGUIPanel.ChanegeAutoffSpriteWhenTidChanege(GameDataManager.teamData.team_id > 0);
		GUIManager.TeamConfirm.Set_Team_Confirm(GameDataManager.teamData.teamdata);
		GUIManager.CopyGuidePanel._pointGuide.set_Team_reqs(GameDataManager.teamData.teamdata);
		AllianceChanged();
	}

	/// <summary>
	/// The team or the PK mode changed: the players in view take their relation's name colour at once.
	/// </summary>
	static void AllianceChanged()
	{
		if (GUIManager.headsDisplay != null && RemotePlayerManager.Instance != null)
			GUIManager.headsDisplay.OnAllianceChanged(null);
	}

	/// <summary>
	/// The team's ready check by tp: 1 it starts (the confirmation screen opens), 2 a member is
	/// ready, 3 the leader's answer to the entry, 4 a teammate's or the spouse's position (teleport and follow).
	/// </summary>
	void OnTeamCheck(s2c_create_team_res msg)
	{
		if (msg.tp == 1)
			GUIManager.Teampanel.SetShowCentPly(msg);
		else if (msg.tp == 2)
			GUIManager.TeamConfirm.SendSvreCentPly(msg);
		else if (msg.tp == 4)
		{
			if (!GUIManager.MarryPanel.TransToLover(msg))
				GUIManager.MainGUIPanel.SetChuanAndGen(msg);
		}
		else
			GUIManager.Teampanel.AskTeamBack(msg);
	}

	/// <summary>
	/// A player joined the team (the members get only the newcomer).
	/// </summary>
	void OnAddMate(s2c_add_teammate msg)
	{
		List<team_teammate> mates = GameDataManager.teamData.teamdata;
		mates.RemoveAll(m => m.cid == msg.mate.cid);
		mates.Add(msg.mate);
		GUIManager.Teampanel.add_teammate(msg.mate);
		ShowTeam();
	}

	/// <summary>
	/// A member left the team.
	/// </summary>
	void OnRemoveMate(s2c_rmv_teammate msg)
	{
		GameDataManager.teamData.teamdata.RemoveAll(m => m.cid == msg.cid);
		GUIManager.Teampanel.remove_teammate(msg.cid);
		ShowTeam();
	}

	/// <summary>
	/// A marriage message: lvl 0 is a proposal from cid (the answer page opens), otherwise the
	/// couple (the player is married to cid, wears the ring eqp; the couple page shows the bond).
	/// </summary>
	void OnMarry(s2c_marry_res msg)
	{
		MarryPanel mp = GUIManager.MarryPanel;
		if (msg.lvl == 0)
		{
			mp.AskPage.GetComponent<AskMarry>().Open(msg);
			return;
		}
		PlayerManager.characterInfo.marryid = msg.cid;
		GameDataManager.marryData.set_marryeqp(msg.eqp);
		mp.couple = msg;
		mp.ShowCouple();
	}

	/// <summary>
	/// A mail deleted (tp 1) or its attachments taken (tp 2): the mailbox drops its row or its icon.
	/// </summary>
	void OnMailChange(s2c_mail_change msg)
	{
		if (msg.tp == 1)
			GameDataManager.mailData.on_del_mail(msg.id);
		else
			GameDataManager.mailData.on_get_mail_item(msg.id);
		ShowMailRed(false);
		if (GUIManager.MailPanel == null || !GUIManager.MailPanel.IsShow())
			return;
		if (msg.tp == 1)
			GUIManager.MailPanel.DelMail(msg.id);
		else
			GUIManager.MailPanel.getMailItem(msg.id);
	}

	/// <summary>
	/// What is left to buy today of the limited shop items; an open shop (the guild's too) shows the new counts.
	/// </summary>
	void OnShopDayItems(s2c_shop_day_itm_res msg)
	{
		for (int i = 0; i < msg.itms.Count; i++)
			GameDataManager.playerFunData.set_left_can_buy(msg.itms[i].tpid, (int)msg.itms[i].mktp, msg.itms[i].left);
		GUIManager.PadShop.RefreshShopData();
		if (GUIManager.ClanPanel.shopPage.activeInHierarchy)
			GUIManager.ClanPanel.RefreshShop();
	}

	void OnMoney(s2c_money_change msg)
	{
		RoleInfo me = PlayerManager.characterInfo;
		me.gold = msg.gold;
		me.yb = msg.yb;
		me.bndyb = msg.bndyb;
		me.OnMoneyChange();
	}

	/// <summary>
	/// Items that came into the bag, and new counts of ones in it (0: it left the bag).
	/// </summary>
	void OnBagChange(s2c_bag_change msg)
	{
		if (msg.add != null && msg.add.Count > 0)
		{
			PlayerManager.bagPacks.AddItems(msg.add);
			ShowItemNotices(msg.add);
		}
		if (msg.mod != null)
		{
			for (int i = 0; i < msg.mod.Count; i++)
				PlayerManager.bagPacks.ModItemCnt(msg.mod[i].id, msg.mod[i].cnt);
		}
	}

	/// <summary>
	/// New items whose item config names a corner notice (sister: "item" uses one, "batchuse" a
	/// chosen count) are offered in the corner tip, one at a time.
	/// </summary>
	void ShowItemNotices(List<ItemInfo> items)
	{
		List<SisterNoticeData> notices = new List<SisterNoticeData>();
		for (int i = 0; i < items.Count; i++)
		{
			BagItem item = PlayerManager.bagPacks.BagItemPackIndexs[items[i].id];
			string type = item.GetBaseItemTempValue("sister")._str;
			if (!string.IsNullOrEmpty(type))
				notices.Add(new SisterNoticeData { data = item, type = type, label = "use" });
		}
		if (notices.Count > 0 && UIToolTipManager.Instance != null)
			UIToolTipManager.Instance.ShowRightBottonTip(notices, true);
	}

	/// <summary>
	/// Unread mail lights the main screen's mail red point; a box that arrives with unread mail
	/// also shows the mail's bottom tip (once), which opens the mailbox.
	/// </summary>
	void ShowMailRed(bool tip)
	{
		if (GUIManager.MainGUIPanel == null || GUIManager.MailPanel == null)
			return;
		bool unread = GUIManager.MailPanel.checkMailRed();
		GUIManager.MainGUIPanel.RedBack(unread, 2);
		if (unread && tip)
			GUIManager.MainGUIPanel.NeedShowMail();
	}

	void OnMail(s2c_get_mail msg)
	{
		GameDataManager.mailData.on_get_mail(msg);
		ShowMailRed(false);
		if (GUIManager.MailPanel != null && GUIManager.MailPanel.gameObject.activeInHierarchy)
			GUIManager.MailPanel.UpdateMail(msg);
	}

	/// <summary>
	/// The lines go to the screen that asked: the map's line list or the system screen's.
	/// </summary>
	void OnLines(s2c_line_info_res msg)
	{
		if (GUIManager.MapPanel != null && GUIManager.MapPanel.gameObject.activeInHierarchy)
			GUIManager.MapPanel.line_info_res(msg);
		if (GUIManager.SystemPanel != null && GUIManager.SystemPanel.gameObject.activeInHierarchy)
			GUIManager.SystemPanel.line_info_res(msg);
	}

	/// <summary>
	/// Asks to go through the portal to map gto; the server answers with s2c_ret_map_change.
	/// </summary>
	public void reqChangeMap(uint gto)
	{
		c2s_begin_change_map req = new c2s_begin_change_map();
		req.gto = gto;
		NetworkManager.ClientHandle.Send(req);
	}

	public void SetFunRefresh(Action fn)
	{
		funRefresh = fn;
	}

	/// <summary>
	/// Entering a level (its guide opens) or leaving it (ltpid 0: the guide and the result close, the
	/// main screen shows; a tower result's next floor button enters the next floor).
	/// </summary>
	void OnLevel(s2c_enter_lvl_res msg)
	{
		if (msg.ltpid == 0)
		{
			// Left through a tower result's next floor button: on to that floor.
			if (GUIManager.CopyEndPanel.LeaveTo())
			{
				GUIManager.CopyEndPanel.SetToNext(false);
				GUIManager.pad_CopyMap.OnClickTower();
			}
			GameDataManager.levelData.on_leave_level();
			// The level's drops picked up were listed in its settlement.
			GUIManager.CopyEndPanel._allDropItem.Clear();
			GUIManager.CopyGuidePanel.ShowPad(false);
			GUIManager.CopyEndPanel.ShowPad(false);
			// The result page hid the main screen; back in the world it shows again.
			GUIManager.MainGUIPanel.ShowPad(true);
			return;
		}
		GameDataManager.levelData.on_enter_level(msg.ltpid, msg.llid, msg.diff, msg.end_tm);
		GUIManager.CopyGuidePanel.OnEnterLevel(GameDataManager.levelData.get_curr_lvl_info());
	}

	/// <summary>
	/// A level's entries left today and best score: the level data keeps them, and the entry gate
	/// reads the entries per difficulty (free_cnt free, cnt bought ones left).
	/// </summary>
	void OnLevelCnt(s2c_lvl_cnt msg)
	{
		GameDataManager.levelData.set_lvl_cnt(msg.ltpid, msg.residue, msg.canbuy, msg.score);
		Cross.Variant conf = LoadConfigManager.svrLevelConfig.get_level_data(msg.ltpid);
		if (conf == null || conf["diff_lvl"] == null)
			return;
		foreach (Cross.Variant d in conf["diff_lvl"]._arr)
			GameDataManager.playerEnterData.set_level_cnt(msg.ltpid, d["lv"]._int, APP.createGroup("free_cnt", msg.residue, "cnt", msg.canbuy));
	}

	/// <summary>
	/// Things collected in a level: the level data keeps the count, the treasure guide shows it.
	/// </summary>
	void OnCollect(s2c_collect_res msg)
	{
		Cross.Variant cnt = APP.createGroup("ltpid", msg.ltpid, "collect_cnt", msg.collect_cnt);
		GameDataManager.levelData.set_collect_cnt(msg.ltpid, cnt);
		GUIManager.CopyGuidePanel._treasureGuide.OnCollectInlvl(cnt);
	}
}
