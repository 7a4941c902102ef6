using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Cross;
using NetSocket.Request;
using UnityEngine;
using Xunit;

[FreshGame]
[Collection("play")]
public class ItemsTests
{
	// The main scene with the prefabs' values (example's views).
	static void Build()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		PlayScene.Build();
	}

	static void LoadItems()
	{
		string server = Path.Combine(Application.streamingAssetsPath, "..", "server");
		LoadConfigManager.svrItemConfig.LoadItemConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "items.xml"))));
	}

	// The bag's forge link bars: a bar's click shows its tip (grade now, the next grade's level and
	// bonus) and the tip's button opens the forge; a bar above the player's level shows the level it
	// opens at, and its button refuses with the game's message. The totals come with the worn items.
	[Fact]
	public void AForgeLinkTipOpensTheForge()
	{
		Build();
		LoadItems();
		PlayerManager.characterInfo.level_ = 1;
		PlayScene.Click(GUIManager.MainGUIPanel.transform.Find("btn_bag").gameObject);
		BagLinkTips bars = GUIManager.BagPanel.GetComponentInChildren<BagLinkTips>(true);
		Assert.Equal("soul_grey", bars.SoulBg.spriteName);

		UIToolLinkBag tip = UIToolTipManager.Instance.ToollinkbagTip;
		PlayScene.Click(bars.StrengthenTip);
		Assert.Equal("0등급", tip.curlevel.text);
		Assert.Equal("10등급", tip.nextlevel.text);
		Assert.Equal("공격력 +10\n", tip.nextatt.text);
		PlayScene.Click(tip.Btn);
		Assert.True(GUIManager.ForgePanel.gameObject.activeSelf);
		Assert.False(tip.gameObject.activeSelf);
		GUIManager.ForgePanel.ShowPad(false);

		PlayScene.Click(bars.SoulTip);
		Assert.Equal("혼력부여는 30레벨에 열립니다", tip.NotOpen.text);
		PlayScene.Click(tip.Btn);
		Assert.False(GUIManager.ForgePanel.gameObject.activeSelf);
		Assert.Equal("혼력부여는30레벨에 사용가능합니다.", UIToolTipManager.Instance.ToolPopTip.labMsg.text);

		PlayScene.Receive(new s2c_eqp_list { eqps = new List<EquipInfo>(), eqp_flvl_total_lvl = 12 });
		PlayScene.Click(bars.StrengthenTip);
		Assert.Equal("12등급", tip.curlevel.text);
		Assert.Equal("20등급", tip.nextlevel.text);
	}

	static ItemInfo Item(uint id, uint tpid, uint cnt)
	{
		return new ItemInfo { id = id, tpid = tpid, cnt = cnt };
	}

	// The temporary warehouse asks for its list on opening and shows the server's items and count;
	// a double tap on an item asks to take it into the bag, and the server's new list shows it gone.
	[Fact]
	public void TheTemporaryWarehouseShowsAndGivesItsItems()
	{
		Build();
		PlayScene.Connect();
		PlayScene.Sent();
		GUIManager.BagPanel.ShowPad(true);
		UIToolWareHouse ware = GUIManager.BagPanel.GetComponentInChildren<UIToolWareHouse>(true);
		PlayScene.Click(GUIManager.BagPanel.transform.Find("btn_tempware").gameObject);
		Assert.NotNull(PlayScene.Last<c2s_temp_get_items>());
		PlayScene.Receive(new s2c_temp_items { info = new itemInfo { maxi = 10, itm = new List<ItemInfo> { Item(7, 10001, 2), Item(8, 10005, 1) } } });
		Assert.Equal("2/250", ware.numLab.text);
		Assert.Equal(10005u, ware.Items[1].bagItem.info.tpid);

		PlayScene.Receive(new s2c_item_change { temprepoitmidx = new List<itmidx> { new itmidx { itemid = 10005, itemidx = 0 }, new itmidx { itemid = 10001, itemidx = 1 } } });
		Assert.Equal(10005u, ware.Items[0].bagItem.info.tpid);
		PlayerLoop.OnDoubleClick(ware.Items[0].gameObject);
		c2s_trans_repo_itm take = Assert.IsType<c2s_trans_repo_itm>(PlayScene.Last<c2s_trans_repo_itm>());
		Assert.Equal(8u, take.id);
		PlayScene.Receive(new s2c_temp_items { info = new itemInfo { maxi = 10, itm = new List<ItemInfo> { Item(7, 10001, 2) } } });
		Assert.Equal("1/250", ware.numLab.text);
		Assert.Null(ware.Items[1].bagItem);
		GUIManager.BagPanel.ShowPad(false);
	}

	// Claiming the mails' attachments asks for the items-received popup: the first answer shows
	// each item's slot, name and count; the next answer, not asked for again, shows nothing.
	[Fact]
	public void TheItemsReceivedPopupShowsItsItemsOnce()
	{
		Build();
		PlayScene.Connect();
		List<mails> box = new List<mails>();
		box.Add(new mails { id = 1, itms_cnt = 2, itm = new mails_itm { itm = new List<msg_itm> { new msg_itm { id = 10001, cnt = 2 }, new msg_itm { id = 10005, cnt = 1 } } } });
		box.Add(new mails { id = 2, itms_cnt = 1, itm = new mails_itm { itm = new List<msg_itm> { new msg_itm { id = 10001, cnt = 1 } } } });
		PlayScene.Receive(new s2c_mail_list { mails = box });
		GUIManager.MailPanel.OnClickOneKey();
		Assert.NotNull(PlayScene.Last<c2s_get_mail_item>());
		GetItmSuccess popup = GUIManager.GetItmSuccessPanel;
		PlayScene.Receive(new s2c_mail_change { tp = 2, id = 1 });
		Assert.True(popup.gameObject.activeSelf);
		Transform slots = popup.ItemContent;
		Assert.Equal("Small HP potion", slots.GetChild(0).GetChild(1).GetComponent<UILabel>().text);
		Assert.Equal("X2", slots.GetChild(0).GetChild(2).GetComponent<UILabel>().text);
		Assert.Equal("X1", slots.GetChild(1).GetChild(2).GetComponent<UILabel>().text);
		Assert.False(slots.GetChild(2).gameObject.activeSelf);
		PlayScene.Click(popup.transform.Find("btn_close").gameObject);
		Assert.False(popup.gameObject.activeSelf);

		PlayScene.Receive(new s2c_mail_change { tp = 2, id = 2 });
		Assert.False(popup.gameObject.activeSelf);
	}

	// A mail with more attachments than the detail's five slots opens with its text, the first five
	// in the slots.
	[Fact]
	public void AMailWithMoreAttachmentsThanSlotsOpens()
	{
		SocialPrefabs.Register();
		Build();
		PlayScene.Connect();
		PlayScene.Receive(new s2c_mail_list { mails = new List<mails> { new mails { id = 3, itms_cnt = 6 } } });
		mailPanel box = GUIManager.MailPanel;
		box.ShowPad(true);
		box.SelectMail(3, 0);
		List<s2c_get_mail.itmCC> items = new List<s2c_get_mail.itmCC>();
		for (uint i = 0; i < 5; i++)
			items.Add(new s2c_get_mail.itmCC { id = 10001, cnt = i + 1 });
		PlayScene.Receive(new s2c_get_mail { id = 3, title = "Gifts", msg = "Six of them.", itm = new s2c_get_mail.itmC { gld = 100, itm = items } });
		Assert.Equal("Six of them.", box.mailDesc.text);
		Assert.Equal(10001u, box.awardItems[4].bagItem.info.tpid);
		box.ShowPad(false);
	}

	// Items the item config offers in the corner (sister) show there one at a time as they come into
	// the bag (name, button text, a 7 s countdown); the button uses the item and the next notice shows
	// with its whole stack to use; closing it uses nothing. Other items bring no notice.
	[Fact]
	public void CornerNoticesActOneAtATime()
	{
		Build();
		LoadItems();
		PlayScene.Connect();
		PlayScene.Receive(new s2c_bag_change { add = new List<ItemInfo> { Item(6, 10001, 2), Item(7, 10008, 1), Item(8, 10009, 3) } });
		PlayScene.Sent();
		UIToolRightBottonTip tip = UIToolTipManager.Instance.ToolRightBottonTip;
		PlayerLoop.Step(2);
		Assert.EndsWith("Gift bag", tip.Name.text);
		Assert.Equal("사용", tip.BtnName.text);
		Assert.Equal("7s", tip.Timer.text);

		PlayScene.Click(tip.BtnName.gameObject);
		c2s_use_item use = Assert.IsType<c2s_use_item>(PlayScene.Last<c2s_use_item>());
		Assert.Equal(10008u, use.tpid);
		PlayerLoop.Step(2);
		Assert.EndsWith("Exp scroll", tip.Name.text);
		Assert.Equal("3", tip.Num.value);
		PlayScene.Click(tip.transform.Find("btn_close").gameObject);
		Assert.False(tip.gameObject.activeSelf);
		Assert.DoesNotContain(PlayScene.Sent(), r => r is c2s_use_item);
	}

	// The warehouse's items in their quality's frames; its gift bag and exp scrolls, taken into the
	// bag, are used from their corner notices: the gift bag gives what its item config holds (two MP
	// potions, a book page), each scroll a skill point.
	[Fact]
	public void UsedItemsGiveWhatTheirConfigHolds()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online o = new Online("opener", 1))
		{
			LoadItems();
			UIToolWareHouse ware = GUIManager.BagPanel.GetComponentInChildren<UIToolWareHouse>(true);
			GUIManager.BagPanel.ShowPad(true);
			PlayScene.Click(GUIManager.BagPanel, "btn_tempware");
			Assert.True(Online.Pump(() => ware.numLab.text == "4/250"));
			// Each in its quality's frame (items.xml: the potion 1, the others 2).
			Assert.Equal("qual_1", ware.Items[0].frame.spriteName);
			Assert.Equal("qual_2", ware.Items[3].frame.spriteName);
			PlayScene.Click(ware, "btn_all");
			UIToolRightBottonTip tip = UIToolTipManager.Instance.ToolRightBottonTip;
			Assert.True(Online.Pump(() => tip.Name.text.EndsWith("Gift bag")));
			PlayScene.Click(tip.BtnName.gameObject);
			Assert.True(Online.Pump(() => tip.Name.text.EndsWith("Exp scroll")));
			PlayScene.Click(tip.BtnName.gameObject);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.qexp == 6));
			Assert.Equal(2, PlayerManager.bagPacks.GetItemCount(10002));
			Assert.Equal(1, PlayerManager.bagPacks.GetItemCount(10006));
			Assert.Equal(0, PlayerManager.bagPacks.GetItemCount(10008));
		}
	}

	// Hurt by the town's monster at two casts, the player drinks a bought HP potion as the auto
	// potion does: the server gives back the hp lost, up to the potion's (items.xml), as an hp change.
	[Fact]
	public void AnHpPotionGivesTheHpBack()
	{
		using (Online o = new Online("drinker", 1))
		{
			RoleInfo me = PlayerManager.characterInfo;
			// The map entry (the start's, not built here) gives the iid the server gives its first player.
			me.iid = 1;
			NetworkManager.ClientHandle.Send(new c2s_cast_self_skill { sid = 100 });
			NetworkManager.ClientHandle.Send(new c2s_cast_self_skill { sid = 100 });
			Assert.True(Online.Pump(() => me.hp == 90));
			PlayerManager.bagPacks.BuyItemNormal(0, 10001, 1, 1, -1);
			Assert.True(Online.Pump(() => PlayerManager.bagPacks.GetItemCount(10001) == 1));
			Assert.True(GameDataManager.itemData.UseItem(10001, 0));
			Assert.True(Online.Pump(() => me.hp == 100));
			Assert.Equal(0, PlayerManager.bagPacks.GetItemCount(10001));
		}
	}

	// The tower page's outfit button opens the outfit screen, an entry an outfit of the education
	// config: "in use" (its item worn), "can be worn" (in the bag) or "not open" with its lock; a
	// click on an entry's item chooses it and previews it (the horse on the mount stand).
	[Fact]
	public void AnOutfitEntryShowsItsStateAndIsChosen()
	{
		Build();
		LoadItems();
		PlayScene.Receive(new s2c_eqp_list { eqps = new List<EquipInfo> { new EquipInfo { id = 9, tpid = 10020, cnt = 1 } } });
		PlayScene.Receive(new s2c_bag_change { add = new List<ItemInfo> { Item(7, 44522, 1) } });
		PlayScene.Click(GUIManager.MainGUIPanel.transform.Find("btn_copymap").gameObject);
		PlayScene.Click(GUIManager.pad_CopyMap._NineContent.transform.Find("btn_cloak").gameObject);
		Pad_Cloak pad = GUIManager.PadCloak;
		Assert.True(pad.IsShow());
		CloakItemScript[] entries = pad.CloakItem;
		Assert.Equal("[fff004]사용", entries[0].itemStatus.text);
		Assert.False(entries[0].lockObj.activeSelf);
		Assert.Equal("[00ff00]장착", entries[1].itemStatus.text);
		Assert.Equal("[9ca6b1]미개방", entries[2].itemStatus.text);
		Assert.True(entries[2].lockObj.activeSelf);

		PlayScene.Click(entries[1].item.gameObject);
		Assert.Equal(1, pad.CurrentItemIndex);
		Assert.Equal("Horse", pad.cloakName.text);
		Assert.True(entries[1].Frame.activeSelf);
		Assert.True(pad.RideParent.gameObject.activeSelf);
		pad.ShowPad(false);
	}

	// Accepting the mission that opens the ride trial (ExpernenceGuild row) takes the worn ride off,
	// starts the trial's countdown (the HUD icon shows its time) and shows the ride page with the rides to buy (its trial button, not the grey one); its button puts
	// the lent trial ride on. The take-off's answer deletes the trial rides (deleteRideID) whose time
	// is up, not those still running.
	[Fact]
	public void TheRideTrialShowsItsRidesAndPutsTheRideOn()
	{
		Build();
		LoadItems();
		PlayScene.Connect();
		RoleInfo me = PlayerManager.characterInfo;
		me.cid = 5;
		me.level_ = 10;
		PlayScene.Receive(new s2c_eqp_list { eqps = new List<EquipInfo> { new EquipInfo { id = 9, tpid = 44523, cnt = 1 } } });
		uint now = (uint)(NetSocket.Connection.cur_server_tm / 1000);
		ItemInfo over = new ItemInfo { id = 8, tpid = 44524, cnt = 1, expire = now - 5 };
		ItemInfo running = new ItemInfo { id = 10, tpid = 44524, cnt = 1, expire = now + 3000 };
		PlayScene.Receive(new s2c_bag_change { add = new List<ItemInfo> { Item(7, 44522, 1), over, running } });
		PlayScene.Sent();
		UIExperienceTip page = GUIManager.ExperiencePanel;
		PlayScene.Receive(new s2c_mis_change { misid = 1 });
		c2s_change_eqp off = Assert.IsType<c2s_change_eqp>(PlayScene.Last<c2s_change_eqp>());
		Assert.Equal(9u, off.id);
		Assert.False(off.add);
		PlayScene.Receive(new s2c_eqp_list { eqps = new List<EquipInfo>() });
		Assert.False(PlayerManager.bagPacks.BagItemPackIndexs.ContainsKey(8));
		Assert.True(PlayerManager.bagPacks.BagItemPackIndexs.ContainsKey(10));
		Assert.Equal(3000, PlayerPrefs.GetInt("5_320"));
		Assert.True(page.gameObject.activeSelf);
		Assert.True(page.BtnEXperience.activeSelf && !page.BtnGetGrey.activeSelf);
		Assert.Equal("44522", page.Buybtn1.name);
		Assert.Equal("44523", page.Buybtn2.name);
		Assert.Equal("200", page.RidePrice1.text);
		Assert.Equal("300", page.RidePrice2.text);
		Assert.Equal("150", page.RidePrice3.text);
		PlayerLoop.Step(40);
		Assert.True(UIToolTipManager.Instance.TipLabel2.gameObject.activeInHierarchy);
		Assert.StartsWith("00:", UIToolTipManager.Instance.TipLabel2.text);

		PlayScene.Click(page.BtnEXperience);
		c2s_change_eqp on = Assert.IsType<c2s_change_eqp>(PlayScene.Last<c2s_change_eqp>());
		Assert.Equal(7u, on.id);
		Assert.True(on.add);
		Assert.False(page.gameObject.activeSelf);
		PlayerPrefs.DeleteKey("5_320");
	}

	// The worn ride (the horse, mountModelAsset's 3201) puts the spawned player on its mount, which
	// moves for him; below level 29 the HUD's ride button shows its tip and leaves him on it, from 29
	// it takes him off where the mount stood and puts him on again; the ride taken off leaves no mount.
	[Fact]
	public void TheWornRideIsRiddenAndTheRideButtonTakesItOffAndOn()
	{
		Build();
		LoadItems();
		PlayController player = PlayController.Instance;
		player.CacheTrans = player.transform;
		player.MainObject = player.gameObject;
		player.IsInitial = player.isModelSpawnedOver = true;
		PlayerManager.characterInfo.level_ = 10;
		PlayScene.Receive(new s2c_eqp_list { eqps = new List<EquipInfo> { new EquipInfo { id = 7, tpid = 44522, cnt = 1 } } });
		PlayerLoop.Step(5);
		Assert.Equal(eReadyState.Mount, player.readyState);
		BaseController mount = player.GetReadyBc();
		Assert.Equal(ObjectType.Mount, mount.ObType);
		Assert.Equal("mount_horse", mount.CoreModel.name);
		mount.CacheTrans.position = new Vector3(4, 0, 6);
		Assert.Equal(new Vector3(4, 0, 6), player.CacheTrans.position);

		GameObject ride = GUIManager.MainGUIPanel.transform.Find("btn_ride").gameObject;
		PlayScene.Click(ride);
		Assert.Equal("탈것기능은  29레벨에 개방됩니다. ", UIToolTipManager.Instance.ToolPopTip.labMsg.text);
		Assert.Equal(eReadyState.Mount, player.readyState);
		PlayerManager.characterInfo.level_ = 29;
		PlayScene.Click(ride);
		Assert.Equal(eReadyState.HideMount, player.readyState);
		Assert.False(mount.gameObject.activeSelf);
		Assert.Same(player, player.GetReadyBc());
		Assert.Equal(new Vector3(4, 0, 6), player.CacheTrans.position);
		PlayScene.Click(ride);
		Assert.Same(mount, player.GetReadyBc());
		Assert.True(mount.gameObject.activeSelf);

		PlayScene.Receive(new s2c_eqp_list { eqps = new List<EquipInfo>() });
		Assert.Equal(eReadyState.Normal, player.readyState);
		Assert.Same(player, player.GetReadyBc());
	}

	// The panda trial (mission 2's ExpernenceGuild row) shows its page and model, none of the ride
	// page's prices, buttons or models.
	[Fact]
	public void ThePandaTrialShowsItsOwnPageOnly()
	{
		Build();
		PlayScene.Connect();
		PlayerManager.characterInfo.level_ = 1;
		PlayScene.Receive(new s2c_mis_change { misid = 2 });
		PlayerLoop.Step(2);
		UIExperienceTip page = GUIManager.ExperiencePanel;
		Assert.True(page.PandaModel.gameObject.activeInHierarchy);
		Assert.False(page.RidePrice1.gameObject.activeInHierarchy);
		Assert.False(page.BuyRideModel.gameObject.activeInHierarchy);
		Assert.False(page.BtnEXperience.activeInHierarchy);
	}

	// A trial wing whose time is up (server seconds) leaves the bag and leaves its reminder, the
	// wing's bottom tip; a tap opens the page its notifywing names (openid 3: the shop's second tab).
	// A trial pet's time reminder takes it off and shows the pet's bottom tip.
	[Fact]
	public void AnExpiredTrialWingGoesAndItsTipOpensTheShop()
	{
		Build();
		LoadItems();
		PlayScene.Connect();
		PlayerManager.characterInfo.carr = 1;
		uint now = (uint)(NetSocket.Connection.cur_server_tm / 1000);
		PlayScene.Receive(new s2c_bag_change { add = new List<ItemInfo> { new ItemInfo { id = 7, tpid = 82031, cnt = 1, expire = now - 1 }, new ItemInfo { id = 8, tpid = 44653, cnt = 1, expire = now - 1 } } });
		PlayScene.Sent();
		GameObject tip = GUIManager.MainGUIPanel.BottomTips[5];
		Assert.False(tip.activeSelf);
		PlayerLoop.Step(40);
		Assert.False(PlayerManager.bagPacks.BagItemPackIndexs.ContainsKey(7));
		Assert.True(tip.activeSelf);
		Assert.True(GUIManager.MainGUIPanel.BottomTips[2].activeSelf);
		c2s_change_eqp off = Assert.IsType<c2s_change_eqp>(PlayScene.Last<c2s_change_eqp>());
		Assert.Equal(8u, off.id);
		Assert.False(off.add);
		string server = Path.Combine(Application.streamingAssetsPath, "..", "server");
		LoadConfigManager.svrMarketConfig.LoadMarketConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "market.xml"))));
		PlayScene.Click(tip);
		Assert.True(GUIManager.PadShop.gameObject.activeSelf);
		Assert.False(tip.activeSelf);
		GUIManager.PadShop.ShowPad(false);
	}

	// The rage skill's tutorial (SkillMgr's first cast beside the bandit chief simulates a full rage
	// bar): the guide's words and a skill-use tip with the class's rage skill's name; a tap
	// runs its action once (the skill buttons come back), the tip goes and the step ends (the guide's words, frame and arrow go).
	// Outside a cutscene level (the pad not up, as the tower enters) the step shows no level's clock nor its leave
	// button, and the tap takes the pad away; a level's leave button offers the leave dialog.
	[Fact]
	public void TheRageTutorialShowsTheRageSkillsTip()
	{
		Build();
		// The skill bar, as the start puts it on the main scene's control panel.
		if (PlayerSkillUseController.Instance == null)
			GUIManager.Instance.controlmanager.gameObject.AddComponent<PlayerSkillUseController>();
		PlayerManager.characterInfo.carr = 1;
		Pad_cutscene c = GUIManager.CutscenePad;
		c.ShowPad(false);
		PlayerManager.characterInfo.SimulateAngrySkillChange(true);
		Assert.Equal("Rage is ready: tap its button", c.showwords.text);
		Assert.False(c.clock.activeInHierarchy || c.LevaBtn.activeInHierarchy);
		UISkillUseSingleTip tip = UIToolTipManager.Instance.ToolSkillUseTip.GetComponentInChildren<UISkillUseSingleTip>();
		Assert.True(tip.gameObject.activeInHierarchy);
		Assert.Equal("Rage", tip.label.text);
		Assert.False(PlayerSkillUseController.Instance.skillbutton1.skillGo.activeSelf);
		// A hidden slot's button goes with it: no tap reaches it.
		Assert.False(PlayerSkillUseController.Instance.skillbutton1.skillbtn.gameObject.activeInHierarchy);

		PlayScene.Click(tip.listener.gameObject);
		Assert.True(PlayerSkillUseController.Instance.skillbutton1.skillGo.activeSelf);
		Assert.True(PlayerSkillUseController.Instance.skillbutton1.skillbtn.gameObject.activeInHierarchy);
		Assert.False(c.guidgo.activeSelf || c.SelectFrame.gameObject.activeSelf || c.Arrow.gameObject.activeSelf);
		Assert.False(c.gameObject.activeSelf);
		Assert.False(tip.gameObject.activeSelf);
		Assert.Null(tip.listener.onClick);

		c.ShowPad();
		PlayScene.Click(c.LevaBtn);
		Assert.Equal("             나가시겠습니까?", UIToolTipManager.Instance.ToolDialogTip.labTitle.text);
		PlayScene.Click(UIToolTipManager.Instance.ToolDialogTip.guanbi);
		c.ShowPad(false);
	}

	// The outfit screen opens on its entries alone, no stand shown before an entry is chosen, and
	// an entry holds the one item its Awake makes.
	[Fact]
	public void TheOutfitScreenOpensWithNoStandShown()
	{
		Build();
		LoadItems();
		Pad_Cloak pad = GUIManager.PadCloak;
		pad.ShowPad(true);
		foreach (Transform stand in new Transform[] { pad.ModelParent, pad.WeapenParent, pad.RideParent })
			Assert.False(stand.gameObject.activeSelf, stand.name);
		Assert.Single(pad.CloakItem[0].GetComponentsInChildren<GuiBagItem>());
		pad.ShowPad(false);
	}

	// A plain item's corner notice shows no power value: that stands in a better equipment's
	// evaluation only.
	[Fact]
	public void APlainNoticeShowsNoPowerValue()
	{
		Build();
		LoadItems();
		PlayScene.Connect();
		PlayScene.Receive(new s2c_bag_change { add = new List<ItemInfo> { Item(7, 10008, 1) } });
		PlayerLoop.Step(2);
		UIToolRightBottonTip tip = UIToolTipManager.Instance.ToolRightBottonTip;
		Assert.True(tip.gameObject.activeSelf);
		Assert.False(tip.PowerValue.gameObject.activeInHierarchy);
	}

	// The rage tutorial's guide shows its words, frame and arrow, none of the other steps' parts
	// (skill icons, three books, kill tips, scene title, end picture, joystick icon, forced exit).
	[Fact]
	public void TheRageTutorialShowsItsGuidesPartsOnly()
	{
		Build();
		if (PlayerSkillUseController.Instance == null)
			GUIManager.Instance.controlmanager.gameObject.AddComponent<PlayerSkillUseController>();
		PlayerManager.characterInfo.carr = 1;
		PlayerManager.characterInfo.SimulateAngrySkillChange(true);
		Pad_cutscene c = GUIManager.CutscenePad;
		Assert.True(c.showwords.gameObject.activeInHierarchy && c.Arrow.gameObject.activeInHierarchy);
		foreach (GameObject part in new GameObject[] { c.bigskillicon, c.smallskillicon, c.threeBooks, c.KillTipSrprite.gameObject, c.pfKillTipSrprite.gameObject, c.mpKillTipSrprite.gameObject,
			c.killPfname.gameObject, c.scenenametexture.gameObject, c.endt.gameObject, c.joyStickIcon, c.exitBtn })
			Assert.False(part.activeInHierarchy, part.name);
	}
}
