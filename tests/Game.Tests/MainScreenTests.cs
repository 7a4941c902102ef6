using System.Collections.Generic;
using NetSocket.Request;
using Xunit;

[FreshGame]
[Collection("play")]
public class MainScreenTests
{
	// The HUD shows the character the server sent and follows its hp, level and experience changes;
	// the level-up plays its banner.
	[Fact]
	public void HudFollowsTheServersChanges()
	{
		PlayScene.Build();
		RoleInfo me = PlayerManager.characterInfo;
		me.iid = 77;
		me.cid = 5;
		me.max_exp_ = 1000;
		me.level_ = 11;
		PlayScene.Receive(new s2c_self_attchange { hp = 300, max_hp = 400, mp = 10, max_mp = 40 });
		Assert.Equal("300/400", GUIManager.MainGUIPanel.Lable_HpShow.text);
		Assert.Equal(0.75f, GUIManager.MainGUIPanel.HpSlider.value);
		Assert.False(GUIManager.effectManager.LevelUp.gameObject.activeInHierarchy);
		PlayScene.Receive(new s2c_lvl_up { iid = 77, level = 12 });
		Assert.Equal("12", GUIManager.MainGUIPanel.Lable_FramLevel.text);
		Assert.True(GUIManager.effectManager.LevelUp.gameObject.activeInHierarchy);
		PlayScene.Receive(new s2c_hp_change { iid = 77, hpchange = new msg_hpchange { hpadd = -120, criatk = new List<uint>() } });
		Assert.Equal("180/400", GUIManager.MainGUIPanel.Lable_HpShow.text);
	}

	// The HUD shows once the world is joined, with the joined character's portrait (a woman's).
	[Fact]
	public void TheHudShowsTheJoinedCharactersPortrait()
	{
		PlayScene.Build(false);
		Assert.False(GUIManager.MainGUIPanel.gameObject.activeSelf);
		PlayScene.Receive(new s2c_join_world_res { res = 1, cid = 5, name = "Robin", carr = 3, sex = 1, level = 1 });
		Assert.True(GUIManager.MainGUIPanel.gameObject.activeSelf);
		Assert.Equal("head_1", GUIManager.MainGUIPanel.Sprite_HeadIcon.spriteName);
	}

	// Each entry takes the character's PK mode as the server holds it: the client's mode and the
	// HUD's label (after a character in another mode, a change role's).
	[Fact]
	public void TheJoinedCharactersPkModeIsTheServers()
	{
		PlayScene.Build();
		PlayScene.Receive(new s2c_join_world_res { res = 1, cid = 5, name = "Robin", carr = 3, sex = 1, level = 30, pk_state = 1 });
		Assert.Equal(1u, PlayerManager.characterInfo.pk_state);
		Assert.Equal("전체", GUIManager.MainGUIPanel.pkstate.text);
		PlayScene.Receive(new s2c_join_world_res { res = 1, cid = 6, name = "Lia", carr = 1, sex = 1, level = 30 });
		Assert.Equal(0u, PlayerManager.characterInfo.pk_state);
		Assert.Equal("평화", GUIManager.MainGUIPanel.pkstate.text);
	}

	// The HUD's auto-fight: a tap starts the fight around the player and shows its effect, a second
	// tap stops it and hides the effect; stopped otherwise (the joystick's stop), the effect goes
	// too and the next tap starts it again.
	[Fact]
	public void AutoFightGoesOnAndOffWithItsEffect()
	{
		PlayScene.Build();
		Mogo.Game.Pad_MainGUI hud = GUIManager.MainGUIPanel;
		AImgr ai = PlayController.Instance.components.aiMgr;
		Assert.False(hud.autoEffect.activeSelf);
		PlayScene.Click(hud.autoGame.gameObject);
		Assert.True(ai.running);
		Assert.True(hud.autoEffect.activeSelf);
		PlayScene.Click(hud.autoGame.gameObject);
		Assert.False(ai.running);
		Assert.False(hud.autoEffect.activeSelf);
		PlayScene.Click(hud.autoGame.gameObject);
		ai.stop();
		Assert.False(hud.autoEffect.activeSelf);
		PlayScene.Click(hud.autoGame.gameObject);
		Assert.True(ai.running);
	}

	// Exp gained floats over the player (the head texts' pool as the start makes it); the exp a
	// level-up takes off does not.
	[Fact]
	public void GainedExpFloatsOverThePlayer()
	{
		PlayScene.Build();
		UnityEngine.GameObject texts = new UnityEngine.GameObject("HeadTextEffectManager");
		texts.SetActive(false);
		texts.AddComponent<HeadTextEffectManager>().HudTextPrefab.AddComponent<HeadTextDisplay>();
		texts.SetActive(true);
		HeadTextEffectManager.Instance.AddParticipant(PlayController.Instance.GUID);
		HeadTextDisplay head = HeadTextEffectManager.GetHeadTextDisplayByPlayerId(PlayController.Instance.GUID);
		head.target = PlayController.Instance.transform;
		List<HeadTextDisplay.FloatingTexts.Entry> floats = head.hudText.entries;
		PlayScene.Receive(new s2c_mod_exp { exp = 40 });
		Assert.Equal("경험치+40", Assert.Single(floats).text);
		PlayScene.Receive(new s2c_mod_exp { exp = -40 });
		Assert.Single(floats);
		UnityEngine.Object.DestroyImmediate(texts);
	}

	// At entry the main screen shows no part of a branch (the buff window and its rows, the other
	// player's head and its name, the boss bar, the exp thumb, the templates, the main task's row with no main
	// task, the team's bar out of a team, no red points beside the icons' own); the buff count's first tap
	// shows the window with "X0".
	[Fact]
	public void TheMainScreenAtEntryShowsNoBranchesParts()
	{
		SocialPrefabs.Register();
		PlayScene.Build();
		Mogo.Game.Pad_MainGUI m = GUIManager.MainGUIPanel;
		m.arrBtnGo.SetActive(true);
		m.OnClickTeamBtnWithoutLUA();
		foreach (UnityEngine.GameObject part in new UnityEngine.GameObject[] { m.buffWindow, m.buffParent.GetChild(0).gameObject, m.otherPlayerName.gameObject, m.bossHead, m.Thumb, m.template_chat.gameObject, m.template_main_team, m._taskList.transform.GetChild(0).gameObject, m.arrBtnGo })
			Assert.False(part.activeInHierarchy, part.name);
		Assert.Null(m.transform.Find("red0"));
		PlayScene.Click(m.buffCount.gameObject);
		Assert.True(m.buffWindow.activeSelf);
		Assert.Equal("X0", m.buffCount.text);
	}

	// The tower's first floor holds a boss (the bandit chief): a hit shows the main screen's boss
	// bar with its name, head and hp; its fall hides the bar.
	[Fact]
	public void TheBossBarShowsTheBossFoughtTillItFalls()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online o = new Online("slayer", 20))
		{
			new UnityEngine.GameObject("MapManager").AddComponent<MapManager>();
			new UnityEngine.GameObject("PlayerManager").AddComponent<PlayerManager>();
			// The first player's iid (the map entry's) and the head texts its hits float on, as the start makes them.
			PlayerManager.characterInfo.iid = 1;
			UnityEngine.GameObject texts = new UnityEngine.GameObject("HeadTextEffectManager");
			texts.SetActive(false);
			texts.AddComponent<HeadTextEffectManager>().HudTextPrefab.AddComponent<HeadTextDisplay>();
			texts.SetActive(true);
			LoadConfigManager.svrMonsterConfig.LoadMonsterConfig(ConfigBuilder.BuildCxml(System.IO.File.ReadAllBytes(System.IO.Path.Combine(o.srv.DataDir, "mons.xml"))));
			SystemManager.instance.loadLuaScriptFromStreamingAsset = true;
			new LuaBindingManager().Create();
			UnityEngine.Transform bar = GUIManager.MainGUIPanel.bossHead.transform;
			GameDataManager.levelData.enter_scritp(104, 0, 1, false, 0, false, 0);
			MonsterController chief = null;
			Assert.True(Online.Pump(() => { foreach (MonsterController c in MonsterManager.Instance.MonsterControllers.Values) if (c.mid == 4005) chief = c; return chief != null; }));
			Assert.False(bar.gameObject.activeSelf);
			NetworkManager.ClientHandle.Send(new c2s_cast_target_skill { sid = 101, to_iid = chief.IID });
			Assert.True(Online.Pump(() => bar.gameObject.activeSelf));
			Assert.Equal("Bandit chief", bar.Find("name").GetComponent<UILabel>().text);
			Assert.Equal("boss_4005", bar.Find("head").GetComponent<UISprite>().spriteName);
			Assert.Equal("40/100", bar.Find("hpNum").GetComponent<UILabel>().text);
			NetworkManager.ClientHandle.Send(new c2s_cast_target_skill { sid = 101, to_iid = chief.IID });
			Assert.True(Online.Pump(() => !bar.gameObject.activeSelf));
		}
	}
}

[FreshGame]
[Collection("play")]
public class BuffWindowTests
{
	// A blessing given and taken shows in the (opened) buff window's rows and count.
	[Fact]
	public void BlessingsShowInTheBuffWindow()
	{
		PlayScene.Build();
		RoleInfo me = PlayerManager.characterInfo;
		me.iid = 77;
		Mogo.Game.Pad_MainGUI hud = GUIManager.MainGUIPanel;
		PlayScene.Click(hud.buffCount.gameObject);
		PlayScene.Receive(new s2c_bstate_change { iid = 77, id = 1, add = true });
		Assert.Equal("X" + (me._selfStates.Count + 1), hud.buffCount.text);
		Assert.Equal(me._selfStates.Count + 1, hud.buffParent.GetComponentsInChildren<template_main_buff>().Length);
		PlayScene.Receive(new s2c_bstate_change { iid = 77, id = 1, add = false });
		Assert.Equal("X" + me._selfStates.Count, hud.buffCount.text);
		Assert.Equal(me._selfStates.Count, hud.buffParent.GetComponentsInChildren<template_main_buff>().Length);
	}
}

[FreshGame]
[Collection("play")]
public class TipLayerTests
{
	// A dialog's sure runs its own callback once and hides it; the next dialog's cancel runs only
	// the cancel (the earlier sure is dropped).
	[Fact]
	public void DialogSureAndCancelRunTheirCallbacks()
	{
		PlayScene.Build();
		UIToolDialogTip dialog = UIToolTipManager.Instance.ToolDialogTip;
		int sure = 0, cancel = 0;
		UIToolTipManager.Instance.ShowDialogTip("leave?", () => sure++, () => cancel++);
		Assert.True(dialog.gameObject.activeSelf);
		Assert.Equal("leave?", dialog.labTitle.text);
		PlayScene.Click(dialog.queding);
		Assert.Equal(1, sure);
		Assert.False(dialog.gameObject.activeSelf);

		UIToolTipManager.Instance.ShowDialogTip("again?", () => sure++, () => cancel++, true);
		Assert.True(dialog.quxiao.activeSelf);
		PlayScene.Click(dialog.quxiao);
		Assert.Equal(1, sure);
		Assert.Equal(1, cancel);
		Assert.False(dialog.gameObject.activeSelf);
	}

	// Dying opens the respawn prompt; its cancel sends the town respawn, and with the respawn item
	// in the bag its sure sends the in-place respawn with that item. The server's full hp then
	// shows on the HUD.
	[Fact]
	public void DeathShowsThePromptAndRespawningSendsTheRequest()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		RoleInfo me = PlayerManager.characterInfo;
		me.iid = 77;
		PlayScene.Receive(new s2c_self_attchange { hp = 50, max_hp = 400, mp = 10, max_mp = 40 });
		UIToolDeathTip death = UIToolTipManager.Instance.ToolDeathTip;
		Assert.False(death.gameObject.activeSelf);

		PlayScene.Receive(new s2c_hp_change { iid = 77, hpchange = new msg_hpchange { hpadd = -80, die = true, criatk = new List<uint>() } });
		Assert.True(death.gameObject.activeSelf);
		Assert.Equal("0/400", GUIManager.MainGUIPanel.Lable_HpShow.text);
		// Its countdown past the respawn time (the server's respawn not in yet) shows 0 s left.
		death.tmLong = NetSocket.Connection.cur_server_tm / 1000 - 5;
		UnityEngine.PlayerLoop.Step(1);
		Assert.Equal("00초 후 마을에서 부활합니다", death.reBrithLabTex.text);
		PlayScene.Click(death.closeBtn.gameObject);
		Assert.False(death.gameObject.activeSelf);
		c2s_respawn town = Assert.IsType<c2s_respawn>(PlayScene.Last<c2s_respawn>());
		Assert.Equal(1, town.type);

		PlayerManager.bagPacks.AddItems(new List<ItemInfo> { new ItemInfo { id = 900, tpid = 10005, cnt = 1 } });
		PlayScene.Receive(new s2c_hp_change { iid = 77, hpchange = new msg_hpchange { die = true, criatk = new List<uint>() } });
		PlayScene.Click(death.transform.Find("sureBtn").gameObject);
		c2s_respawn inPlace = Assert.IsType<c2s_respawn>(PlayScene.Last<c2s_respawn>());
		Assert.Equal(2, inPlace.type);
		Assert.Equal(10005u, inPlace.itmtp);
		PlayScene.Receive(new s2c_self_attchange { hp = 400, max_hp = 400, mp = 40, max_mp = 40 });
		Assert.Equal("400/400", GUIManager.MainGUIPanel.Lable_HpShow.text);
	}

	// Dying with the auto-respawn setting on: the prompt shows the free respawns the server
	// counts (none), and 10 s later respawns by itself once, with one of the respawn items.
	[Fact]
	public void AutoRespawnUsesOneRespawnItem()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		PlayerManager.characterInfo.iid = 77;
		PlayerManager.bagPacks.AddItems(new List<ItemInfo> { new ItemInfo { id = 900, tpid = 10005, cnt = 1 }, new ItemInfo { id = 901, tpid = 10005, cnt = 1 } });
		GameDataManager.systemData._autoData["autoRespawn"] = true;
		PlayScene.Receive(new s2c_hp_change { iid = 77, hpchange = new msg_hpchange { die = true, criatk = new List<uint>() } });
		UIToolDeathTip death = UIToolTipManager.Instance.ToolDeathTip;
		Assert.NotNull(PlayScene.Last<c2s_get_vip>());
		PlayScene.Receive(new s2c_get_vip_res { vip_data = new vip_info() });
		Assert.Equal("VIP 무료 부활: 0/5", death.vipLabTex.text);
		UnityEngine.PlayerLoop.Step(301);
		List<Iclient_requst> sent = new List<Iclient_requst>();
		for (int i = 0; i < 200 && !sent.Exists(r => r is c2s_respawn); i++)
			sent.AddRange(PlayScene.Sent());
		sent.AddRange(PlayScene.Sent());
		Assert.Single(sent.FindAll(r => r is c2s_respawn));
		Assert.False(death.gameObject.activeSelf);
	}

	// The team screen's recruit button opens the text input tip with the recruit text; what the
	// player types goes to the team chat after the team's apply link.
	[Fact]
	public void RecruitTextGoesFromTheInputTipToTheChat()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		TeamScript team = GUIManager.Teampanel;
		team.ShowPad(true);
		team.set_teammates(new List<team_teammate> { new team_teammate { cid = 5, name = "Hero", level = 10 } });
		UIToolWriteTip write = UIToolTipManager.Instance.ToolWriteTip;
		PlayScene.Click(team.recruitBtn);
		Assert.True(write.gameObject.activeSelf);
		Assert.Equal("파티모집중입니다！", write.input.value);
		write.input.value = "Two more";
		PlayScene.Click(write.transform.Find("btn_send").gameObject);
		Assert.False(write.gameObject.activeSelf);
		c2s_chat_msg chat = PlayScene.Last<c2s_chat_msg>();
		Assert.Equal(7u, chat.tp);
		Assert.StartsWith("[url=ApplyTeam_", chat.msg);
		Assert.EndsWith("Two more", chat.msg);
	}

	// The help tip shows its text and title (a tip without a title keeps the last one); its close
	// hides it and clears the text.
	[Fact]
	public void HelpTipShowsItsTextUntilClosed()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		PlayScene.Build();
		UIToolHelpTip help = UIToolTipManager.Instance.ToolHelpTip;
		UIToolTipManager.Instance.ShowHelpTip("Hit the wolves.", "Rules");
		UIToolTipManager.Instance.ShowHelpTip("Mind the time.");
		Assert.True(help.gameObject.activeSelf);
		Assert.Equal("Mind the time.", help.texts.text);
		Assert.Equal("Rules", help.titleName.text);
		PlayScene.Click(help.transform.Find("btn_close").gameObject);
		Assert.False(help.gameObject.activeSelf);
		Assert.Equal("", help.texts.text);
	}

	// A server's roll notice (chat type 11) scrolls across the roll tip once, then the tip hides;
	// it stays out of the chat feed.
	[Fact]
	public void RollNoticeScrollsOnceAndHides()
	{
		PlayScene.Build();
		UIToolRollTip roll = UIToolTipManager.Instance.ToolRollTip;
		PlayScene.Receive(new s2c_chat_msg { tp = 11, msg = "The dragon wakes in the cave." });
		UnityEngine.PlayerLoop.Step(2);
		Assert.True(roll.gameObject.activeSelf);
		Assert.Equal("The dragon wakes in the cave.", roll.labInfo.text);
		float x = roll.labInfo.transform.localPosition.x;
		UnityEngine.PlayerLoop.Step(10);
		Assert.Equal(x - 25f, roll.labInfo.transform.localPosition.x, 2);
		Assert.Equal(0, GUIManager.MainGUIPanel._talkTable.transform.childCount);
		UnityEngine.PlayerLoop.Step(600);
		Assert.False(roll.gameObject.activeSelf);
	}

	// A chat line's rows sit in the feed (hidden 30 s after the line) and a loudspeaker line's label in its
	// box, which the ticker's end hides with the line.
	[Fact]
	public void ChatRowsAndTheHornLineGoWithTheirHolders()
	{
		PlayScene.Build();
		Mogo.Game.Pad_MainGUI m = GUIManager.MainGUIPanel;
		PlayScene.Receive(new s2c_chat_msg { tp = 1, cid = 9, nm = "Wren", msg = "hello from Wren" });
		PlayScene.Receive(new s2c_chat_msg { tp = 2, cid = 9, nm = "Wren", msg = "sale at noon" });
		UnityEngine.PlayerLoop.Step(150);
		Assert.Equal(2, m.talkList.GetComponentsInChildren<template_main_chat>().Length);
		Assert.True(m.hornLabel.gameObject.activeInHierarchy);
		Assert.Contains("sale at noon", m.hornLabel.text);
		UnityEngine.PlayerLoop.Step(35 * 30);
		Assert.False(m.hornLabel.gameObject.activeInHierarchy);
	}

	// The PK switch below the configured minimum level (30) only tells the level; at it, the mode
	// chooser opens.
	[Fact]
	public void PkSwitchBelowTheMinimumLevelOnlyShowsTheLevel()
	{
		PlayScene.Build();
		RoleInfo me = PlayerManager.characterInfo;
		me.iid = 77;
		me.level_ = 29;
		UIToolTipManager tips = UIToolTipManager.Instance;
		tips.ToolChangePk.gameObject.SetActive(false);
		PlayScene.Click(GUIManager.MainGUIPanel.pkstate.gameObject);
		Assert.Equal("30레벨 후 사용가능", tips.ToolPopTip.labMsg.text);
		Assert.False(tips.ToolChangePk.gameObject.activeSelf);

		me.level_ = 30;
		PlayScene.Click(GUIManager.MainGUIPanel.pkstate.gameObject);
		Assert.True(tips.ToolChangePk.gameObject.activeSelf);
	}

	// A mode chosen in the chooser's list goes out as its index and closes the chooser; the server's
	// answer names it on the HUD. Peace goes out as 0.
	[Fact]
	public void PkModeChosenGoesOutAndTheHudFollowsTheAnswer()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		RoleInfo me = PlayerManager.characterInfo;
		me.iid = 77;
		me.level_ = 30;
		UIToolChangePK pk = UIToolTipManager.Instance.ToolChangePk;
		PlayScene.Click(GUIManager.MainGUIPanel.pkstate.gameObject);
		UICamera.Type(pk.transform.Find("modes").gameObject, "길드");
		Assert.Equal(3u, PlayScene.Last<c2s_set_pk>().pk_state);
		Assert.False(pk.gameObject.activeSelf);
		PlayScene.Receive(new s2c_pk_state { iid = 77, pk_state = 3 });
		Assert.Equal(3u, me.pk_state);
		Assert.Equal("길드", GUIManager.MainGUIPanel.pkstate.text);

		PlayScene.Click(GUIManager.MainGUIPanel.pkstate.gameObject);
		UICamera.Type(pk.transform.Find("modes").gameObject, "평화");
		Assert.Equal(0u, PlayScene.Last<c2s_set_pk>().pk_state);
	}

	// The chooser's list shows each entry's mode: entered in 전체, peace goes out; the list left at
	// 전체, a change role into peace lets 전체 go out again.
	[Fact]
	public void ThePkChooserShowsEachEntrysMode()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		UnityEngine.GameObject modes = UIToolTipManager.Instance.ToolChangePk.transform.Find("modes").gameObject;
		PlayScene.Receive(new s2c_join_world_res { res = 1, cid = 5, name = "Ares", carr = 1, level = 30, pk_state = 1 });
		UICamera.Type(modes, "평화");
		Assert.Equal(0u, PlayScene.Last<c2s_set_pk>().pk_state);
		UICamera.Type(modes, "전체");
		Assert.Equal(1u, PlayScene.Last<c2s_set_pk>().pk_state);
		PlayScene.Receive(new s2c_join_world_res { res = 1, cid = 6, name = "Bia", carr = 2, level = 30 });
		UICamera.Type(modes, "전체");
		Assert.Equal(1u, PlayScene.Last<c2s_set_pk>().pk_state);
	}
}

[FreshGame]
[Collection("play")]
public class MainScreenNewsTests
{
	// The mailbox the server sends at the entry holds unread mail: the main screen's mail red
	// point and mail tip show; the tip opens the mailbox and hides itself.
	[Fact]
	public void UnreadMailShowsTheRedPointAndTheMailTip()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online me = new Online("reader", 1))
		{
			Mogo.Game.Pad_MainGUI hud = GUIManager.MainGUIPanel;
			Assert.True(Online.Pump(() => hud.BottomTips[0].activeSelf));
			Assert.True(hud.MessageRedPoint[6].activeSelf);
			Assert.False(hud.BottomTips[2].activeSelf);
			PlayScene.Click(hud.BottomTips[0]);
			Assert.True(GUIManager.MailPanel.IsShow());
			Assert.False(hud.BottomTips[0].activeSelf);
		}
	}

	// The collect bar fills over its time (a second collect meanwhile is ignored), then runs its
	// action once and hides.
	[Fact]
	public void CollectBarRunsItsActionWhenFull()
	{
		PlayScene.Build();
		Mogo.Game.Pad_MainGUI hud = GUIManager.MainGUIPanel;
		int first = 0, second = 0;
		hud.SetCollectBar(1f, () => first++);
		hud.SetCollectBar(1f, () => second++);
		Assert.True(hud.isInCollect());
		UnityEngine.PlayerLoop.Step(15);
		Assert.InRange(hud.collectBar.value, 0.3f, 0.7f);
		Assert.Equal(0, first);
		UnityEngine.PlayerLoop.Step(20);
		Assert.Equal(1, first);
		Assert.Equal(0, second);
		Assert.False(hud.isInCollect());
		Assert.False(hud.collectBar.gameObject.activeSelf);
	}

	// The back key asks whether to quit: cancel keeps the game running, OK ends it.
	[Fact]
	public void BackKeyAsksBeforeQuitting()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		exit_control exit = new UnityEngine.GameObject("Camera").AddComponent<exit_control>();
		UnityEngine.Input.Press(UnityEngine.KeyCode.Escape);
		UnityEngine.PlayerLoop.Step(1);
		Assert.True(exit.toolbox.gameObject.activeSelf);
		Assert.Equal("종료하시겠습니까?", exit.toolbox.labTitle.text);
		PlayScene.Click(exit.toolbox.cancelBtn);
		Assert.False(exit.toolbox.gameObject.activeSelf);
		Assert.False(UnityEngine.PlayerLoop.quitRequested);
		UnityEngine.Input.Press(UnityEngine.KeyCode.Escape);
		UnityEngine.PlayerLoop.Step(1);
		PlayScene.Click(exit.toolbox.okBtn);
		Assert.True(UnityEngine.PlayerLoop.quitRequested);
		UnityEngine.PlayerLoop.quitRequested = false;
	}

	// The loading screen shows a tip and creeps toward each step; at the last step it runs the
	// actions set for the end of loading and fades out (reset for the next load).
	[Fact]
	public void LoadingScreenRunsItsActionsAtTheLastStep()
	{
		PlayScene.Build();
		UnityEngine.GameObject go = new UnityEngine.GameObject("LoadingPad");
		go.AddComponent<UIPanel>();
		Loading loading = go.AddComponent<Loading>();
		go.SetActive(false);
		int done = 0;
		loading.SetLoadingAction(() => done++);
		loading.UpadteStep(10, 30);
		Assert.True(go.activeSelf);
		Assert.NotEqual("", loading.loadingTips.text);
		UnityEngine.PlayerLoop.Step(5);
		Assert.InRange(loading._Slider.value, 0.001f, 10f / 30f + 0.01f);
		Assert.Equal(0, done);
		loading.UpadteStep(30, 30);
		UnityEngine.PlayerLoop.Step(150);
		Assert.Equal(1, done);
		Assert.False(go.activeSelf);
	}

	// Festival tab 4's boss (LGUINewKfActivityData.GotoPos) is fought at the next map load: a
	// dungeon's load leaves the player be; on the boss's map, the player at the spot starts the main
	// screen's auto-fight.
	[Fact]
	public void FestivalBossIsFoughtOnlyOnItsMap()
	{
		PlayScene.Build();
		PlayController player = PlayController.Instance;
		player.CacheTrans = player.transform;
		player.IsInitial = player.isModelSpawnedOver = true;
		player.components.aiMgr.SetInst(player);
		MapManager.Instance._mapInfo = null;
		MapManager.Instance.currentId = 1;
		Loading loading = new UnityEngine.GameObject("LoadingPad").AddComponent<Loading>();
		SystemManager.instance._loading = loading;
		GameDataManager.lguiNewKfActivityData.GotoPos(1, 52, 52);
		MapManager.Instance.currentId = 3;
		loading.gameObject.SetActive(false);
		Assert.False(player.components.aiMgr.HasRoute());
		Assert.False(GUIManager.MainGUIPanel.isAutoFight());

		MapManager.Instance.currentId = 1;
		loading.gameObject.SetActive(true);
		GameDataManager.lguiNewKfActivityData.GotoPos(1, 52, 52);
		loading.gameObject.SetActive(false);
		Assert.True(GUIManager.MainGUIPanel.isAutoFight());
		GUIManager.MainGUIPanel.OnClickAutoGame();
	}

	// A boss's respawn time kept twice is one notice; each boss's notice goes to the phone when
	// the game goes to the background.
	[Fact]
	public void BossRespawnNoticesAreScheduledOnPause()
	{
		BossPushMesMgr mgr = new UnityEngine.GameObject("ManagerControl").AddComponent<BossPushMesMgr>();
		UnityEngine.PlayerLoop.Step(1);
		mgr.InsertBossRelivePushMsgInfo("Wolf king", "Forest", 100);
		mgr.InsertBossRelivePushMsgInfo("Wolf king", "Forest", 200);
		mgr.InsertBossRelivePushMsgInfo("Bear", "Cave", 300);
		Assert.Equal(2, mgr.boss_reliveMsgInfo.Count);
		Assert.Contains(mgr.boss_reliveMsgInfo, m => m.content.Contains("Wolf king") && m.content.Contains("Forest"));
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut(log);
		try
		{
			UnityEngine.PlayerLoop.Pause(true);
		}
		finally
		{
			System.Console.SetOut(console);
		}
		Assert.Contains("Wolf king", log.ToString());
		Assert.Contains("Bear", log.ToString());
	}
}

[FreshGame]
[Collection("online")]
public class RespawnTests
{
	// An in-place respawn takes a revive stone: without one the server refuses it (the game's
	// tip); with one bought it respawns, the stone gone and the hp and mp full.
	[Fact]
	public void InPlaceRespawnTakesTheReviveStone()
	{
		using (Online o = new Online("reviver", 1))
		{
			RoleInfo me = PlayerManager.characterInfo;
			NetworkManager.ClientHandle.Send(new c2s_respawn { itmtp = 10005, type = 2 });
			Assert.True(Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.labMsg.text == "필요한 아이템이 없습니다"));
			PlayerManager.bagPacks.BuyItemNormal(0, 10005, 1, 7, -1);
			Assert.True(Online.Pump(() => PlayerManager.bagPacks.GetItemCount(10005) == 1));
			me.mp = 0;
			NetworkManager.ClientHandle.Send(new c2s_respawn { itmtp = 10005, type = 2 });
			Assert.True(Online.Pump(() => PlayerManager.bagPacks.GetItemCount(10005) == 0 && me.mp == 100));
			Assert.Equal(100, me.max_mp);
		}
	}

	// Signed in with the start's views and the player (the iid the server gives its first player):
	// the town's monster strikes at each cast until the player falls and the death prompt opens.
	static UIToolDeathTip Die()
	{
		PlayerManager.characterInfo.iid = 1;
		if (PlayController.Instance == null)
			new UnityEngine.GameObject("Player").AddComponent<PlayController>();
		for (int i = 0; i < 20; i++)
			NetworkManager.ClientHandle.Send(new c2s_cast_self_skill { sid = 100 });
		UIToolDeathTip death = UIToolTipManager.Instance.ToolDeathTip;
		Assert.True(Online.Pump(() => death.gameObject.activeSelf && PlayerManager.characterInfo.hp == 0));
		return death;
	}

	// A VIP member (the card used) has the member level's free respawns (general.xml vip): the
	// prompt shows them, its OK respawns in place without a revive stone and takes one.
	[Fact]
	public void AVipMemberRespawnsFreeInPlace()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online o = new Online("member", 1))
		{
			PlayerManager.bagPacks.BuyItemNormal(0, 10004, 1, 1, -1);
			Assert.True(Online.Pump(() => PlayerManager.bagPacks.GetItemCount(10004) == 1));
			GameDataManager.itemData.UseItem(10004, 1);
			Assert.True(Online.Pump(() => GameDataManager.vipInfoData.isVip()));
			UIToolDeathTip death = Die();
			Assert.True(Online.Pump(() => death.vipLabTex.text.EndsWith(" 5/5")));
			PlayScene.Click(death, "sureBtn");
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.hp == 100));
			Assert.False(death.gameObject.activeSelf);
			Die();
			Assert.True(Online.Pump(() => death.vipLabTex.text.EndsWith(" 4/5")));
		}
	}

	// The death prompt left alone stays for its 30 s; then the server respawns the player in town,
	// which closes it.
	[Fact]
	public void ThePromptLeftAloneEndsInATownRespawn()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online o = new Online("waiter", 1))
		{
			UIToolDeathTip death = Die();
			System.Diagnostics.Stopwatch waited = System.Diagnostics.Stopwatch.StartNew();
			Assert.True(Online.Pump(() => !death.gameObject.activeSelf, 40000));
			Assert.True(waited.Elapsed.TotalSeconds > 29, "closed after " + waited.Elapsed);
			Assert.Equal(100, PlayerManager.characterInfo.hp);
		}
	}
}
