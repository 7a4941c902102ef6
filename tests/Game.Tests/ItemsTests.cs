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
	// opens at, and its button refuses with the game's message.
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
	}

	static ItemInfo Item(uint id, uint tpid, uint cnt)
	{
		return new ItemInfo { id = id, tpid = tpid, cnt = cnt };
	}

	// The temporary warehouse asks for its list on opening and shows the server's items and count;
	// a double click on an item asks to take it into the bag, and the server's new list shows it gone.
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
		ware.Items[0].OnDoubleClick();
		c2s_trans_repo_itm take = Assert.IsType<c2s_trans_repo_itm>(PlayScene.Last<c2s_trans_repo_itm>());
		Assert.Equal(8u, take.id);
		PlayScene.Receive(new s2c_temp_items { info = new itemInfo { maxi = 10, itm = new List<ItemInfo> { Item(7, 10001, 2) } } });
		Assert.Equal("1/250", ware.numLab.text);
		Assert.Null(ware.Items[1].bagItem);
		GUIManager.BagPanel.ShowPad(false);
	}

	// The items-received popup shows each item's slot, name and count once it is asked for
	// (needshow); a second list without asking again shows nothing.
	[Fact]
	public void TheItemsReceivedPopupShowsItsItemsOnce()
	{
		Build();
		GetItmSuccess popup = GUIManager.GetItmSuccessPanel;
		popup.needshow = true;
		popup._setItems("10001,2,10005,1");
		Assert.True(popup.gameObject.activeSelf);
		Transform slots = popup.ItemContent;
		Assert.Equal("Small HP potion", slots.GetChild(0).GetChild(1).GetComponent<UILabel>().text);
		Assert.Equal("X2", slots.GetChild(0).GetChild(2).GetComponent<UILabel>().text);
		Assert.Equal("X1", slots.GetChild(1).GetChild(2).GetComponent<UILabel>().text);
		Assert.False(slots.GetChild(2).gameObject.activeSelf);
		PlayScene.Click(popup.transform.Find("btn_close").gameObject);
		Assert.False(popup.gameObject.activeSelf);

		popup._setItems("10001,1");
		Assert.False(popup.gameObject.activeSelf);
	}

	// The corner notices show one at a time (name, button text, a 7 s countdown); the button uses
	// the item and the next notice shows; closing it uses nothing.
	[Fact]
	public void CornerNoticesActOneAtATime()
	{
		Build();
		LoadItems();
		PlayScene.Connect();
		PlayScene.Receive(new s2c_bag_change { add = new List<ItemInfo> { Item(7, 10001, 2), Item(8, 10005, 1) } });
		PlayScene.Sent();
		UIToolRightBottonTip tip = UIToolTipManager.Instance.ToolRightBottonTip;
		List<SisterNoticeData> notices = new List<SisterNoticeData>();
		notices.Add(new SisterNoticeData { data = PlayerManager.bagPacks.GetItemDataBytpid(10001), type = "item", label = "use" });
		notices.Add(new SisterNoticeData { data = PlayerManager.bagPacks.GetItemDataBytpid(10005), type = "item", label = "use" });
		UIToolTipManager.Instance.ShowRightBottonTip(notices, true);
		PlayerLoop.Step(2);
		Assert.EndsWith("Small HP potion", tip.Name.text);
		Assert.Equal("사용", tip.BtnName.text);
		Assert.Equal("7s", tip.Timer.text);

		PlayScene.Click(tip.BtnName.gameObject);
		c2s_use_item use = Assert.IsType<c2s_use_item>(PlayScene.Last<c2s_use_item>());
		Assert.Equal(10001u, use.tpid);
		PlayerLoop.Step(2);
		Assert.EndsWith("Revive stone", tip.Name.text);
		PlayScene.Click(tip.transform.Find("btn_close").gameObject);
		Assert.False(tip.gameObject.activeSelf);
		Assert.DoesNotContain(PlayScene.Sent(), r => r is c2s_use_item);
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

	// The ride trial takes the worn ride off, starts the trial's countdown and shows the ride page
	// with the rides to buy; its button puts the trial ride on.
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
		PlayScene.Receive(new s2c_bag_change { add = new List<ItemInfo> { Item(7, 44522, 1) } });
		PlayScene.Sent();
		UIExperienceTip page = GUIManager.ExperiencePanel;
		page.ShowExGuideData(1);
		c2s_change_eqp off = Assert.IsType<c2s_change_eqp>(PlayScene.Last<c2s_change_eqp>());
		Assert.Equal(9u, off.id);
		Assert.False(off.add);
		Assert.Equal(3000, PlayerPrefs.GetInt("5_320"));
		Assert.True(page.gameObject.activeSelf);
		Assert.Equal("44522", page.Buybtn1.name);
		Assert.Equal("44523", page.Buybtn2.name);
		Assert.Equal("300", page.RidePrice2.text);
		Assert.Equal("150", page.RidePrice3.text);

		PlayScene.Click(page.BtnEXperience);
		c2s_change_eqp on = Assert.IsType<c2s_change_eqp>(PlayScene.Last<c2s_change_eqp>());
		Assert.Equal(7u, on.id);
		Assert.True(on.add);
		Assert.False(page.gameObject.activeSelf);
		PlayerPrefs.DeleteKey("5_320");
	}
}
