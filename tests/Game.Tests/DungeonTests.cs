using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using NetSocket;
using NetSocket.Request;
using ServerStandIn;
using UnityEngine;
using Xunit;

[FreshGame]
public class DungeonTests
{
	// Entering a dungeon: the day's free entries count down with each entry, the next one is
	// bought with gems; a dungeon whose cost item the player lacks is refused with the game's
	// error tip and the player stays where they were.
	[Fact]
	public void EntriesCountDownThenCostGemsAndAMissingCostItemIsRefused()
	{
		using (Online o = new Online("delver", 20))
		{
			if (MapManager.Instance == null)
				new GameObject("MapManager").AddComponent<MapManager>();
			LevelData lvl = GameDataManager.levelData;
			lvl.enter_scritp(101, 0, 1, false, 0, false, 0);
			Online.Pump(() => lvl.in_level);
			Assert.Equal(101u, lvl.get_curr_lvl_info().ltpid);
			Assert.Equal(1, lvl.get_lvl_residue_cnt(101));
			lvl.enter_scritp(101, 0, 1, false, 0, false, 0);
			Online.Pump(() => lvl.get_lvl_residue_cnt(101) == 0);
			Assert.Equal(100, PlayerManager.characterInfo.yb);
			lvl.enter_scritp(101, 0, 1, false, 0, false, 0);
			Online.Pump(() => PlayerManager.characterInfo.yb == 90);
			Assert.Equal(90, PlayerManager.characterInfo.yb);

			lvl.enter_scritp(102, 0, 1, false, 0, false, 0);
			Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.gameObject.activeSelf);
			Assert.Equal(SystemManager.database.GetLanguagePark("ServerErrorCode", GameSide.ERR_LEVEL.ToString()), UIToolTipManager.Instance.ToolPopTip.labMsg.text);
			Assert.Equal(101u, lvl.get_curr_lvl_info().ltpid);
		}
	}

	static Online SignIn(string name, ushort lvl = 20, uint carr = 1)
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		Online o = new Online(name, lvl, carr);
		GameObject managers = new GameObject("MapManager");
		managers.AddComponent<MapManager>();
		managers.AddComponent<LuaPanelManager>();
		return o;
	}

	static void Click(GameObject parent, string button)
	{
		EventDelegate.Execute(parent.transform.Find(button).GetComponent<UIButton>().onClick);
	}

	/// <summary>
	/// Enters level ltpid (or the way enter goes) and kills its monsters (as they entered the zone)
	/// with the first skill.
	/// </summary>
	static void EnterAndClear(uint ltpid, System.Action enter = null)
	{
		List<monstersC> mons = new List<monstersC>();
		System.Action<Iclient_requst> zone = MessageHandler.handlers[new s2c_monster_enter_zone().msg_type_];
		// The level's (not the town's of a leave on the way).
		MessageHandler.handlers[new s2c_monster_enter_zone().msg_type_] = m => { if (GameDataManager.levelData.in_level) mons.AddRange(((s2c_monster_enter_zone)m).monsters); zone(m); };
		if (enter != null)
			enter();
		else
			GameDataManager.levelData.enter_scritp(ltpid, 0, 1, false, 0, false, 0);
		Online.Pump(() => mons.Count > 0);
		foreach (monstersC m in mons)
		{
			for (int i = 0; i < 2; i++)
			{
				c2s_cast_target_skill cast = new c2s_cast_target_skill();
				cast.sid = 101;
				cast.to_iid = m.iid;
				NetworkManager.ClientHandle.Send(cast);
			}
		}
	}

	// Inside a battle level its guide shows the time left, the players the server counts, the
	// level's drops (in their quality's frame) and its first stage (the level's time triggers); its exit shows the settlement popup, whose exit leaves the level;
	// entered again, its drop slots are made anew.
	[Fact]
	public void TheBattleGuideShowsInsideAndItsExitLeavesThroughTheSettlement()
	{
		using (Online o = SignIn("guided"))
		{
			ShopTests.Configs(o);
			CopyGuidePanel g = GUIManager.CopyGuidePanel;
			GameDataManager.levelData.enter_scritp(101, 0, 1, false, 0, false, 0);
			Assert.True(Online.Pump(() => g._battleGuide.personNum.text == "1"));
			Assert.True(g.IsShow() && g.Battle.activeInHierarchy);
			Assert.Matches("^00:(10:00|09:..)$", g._battleGuide.timeLabel.text);
			// The drop (10001) in its quality's frame (items.xml qual 1).
			Assert.Equal("qual_1", g._battleGuide.ItemParent.GetChild(0).GetComponent<GuiBagItem>().frame.spriteName);
			Assert.True(Online.Pump(() => g._battleGuide.topTip.spriteName == "battle_1"));
			Assert.Equal(SystemManager.database.GetLanguagePark("kmtrig_info", "stage_1"), g._battleGuide.stuas.text);

			Click(g._battleGuide.gameObject, "btn_exit");
			ToolSettlementTip tip = UIToolTipManager.Instance.Toolsettlementtip;
			Assert.True(tip.gameObject.activeSelf);
			Assert.Equal("획득경험치：0\n\n", tip.contentLabel.text);
			Click(tip.gameObject, "btn_exit");
			Assert.True(Online.Pump(() => !GameDataManager.levelData.in_level));
			Assert.False(g.IsShow());

			// Entered again, the guide shows its two drop slots alone, not beside the first entry's.
			GameDataManager.levelData.enter_scritp(101, 0, 1, false, 0, false, 0);
			Assert.True(Online.Pump(() => g.IsShow()));
			Assert.Equal(2, g._battleGuide.ItemParent.childCount);
		}
	}

	// Clearing a team dungeon (the general config's zuduilevel) alone: the result is the team page, no
	// member rows, the three stars of the quickest time and its clear time; its exit leaves the level.
	[Fact]
	public void ClearingATeamDungeonAloneShowsTheTeamPage()
	{
		using (Online o = SignIn("victor"))
		{
			CopyEndPanel end = GUIManager.CopyEndPanel;
			EnterAndClear(101);
			Assert.True(Online.Pump(() => end.IsShow()));
			Assert.True(end.ZuDuiPage.activeSelf && !end.SimplePage.activeSelf);
			Assert.DoesNotContain(end.TeamPlayerItems, r => r.ShowMsg.activeSelf);
			foreach (UISprite star in end.TeamStarParent.GetComponentsInChildren<UISprite>())
				Assert.Equal("星星", star.spriteName);
			Assert.Matches("^클리어시간：00:00:0.$", end.utilityTiem.text);
			Assert.False(GUIManager.CopyGuidePanel.IsShow());
			Click(end.ZuDuiPage, "btn_exit");
			Assert.True(Online.Pump(() => !GameDataManager.levelData.in_level));
		}
	}

	// The gem cave, the team screen's other team dungeon, takes its cost item (the tower chapter's sweep reward
	// to a woman): entered with it (the item spent), its guide shown, its monsters cleared, the result is the team page.
	[Fact]
	public void TheGemCaveEnteredWithItsCostItemEndsOnTheTeamPage()
	{
		using (Online o = SignIn("gemma", 20, 4))
		{
			CopyEndPanel end = GUIManager.CopyEndPanel;
			Pad_CopyMap map = GUIManager.pad_CopyMap;
			EnterAndClear(104);
			Assert.True(Online.Pump(() => end.IsShow()));
			map.ShowPad(true);
			Click(map.gameObject, "btn_sweep");
			EventDelegate.Execute(map.nineSweepPanel.ChilidList.GetChild(0).GetComponent<SweepPrefab>().sweepBtn.GetComponent<UIButton>().onClick);
			Assert.True(Online.Pump(() => map.towerReceiveAwd.gameObject.activeSelf));
			Click(map.towerReceiveAwd.gameObject, "btn_close");
			Assert.True(Online.Pump(() => PlayerManager.bagPacks.pkg_get_item_count_bytpid(10003) == 1));
			map.ShowPad(false);
			EventDelegate.Execute(end.TowerlevelBtn.GetComponent<UIButton>().onClick);
			Assert.True(Online.Pump(() => !GameDataManager.levelData.in_level));

			// Inside, the battle guide with the level's first stage, as the wolf den's.
			CopyGuidePanel g = GUIManager.CopyGuidePanel;
			EnterAndClear(102, () =>
			{
				GameDataManager.levelData.enter_scritp(102, 0, 1, false, 0, false, 0);
				Assert.True(Online.Pump(() => g.Battle.activeInHierarchy && g._battleGuide.topTip.spriteName == "battle_1"));
			});
			Assert.True(Online.Pump(() => end.IsShow() && end.ZuDuiPage.activeSelf));
			Assert.Equal(0u, PlayerManager.bagPacks.pkg_get_item_count_bytpid(10003));
			Click(end.ZuDuiPage, "btn_exit");
			Assert.True(Online.Pump(() => !GameDataManager.levelData.in_level));
		}
	}

	// Clearing a level quickly: the result's simple page lights every star and shows the
	// quickest time's reward (exp, gold and an item), no blank slot template; its exit leaves
	// the level, back to the main screen, where the copy map's card of the level shows its three stars.
	[Fact]
	public void ClearingALevelQuicklyShowsThreeStarsAndItsReward()
	{
		using (Online o = SignIn("swift"))
		{
			CopyEndPanel end = GUIManager.CopyEndPanel;
			EnterAndClear(103);
			Assert.True(Online.Pump(() => end.IsShow()));
			Assert.True(end.SimplePage.activeSelf);
			Assert.False(end.templateBg.gameObject.activeInHierarchy);
			Assert.Equal("战斗胜利", end.WinLoseSp.spriteName);
			foreach (UISprite star in end.starParent.GetComponentsInChildren<UISprite>())
				Assert.Equal("星星", star.spriteName);
			Assert.Equal(3, end.bagitems.Length);
			Click(end.SimplePage, "btn_exit");
			Assert.True(Online.Pump(() => !GameDataManager.levelData.in_level));
			Assert.True(Online.Pump(() => GUIManager.MainGUIPanel.IsShow()));
			Assert.False(end.IsShow());

			// The copy map's card of the level shows it passed, with its three stars.
			Assert.True(Online.Pump(() => GameDataManager.levelData.get_lvl_score(103) == 3));
			GUIManager.pad_CopyMap.ShowPad(true);
			TemCardCtr card = GUIManager.pad_CopyMap.cardList.Find("103").GetComponent<TemCardCtr>();
			Assert.All(card.Stars, s => Assert.Equal("星星2", s.spriteName));
		}
	}

	// The copy map: a card a single-player level, locked below its level; the first open one is
	// chosen (the chosen level's title, unlocked); a locked one chosen is not entered; choosing
	// another card and entering enters it. Its close closes it; opened again it enters.
	[Fact]
	public void TheCopyMapCardsChooseAndEnterALevel()
	{
		using (Online o = SignIn("mapper", 5))
		{
			Pad_CopyMap map = GUIManager.pad_CopyMap;
			map.ShowPad(true);
			Click(map.gameObject, "btn_close");
			Assert.False(map.gameObject.activeSelf);
			Assert.DoesNotContain(map, PadBase.activePadBaseList);
			map.ShowPad(true);
			TemCardCtr[] cards = map.cardList.GetComponentsInChildren<TemCardCtr>();
			Assert.Equal(5, cards.Length);
			Assert.True(cards[1].Tips.activeSelf);
			Assert.False(cards[0].Tips.activeSelf);
			Assert.Equal(cards[0].UpText.text, map.downTitle.text);
			Assert.False(map.downLock.activeSelf);
			Assert.Equal("300", cards[2]._award1.text);

			// A locked card chosen: its enter stops at the lock (no entry, no buy tip for its cost).
			EventDelegate.Execute(cards[1].GetComponent<UIButton>().onClick);
			Assert.True(map.downLock.activeSelf);
			Click(map.gameObject, "btn_enter");
			Assert.False(UIToolTipManager.Instance.ToolTipShop.gameObject.activeSelf);
			EventDelegate.Execute(cards[2].GetComponent<UIButton>().onClick);
			Click(map.gameObject, "btn_enter");
			Assert.True(Online.Pump(() => GameDataManager.levelData.in_level));
			Assert.Equal(103u, GameDataManager.levelData.get_curr_lvl_info().ltpid);
		}
	}

	// The tower: its floors from the first, the next to play selected (its name, "1/3층", its
	// drops); the first floor's guide is the treasure hunt's, the third's the point guide; a floor
	// won shows the tower result with the floor's reward, and its next floor button leaves and
	// enters the next floor, which the tower, hidden while the player is in the level, then
	// selects (the server keeps it): floor 1, 2, 3; the sweep list's chapter row offers the floors
	// passed: its sweep takes the day's free reset and shows the chapter's reward, which the
	// popup's close claims into the bag.
	[Fact]
	public void TheTowerGoesUpAFloorFromItsResult()
	{
		using (Online o = SignIn("climber"))
		{
			Pad_CopyMap map = GUIManager.pad_CopyMap;
			NineContent nine = map._NineContent;
			map.ShowPad(true);
			Assert.Equal(SystemManager.database.GetLanguagePark("levelName", "104"), nine.FatherPos.GetChild(0).GetChild(3).GetComponent<UILabel>().text);
			Assert.False(nine.FatherPos.GetChild(3).gameObject.activeSelf);
			Assert.Equal("1/3층", nine.CarAnnMax.text);
			Assert.Equal("1", nine.IndexLevel.spriteName);
			Assert.Equal("무료 1회", nine.ResetCnt.text);

			map.ShowPad(false);
			EnterAndClear(104);
			CopyEndPanel end = GUIManager.CopyEndPanel;
			Assert.True(Online.Pump(() => end.IsShow()));
			Assert.True(end.TowerPage.activeSelf && end.TowerToNextBtn.activeSelf);
			Assert.True(GUIManager.CopyGuidePanel._getTreasureGuide.gameObject.activeSelf);
			Assert.Equal(10001u, end.TowerItemsParent.GetChild(0).GetComponent<GuiBagItem>().bagItem.info.tpid);
			Assert.True(Online.Pump(() => GameDataManager.levelData.get_lvlmis_data().floor == 2));
			Assert.Equal("2/3층", nine.CarAnnMax.text);
			EnterAndClear(105, () => EventDelegate.Execute(end.TowerToNextBtn.GetComponent<UIButton>().onClick));
			Assert.True(Online.Pump(() => GameDataManager.levelData.current_lvl == 105));
			Assert.True(Online.Pump(() => GameDataManager.levelData.get_lvlmis_data().floor == 3 && end.IsShow()));
			EventDelegate.Execute(end.TowerToNextBtn.GetComponent<UIButton>().onClick);
			Assert.True(Online.Pump(() => GameDataManager.levelData.current_lvl == 108));
			Assert.True(Online.Pump(() => GUIManager.CopyGuidePanel._pointGuide.gameObject.activeInHierarchy));

			// The sweep list: the first chapter's row, swept up to the floors passed.
			map.ShowPad(true);
			Click(map.gameObject, "btn_sweep");
			SweepPrefab row = map.nineSweepPanel.ChilidList.GetChild(0).GetComponent<SweepPrefab>();
			Assert.Equal(DebugTrace.Printf(SystemManager.database.GetLanguagePark("multiLvlInfo", "canSweep"), "2"), row.desc.text);
			Assert.True(row.sweepBtn.activeSelf);
			uint awd = PlayerManager.characterInfo.sex == 0 ? 10001u : 10003u, had = PlayerManager.bagPacks.pkg_get_item_count_bytpid(awd);
			EventDelegate.Execute(row.sweepBtn.GetComponent<UIButton>().onClick);
			Assert.True(Online.Pump(() => map.towerReceiveAwd.gameObject.activeSelf && map.nineSweepPanel.Freecnt.text == "무료 0회"));
			Click(map.towerReceiveAwd.gameObject, "btn_close");
			Assert.True(Online.Pump(() => PlayerManager.bagPacks.pkg_get_item_count_bytpid(awd) == had + 1));
		}
	}

	// The top floor won (the server's next floor lies past the top): the finished tower shows its
	// top floor (3/3층, its chapter), and its enter enters that floor again.
	[Fact]
	public void TheFinishedTowerShowsItsTopFloor()
	{
		using (Online o = SignIn("topper"))
		{
			Pad_CopyMap map = GUIManager.pad_CopyMap;
			EnterAndClear(108);
			ToolSettlementTip tip = UIToolTipManager.Instance.Toolsettlementtip;
			Assert.True(Online.Pump(() => GameDataManager.levelData.get_lvlmis_data().floor == 4 && tip.gameObject.activeSelf));
			Click(tip.gameObject, "btn_exit");
			Assert.True(Online.Pump(() => !GameDataManager.levelData.in_level));
			map.ShowPad(true);
			Assert.Equal("3/3층", map._NineContent.CarAnnMax.text);
			Assert.Equal("1", map._NineContent.IndexLevel.spriteName);
			Click(map.gameObject, "btn_tower");
			Assert.True(Online.Pump(() => GameDataManager.levelData.in_level && GameDataManager.levelData.current_lvl == 108));
		}
	}

	// The tower page shows the player's model: none while the first floor is selected;
	// once floor 1 is won, on floor 1's stand below the selected floor 2.
	[Fact]
	public void TheTowerShowsThePlayersModelBelowTheSelectedFloor()
	{
		using (Online o = SignIn("stander"))
		{
			Pad_CopyMap map = GUIManager.pad_CopyMap;
			NineContent nine = map._NineContent;
			map.ShowPad(true);
			Assert.False(nine.ModelTrans.gameObject.activeInHierarchy);
			map.ShowPad(false);
			EnterAndClear(104);
			Assert.True(Online.Pump(() => GameDataManager.levelData.get_lvlmis_data().floor == 2));
			map.ShowPad(true);
			Assert.True(Online.Pump(() => nine.ModelTrans.transform.childCount == 1));
			Assert.Same(nine.FatherPos.GetChild(0).GetChild(2), nine.ModelTrans.transform.parent);
			Assert.True(nine.ModelTrans.transform.GetChild(0).gameObject.activeInHierarchy);
		}
	}

	// The tower's point guide (floor 3): its level tab on at first (the level's part, not the team's);
	// its team tab shows noTeam out of a team; in a team its rows get the members, the leader first,
	// and a member's row its bar (follow, kick, hand over); the kick, confirmed, empties that row.
	[Fact]
	public void ThePointGuidesTabsAndTeamRows()
	{
		using (Online o = SignIn("pointer"))
		{
			PointGuide g = GUIManager.CopyGuidePanel._pointGuide;
			GameDataManager.levelData.enter_scritp(108, 0, 1, false, 0, false, 0);
			Assert.True(Online.Pump(() => g.gameObject.activeInHierarchy));
			Online.Pump(() => false, 100);
			Assert.True(g.level.activeSelf);
			Assert.False(g.team.activeSelf);
			UICamera.Tap(g.transform.Find("teamtoggle").gameObject);
			Assert.True(g.team.activeSelf && g.noTeam.activeSelf);
			Assert.False(g.level.activeSelf || g.hasTeam.activeSelf);

			o.Peer("ned", 20, new List<Iclient_requst>());
			TeamTests.TeamWithMember(o, 101);
			Assert.True(g.hasTeam.activeSelf && !g.noTeam.activeSelf);
			Assert.Equal("ned", g.hasTeamList[1].PlayerName.text);
			Online.Pump(() => false, 100);
			UICamera.Tap(g.hasTeamList[1].bg);
			Assert.True(g.arrBtnGo.activeSelf);
			Assert.Equal(new[] { true, false, true, true, false, false, false }, System.Array.ConvertAll(g.ArrButton, b => b.activeSelf));
			UICamera.Tap(g.ArrButton[2]);
			UICamera.Tap(UIToolTipManager.Instance.ToolDialogTip.queding);
			Assert.True(Online.Pump(() => g.hasTeamList[1].data == null));
		}
	}

	// Inside a treasure level its guide counts the chests collected of the level's collect_cnt
	// and lists the chests ready to open; each one collected counts up; a row tapped in the chest
	// area tells to touch the chest.
	[Fact]
	public void TheTreasureGuideCountsTheChestsCollected()
	{
		using (Online o = SignIn("seeker"))
		{
			List<monstersC> mons = new List<monstersC>();
			System.Action<Iclient_requst> zone = MessageHandler.handlers[new s2c_monster_enter_zone().msg_type_];
			MessageHandler.handlers[new s2c_monster_enter_zone().msg_type_] = m => { mons.AddRange(((s2c_monster_enter_zone)m).monsters); zone(m); };
			TreasureGuide t = GUIManager.CopyGuidePanel._treasureGuide;
			GameDataManager.levelData.enter_scritp(106, 0, 1, false, 0, false, 0);
			Assert.True(Online.Pump(() => mons.Count == 2 && t.Items[0].status.text != ""));
			Assert.True(GUIManager.CopyGuidePanel.Treasure.activeInHierarchy);
			Assert.Equal("0/2", t.countLabel.text);
			Assert.Equal(SystemManager.database.GetLanguagePark("monName", "3001"), t.Items[0].name.text);
			Assert.Equal("[00ff00]새로고침", t.Items[0].status.text);

			c2s_collect_itm col = new c2s_collect_itm();
			col.to_iid = mons[0].iid;
			NetworkManager.ClientHandle.Send(col);
			Assert.True(Online.Pump(() => t.countLabel.text == "1/2"));

			// A chest row tapped by the player standing in the map's chest area (colarea) tells to
			// touch the chest.
			PlayController player = new GameObject("Player").AddComponent<PlayController>();
			player.CacheTrans = player.transform;
			player.IsInitial = player.isModelSpawnedOver = true;
			player.transform.position = new Vector3(50f, 0f, 50f);
			UIEventListener.Get(t.Items[0].name.gameObject).onClick(t.Items[0].name.gameObject);
			Assert.Equal("상자를 터치하여 보상을 획득하세요", UIToolTipManager.Instance.ToolPopTip.labMsg.text);
		}
	}

	// The vault's entrance (where the server puts the player) lies outside its chest area: a chest
	// row tapped there sets the player walking over the vault's map (as the map change loads it)
	// to a place inside the area.
	[Fact]
	public void AChestTappedAtTheVaultsEntranceWalksThePlayerIntoItsArea()
	{
		using (Online o = SignIn("looter"))
		{
			s2c_ret_map_change entry = null;
			MessageHandler.handlers[new s2c_ret_map_change().msg_type_] = m => entry = (s2c_ret_map_change)m;
			TreasureGuide t = GUIManager.CopyGuidePanel._treasureGuide;
			GameDataManager.levelData.enter_scritp(106, 0, 1, false, 0, false, 0);
			Assert.True(Online.Pump(() => entry != null && t.Items[0].status.text != ""));
			Directory.CreateDirectory(DLManager.LocalAssetsPath);
			File.WriteAllBytes(DLManager.LocalAssetsPath + "map3.cxml", ConfigBuilder.BuildMap(File.ReadAllBytes(Path.Combine(o.srv.DataDir, "maps.xml")), 3));
			LoadConfigManager.svrMapConfig.LoadMapConfig(3);
			MapManager.Instance.OnChangeMap(entry);
			PlayController player = new GameObject("Player").AddComponent<PlayController>();
			player.CacheTrans = player.transform;
			player.MainObject = player.gameObject;
			player.IsInitial = player.isModelSpawnedOver = true;
			player.components.aiMgr = player.gameObject.AddComponent<AImgr>();
			player.components.aiMgr.SetInst(player);
			player.components.locomotor = player.gameObject.AddComponent<Locomotor>();
			player.components.locomotor.SetEntityScript(player);
			player.AnimState = player.gameObject.AddComponent<Nordarix.AnimStateHelper>();
			player.components.attr = new Nordarix.AttributeInfo(player);
			player.components.attr.SetPlayerAttribValue(PlayerManager.characterInfo);
			player.transform.position = APP.GetGamePos(new Vector3(entry.x, 0f, entry.y));
			UIEventListener.Get(t.Items[0].name.gameObject).onClick(t.Items[0].name.gameObject);
			Assert.Equal(ObjectState.Run, player.ObState);
			Assert.True(Online.Pump(() => !player.components.aiMgr.HasRoute(), 20000));
			Vector3 at = player.transform.position;
			Assert.True(at.x >= 40 && at.x <= 60 && at.z >= 40 && at.z <= 60, "player at " + at);
		}
	}

	// Inside the wedding hall its guide names the boss that entered and the bosses' progress
	// (first of two); its exit asks first, then leaves.
	[Fact]
	public void TheWeddingGuideFollowsItsBosses()
	{
		using (Online o = SignIn("bride"))
		{
			MarryGuide g = GUIManager.CopyGuidePanel._marryGuide;
			GameDataManager.levelData.enter_scritp(107, 0, 1, false, 0, false, 0);
			Assert.True(Online.Pump(() => g.CurProgress.text == "[2c7400]0/2"));
			Assert.True(GUIManager.CopyGuidePanel.Marry.activeInHierarchy);
			Assert.Equal(SystemManager.database.GetLanguagePark("monName", "2001"), g.BossName.text);

			Click(g.gameObject, "btn_exit");
			UIEventListener.Get(UIToolTipManager.Instance.ToolDialogTip.queding).onClick(UIToolTipManager.Instance.ToolDialogTip.queding);
			Assert.True(Online.Pump(() => !GameDataManager.levelData.in_level));
		}
	}

	// A monster the server announces takes its place in the world (its model, its name, its hp from
	// the server's monster config, its line) among the units skills target; a skill cast at it lowers
	// its hp by the server's hp change, whose damage floats over it, and the kill fells it and then
	// takes it out of view.
	[Fact]
	public void AnnouncedMonstersAreSpawnedHitAndKilled()
	{
		using (Online o = SignIn("hunter"))
		{
			new GameObject("PlayerManager").AddComponent<PlayerManager>();
			// The map entry (the start's, not built here) gives the iid the server gives its first
			// player, whose hits float their damage.
			PlayerManager.characterInfo.iid = 1;
			// The head texts' pool, as the start makes it (cloned from the prefab once awake).
			GameObject texts = new GameObject("HeadTextEffectManager");
			texts.SetActive(false);
			texts.AddComponent<HeadTextEffectManager>().HudTextPrefab.AddComponent<HeadTextDisplay>();
			texts.SetActive(true);
			// The monster config, as the login loads it (get_mons).
			LoadConfigManager.svrMonsterConfig.LoadMonsterConfig(ConfigBuilder.BuildCxml(System.IO.File.ReadAllBytes(System.IO.Path.Combine(o.srv.DataDir, "mons.xml"))));
			List<monstersC> mons = new List<monstersC>();
			System.Action<Iclient_requst> zone = MessageHandler.handlers[new s2c_monster_enter_zone().msg_type_];
			MessageHandler.handlers[new s2c_monster_enter_zone().msg_type_] = m => { mons.AddRange(((s2c_monster_enter_zone)m).monsters); zone(m); };
			GameDataManager.levelData.enter_scritp(101, 0, 1, false, 0, false, 0);
			Dictionary<uint, MonsterController> inView = MonsterManager.Instance.MonsterControllers;
			Assert.True(Online.Pump(() => mons.Count == 2 && inView.ContainsKey(mons[0].iid) && inView.ContainsKey(mons[1].iid)));
			MonsterController wolf = inView[mons[0].iid];
			Assert.True(wolf.IsValid() && wolf.CoreModel != null);
			Assert.Equal("Wolf", wolf.Name);
			Assert.Equal(100, wolf.components.health.currenthp);
			Assert.Same(wolf, PlayerManager.Instance.Recipients[wolf.IID]);
			// The wolf says its line of the monster speech table.
			Assert.True(wolf.Cantalk);
			Assert.Equal("Grr!", GUIManager.headsDisplay.monsterSpeak.text);

			c2s_cast_target_skill cast = new c2s_cast_target_skill();
			cast.sid = 101;
			cast.to_iid = wolf.IID;
			NetworkManager.ClientHandle.Send(cast);
			Assert.True(Online.Pump(() => wolf.components.health.currenthp == 40));
			// The hit's damage floats up from the wolf.
			Assert.Equal("-60", HeadTextEffectManager.GetHeadTextDisplayByPlayerId(wolf.GUID).hudText.entries[0].text);
			NetworkManager.ClientHandle.Send(cast);
			Assert.True(Online.Pump(() => wolf.isDead()));
			Assert.True(Online.Pump(() => !inView.ContainsKey(mons[0].iid)));
			Assert.False(PlayerManager.Instance.Recipients.ContainsKey(mons[0].iid));
			Assert.True(inView[mons[1].iid].IsValid());
		}
	}

	// The camp war (its time window widened on the stand-in for the test) shows the battle guide
	// inside: the players the server counts and the time left; its exit leaves through the settlement.
	[Fact]
	public void TheCampWarShowsTheBattleGuideAndItsExitLeaves()
	{
		using (Online o = SignIn("marshal", 30))
		{
			GameSide game = (GameSide)typeof(StandInServer).GetField("game", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o.srv);
			game.Conf("level", "//lvl[@tpid='501']/tmchk/dtb").SetAttribute("h", "0");
			game.Conf("level", "//lvl[@tpid='501']/tmchk/dtb").SetAttribute("min", "0");
			game.Conf("level", "//lvl[@tpid='501']/tmchk/dte").SetAttribute("h", "24");
			CopyGuidePanel g = GUIManager.CopyGuidePanel;
			GameDataManager.levelData.enter_scritp(501, 0, 1, false, 0, false, 0);
			Assert.True(Online.Pump(() => g._battleGuide.personNum.text == "1"));
			Assert.True(g.IsShow() && g.Battle.activeInHierarchy);
			Assert.Matches("^00:(10:00|09:..)$", g._battleGuide.timeLabel.text);
			Click(g._battleGuide.gameObject, "btn_exit");
			Click(UIToolTipManager.Instance.Toolsettlementtip.gameObject, "btn_exit");
			Assert.True(Online.Pump(() => !GameDataManager.levelData.in_level));
		}
	}

	// A level's result shows its own page's parts only: the simple page its stars, rewards and time,
	// none of the tower's or the team's; the point guide's wait text stands with its wait (none here).
	[Fact]
	public void EachResultPageAndGuideShowsItsOwnParts()
	{
		using (Online o = SignIn("pager"))
		{
			PointGuide g = GUIManager.CopyGuidePanel._pointGuide;
			GameDataManager.levelData.enter_scritp(108, 0, 1, false, 0, false, 0);
			Assert.True(Online.Pump(() => g.gameObject.activeInHierarchy));
			Assert.False(g.waitleftTime.gameObject.activeInHierarchy || g.waitTips.gameObject.activeInHierarchy);
			CopyEndPanel end = GUIManager.CopyEndPanel;
			EnterAndClear(103);
			Assert.True(Online.Pump(() => end.IsShow()));
			Assert.True(end.starParent.activeInHierarchy && end.RemainTime.gameObject.activeInHierarchy);
			foreach (Component part in new Component[] { end.WinOrLose, end.TowerlevelBtn.transform, end.TowerItemsParent, end.failLabel, end.utilityTiem, end.plyLv })
				Assert.False(part.gameObject.activeInHierarchy, part.name);
		}
	}

	// The tower result's next floor leaves to town and goes straight on to the floor (the second map
	// change begun while the first runs): a player and a monster the town announced are not shown
	// on the floor, the floor's monster is.
	[Fact]
	public void NobodyOfTheTownStandsOnTheNextFloor()
	{
		using (Online o = SignIn("nim"))
		{
			new GameObject("PlayerManager").AddComponent<PlayerManager>();
			LoadConfigManager.svrMonsterConfig.LoadMonsterConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(o.srv.DataDir, "mons.xml"))));
			Record.Exception(() => PlayScene.Receive(new s2c_ret_map_change { mapid = 1, x = 5000, y = 5000 }));
			SystemManager.IsChangingMap = true;
			PlayScene.Receive(new s2c_player_enter_zone { players = new List<playersC> { new playersC { iid = 801, cid = 9, name = "lux", carr = 1, x = 3700, y = 3700 } } });
			PlayScene.Receive(new s2c_monster_enter_zone { monsters = new List<monstersC> { new monstersC { mid = 2001, iid = 802, x = 5200, y = 5200 } } });
			Record.Exception(() => PlayScene.Receive(new s2c_ret_map_change { mapid = 3, x = 500, y = 500 }));
			SystemManager.IsChangingMap = true;
			PlayScene.Receive(new s2c_monster_enter_zone { monsters = new List<monstersC> { new monstersC { mid = 2001, iid = 803, x = 600, y = 500 } } });
			SystemManager.IsChangingMap = false;
			Assert.True(Online.Pump(() => MonsterManager.Instance.MonsterControllers.ContainsKey(803)));
			Online.Pump(() => false, 200);
			Assert.False(RemotePlayerManager.Instance.RemotePlayerControllers.ContainsKey(801));
			Assert.False(MonsterManager.Instance.MonsterControllers.ContainsKey(802));
		}
	}
}
