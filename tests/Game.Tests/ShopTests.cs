using System;
using System.IO;
using System.Threading;
using NetSocket;
using ServerStandIn;
using UnityEngine;
using Xunit;

[FreshGame]
public class ShopTests
{
	// The server's answers, handled without running frames (frame timers stand still).
	static void Replies(Func<bool> done)
	{
		for (int t = 0; t < 10000 && !done(); t += 5)
		{
			Connection.Update();
			Thread.Sleep(5);
		}
	}

	// The item and market configs as the game loads them from the server, and the client's own.
	internal static void Configs(Online o)
	{
		LoadConfigManager.svrItemConfig.LoadItemConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(o.srv.DataDir, "items.xml"))));
		LoadConfigManager.svrMarketConfig.LoadMarketConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(o.srv.DataDir, "market.xml"))));
		LoadConfigManager.clientGeneralConfig._loadConifg(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "DataBase", "generalConfigAsset.xml")));
	}

	static TempShop Gems(uint tpid)
	{
		TempShop t = new TempShop();
		t.buyType = "shop";
		t.tpid = tpid;
		t.mktp = 1;
		t.gift_cid = -1;
		return t;
	}

	// The buy dialog's count and buy: the item comes into the bag and the gems go down by its
	// price; a count the gems cannot pay is the game's own "not enough" tip and nothing is sent.
	// Over an item's daily limit, and for bound gems, the stand-in answers from its state: the
	// refusal is the game's error tip.
	[Fact]
	public void BuyingTakesThePriceAndFillsTheBagUntilTheGemsOrTheDailyLimitRunOut()
	{
		using (Online o = new Online("buyer", 1))
		{
			Configs(o);
			RoleInfo me = PlayerManager.characterInfo;
			BagPacks bag = PlayerManager.bagPacks;
			UIToolTipManager tips = UIToolTipManager.Instance;
			UIToolTipShop dialog = tips.ToolTipShop;
			Assert.Equal(100, me.yb);
			tips.ShowShopSecondPad(true, Gems(10004));
			PlayScene.Click(dialog, "btn_add");
			Assert.Equal("60", dialog.Price.text);
			PlayScene.Click(dialog, "btn_buy");
			Assert.False(dialog.gameObject.activeSelf);
			Online.Pump(() => bag.GetItemCount(10004) == 2);
			Assert.Equal(40, me.yb);

			tips.ShowShopSecondPad(true, Gems(10004));
			PlayScene.Click(dialog, "btn_add");
			Assert.Equal("1", dialog.num.value);
			PlayScene.Click(dialog, "btn_buy");
			Online.Pump(() => me.yb == 10);
			tips.ShowShopSecondPad(true, Gems(10004));
			PlayScene.Click(dialog, "btn_buy");
			Assert.Equal("충전없이는 강해지기 힘들텐데？", tips.ToolPopTip.labMsg.text);
			Online.Pump(() => false, 300);
			Assert.Equal(3, bag.GetItemCount(10004));
			Assert.Equal(10, me.yb);

			bag.BuyItemNormal(0, 10001, 3, 1, -1);
			Online.Pump(() => GameDataManager.playerFunData.GetItemLeftCanBuyCnt(10001, 1) == 0);
			Assert.Equal(0, GameDataManager.playerFunData.GetItemLeftCanBuyCnt(10001, 1));
			Assert.Equal(3, bag.GetItemCount(10001));
			bag.BuyItemNormal(0, 10001, 1, 1, -1);
			Online.Pump(() => tips.ToolPopTip.labMsg.text != "충전없이는 강해지기 힘들텐데？");
			Assert.Equal("오늘 구매 한도를 넘었습니다", tips.ToolPopTip.labMsg.text);
			Assert.Equal(3, bag.GetItemCount(10001));
			Assert.Equal(7, me.yb);

			bag.BuyItemNormal(0, 10005, 3, 7, -1);
			Online.Pump(() => bag.GetItemCount(10005) == 3);
			Assert.Equal(4, me.bndyb);
			Assert.Equal(7, me.yb);
		}
	}

	// Bag slots (the buy dialog's request for them): bought, the gems go and the server's answer
	// opens the slots.
	[Fact]
	public void BoughtBagSlotsOpen()
	{
		using (Online o = new Online("packer", 1))
		{
			BagPacks bag = PlayerManager.bagPacks;
			Assert.True(Online.Pump(() => bag.bagOpenCount == 60));
			bag.mod_pkg_spc(2, 0);
			Assert.True(Online.Pump(() => bag.bagOpenCount == 62));
			Assert.Equal(80, PlayerManager.characterInfo.yb);
		}
	}

	// Recharge and bundles: the offers read their prices in won; the chosen offer (its cell the one
	// highlighted), and the bundle the tab selects once the server's list of bought bundles
	// has come, go to the payment SDK, which answers unpaid; the game then grants nothing and shows
	// nothing (the gems, the bag and the tip layer stay as they were).
	[Fact]
	public void AnUnpaidRechargeGrantsNothing()
	{
		using (Online o = new Online("payer", 1))
		{
			Configs(o);
			OnlineShop shop = GUIManager.PadShop;
			int items = PlayerManager.bagPacks.BagItemPackIndexs.Count;
			shop.SetCurrentToggle(2);
			shop.ShowPad(true);
			Online.Pump(() => shop.BagPrefabList.childCount > 0);
			Assert.Equal("₩1,100", shop.PrefabList.Find("0").GetComponent<Ybprefab>().Pirce.text);
			Assert.Equal("₩5,500", shop.PrefabList.Find("1").GetComponent<Ybprefab>().Pirce.text);
			Assert.Equal("₩3,300", shop.BagPrefabList.Find("0").GetComponent<Ybprefab>().Pirce.text);
			StringWriter sdk = new StringWriter();
			TextWriter console = System.Console.Out;
			System.Console.SetOut(sdk);
			try
			{
				PlayerLoop.OnClick(shop.PrefabList.Find("0").gameObject);
				PlayerLoop.OnClick(shop.Btnschool.transform.Find("btn_pay").gameObject);
				PlayerLoop.OnClick(shop.BagToggle.gameObject);
				PlayerLoop.OnClick(shop.BtnBag.transform.Find("btn_pay").gameObject);
			}
			finally
			{
				System.Console.SetOut(console);
			}
			Assert.True(shop.PrefabList.Find("0/toggle").GetComponent<UIToggle>().value);
			Assert.False(shop.PrefabList.Find("1/toggle").GetComponent<UIToggle>().value);
			Assert.Contains("payment cancelled {\"u8UserId\"", sdk.ToString());
			Assert.Contains("\"productId\":\"gold_60\"", sdk.ToString());
			Assert.Contains("\"productId\":\"bag_starter\"", sdk.ToString());
			Online.Pump(() => false, 300);
			Assert.Equal(100, PlayerManager.characterInfo.yb);
			Assert.Equal(items, PlayerManager.bagPacks.BagItemPackIndexs.Count);
			Assert.False(UIToolTipManager.Instance.ToolPopTip.gameObject.activeSelf);
		}
	}

	// First top-up: before any top-up the window shows the first four rewards of the character's
	// row (a warrior who picked the evil side, camp 2) and the top-up button; it leads to the shop's
	// recharge tab.
	[Fact]
	public void FirstTopUpShowsItsRewardsAndLeadsToTheRechargeTab()
	{
		using (Online o = new Online("newcomer", 1))
		{
			Configs(o);
			Pad_ChoseCamp pick = GUIManager.ChoseCampPanel;
			pick.ShowPad(true);
			PlayerLoop.OnClick(pick.transform.Find("evil").gameObject);
			PlayerLoop.OnClick(pick.transform.Find("btn_sure").gameObject);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.camp == 2));
			FirstRecharge first = GUIManager.FirstRechargePanel;
			first.ShowPad(true);
			Assert.True(first.IsShow());
			Assert.Equal(4, first.ShowItems.childCount);
			Assert.Equal("scan", first.BtnText.spriteName);
			PlayerLoop.OnClick(first.BtnText.gameObject);
			Online.Pump(() => GUIManager.PadShop.IsShow(), 1000);
			Assert.True(GUIManager.PadShop.RecToggle.value);
		}
	}

	// VIP: a non-member's tab offers the membership item (the buy dialog at its gem price) and no
	// claim; using the item makes a member, whose tab claims the reward once.
	[Fact]
	public void TheVipCardMakesAMemberWhoClaimsTheRewardOnce()
	{
		using (Online o = new Online("crown", 1))
		{
			Configs(o);
			OnlineShop shop = GUIManager.PadShop;
			shop.SetCurrentToggle(3);
			shop.ShowPad(true);
			Online.Pump(() => false, 300);
			Assert.Equal("즉시구매", shop.btn_get_buy.text);
			Assert.False(shop.bottom.enabled);
			PlayerLoop.OnClick(shop.bottom1);
			UIToolTipShop dialog = UIToolTipManager.Instance.ToolTipShop;
			Assert.Equal("30", dialog.Price.text);
			PlayScene.Click(dialog, "btn_buy");
			Online.Pump(() => PlayerManager.bagPacks.GetItemCount(10004) == 1);
			GameDataManager.itemData.UseItem(10004);
			Online.Pump(() => PlayerManager.characterInfo.isVip);
			Assert.Equal(0, PlayerManager.bagPacks.GetItemCount(10004));

			shop.UpdateAll();
			Online.Pump(() => shop.bottom.enabled);
			Assert.True(shop.bottom.enabled);
			Assert.Equal("구매", shop.btn_get_buy.text);
			PlayerLoop.OnClick(shop.bottom.gameObject);
			Online.Pump(() => false, 300);
			shop.UpdateAll();
			Online.Pump(() => !shop.bottom.enabled);
			Assert.False(shop.bottom.enabled);
		}
	}

	// An item shown by its kind has its quality's frame: the shop's hot slot of the VIP card
	// (quality 3 in items.xml), and so its buy dialog's.
	[Fact]
	public void AShopSlotsFrameShowsTheItemsQuality()
	{
		using (Online o = new Online("framer", 1))
		{
			Configs(o);
			OnlineShop shop = GUIManager.PadShop;
			shop.ShowPad(true);
			Assert.True(Online.Pump(() => shop.Hot_panel.GetComponentInChildren<shopItem>() != null));
			shopItem card = shop.Hot_panel.GetComponentInChildren<shopItem>();
			Assert.Equal(10004u, card.item.bagItem.info.tpid);
			Assert.Equal("qual_3", card.item.frame.spriteName);
			PlayerLoop.OnClick(card.gameObject);
			Assert.Equal("qual_3", UIToolTipManager.Instance.ToolTipShop.item.frame.spriteName);
		}
	}

	// Arena attempts: the dialog's count stops at what is left to buy today (typed or added);
	// buying takes the gems and the answer tells what was bought; a count the gems cannot pay is
	// refused before anything is sent.
	[Fact]
	public void ArenaAttemptsAreBoughtUpToTheDayLimit()
	{
		using (Online o = new Online("fighter", 30))
		{
			UIToolTipManager tips = UIToolTipManager.Instance;
			UIToolPvpBuyCountTip tip = tips.ToolPvpBuyCountTip;
			RoleInfo me = PlayerManager.characterInfo;
			tip.SetMsg(10, 3, 0);
			tips.ShowToolPvpBuyCountTip();
			PlayerLoop.OnType(tip.num.gameObject, "5");
			Assert.Equal("3", tip.num.value);
			Assert.Equal("[ffffff]30[-]", tip.Price.text);
			PlayScene.Click(tip, "btn_minus");
			PlayScene.Click(tip, "btn_buy");
			Assert.False(tip.gameObject.activeSelf);
			string bought = "2회의 도전기회를 구입，20다이아 사용하셨습니다.";
			Replies(() => tips.ToolPopTip.labMsg.text == bought);
			Assert.Equal(bought, tips.ToolPopTip.labMsg.text);
			Assert.Equal(80, me.yb);

			tip.SetMsg(10, 3, 2);
			tips.ShowToolPvpBuyCountTip();
			PlayScene.Click(tip, "btn_add");
			Assert.Equal("1", tip.num.value);
			me.yb = 5;
			PlayScene.Click(tip, "btn_buy");
			Assert.Equal("보유GOLD가 부족합니다.", tips.ToolPopTip.labMsg.text);
			Online.Pump(() => false, 300);
			Assert.Equal(5, me.yb);
		}
	}

	// The VIP pad (Pad_Vip; the main screen's Lua part opens it through LuaPanelManager, a Lua
	// screen the scene preloads, none of GUIManager's screens): a non-member buys the card, which
	// is used at once on arrival (its 30 days show); the member then claims the reward once. A mage's
	// reward row (its camp, sex and class's vipawd) is shown.
	[Fact]
	public void TheVipPadBuysTheCardUsesItAndClaimsOnce()
	{
		using (Online o = new Online("crown2", 1, 2))
		{
			Configs(o);
			// The scene's preloaded Lua screens.
			GameObject lua = new GameObject("LuaBindingPanel");
			lua.transform.parent = o.gui.transform;
			Pad_Vip pad = (Pad_Vip)lua.AddComponent<LuaBindingPanel>().luaPanel.Find(p => p is Pad_Vip);
			PlayerLoop.OnClick(GUIManager.MainGUIPanel.transform.Find("btn_crown").gameObject);
			Online.Pump(() => pad.btn_get_text.text == "구매");
			Assert.True(pad.IsShow());
			Assert.True(pad.state.activeSelf);
			PlayerLoop.OnClick(pad.bottom);
			UIToolTipShop dialog = UIToolTipManager.Instance.ToolTipShop;
			Assert.Equal("30", dialog.Price.text);
			PlayScene.Click(dialog, "btn_buy");
			Online.Pump(() => PlayerManager.characterInfo.isVip);
			Assert.True(PlayerManager.characterInfo.isVip);
			Assert.Equal(0, PlayerManager.bagPacks.GetItemCount(10004));

			pad.UpdateAll();
			Online.Pump(() => pad.btn_get_text.text == "수락");
			Assert.False(pad.state.activeSelf);
			Assert.Equal("[fff004]잔여 CROWN ：[-]30", pad.day.text);
			Assert.Equal(10001u, pad.awardItems[0].bagItem.info.tpid);
			PlayerLoop.OnClick(pad.bottom);
			pad.UpdateAll();
			Online.Pump(() => pad.bottom1.activeSelf);
			Assert.False(pad.bottom.activeSelf);
		}
	}

	// Auction buy: the dialog shows the item, its count and price; a price above the gems is the
	// game's tip and nothing is sent; otherwise the buy is sent and, as nothing was ever put up
	// for auction on the stand-in, refused with the server's error (nothing taken, nothing given).
	[Fact]
	public void AnAuctionBuyBeyondTheGemsIsNotSentAndAMissingLotIsRefused()
	{
		using (Online o = new Online("bidder", 1))
		{
			Configs(o);
			UIToolTipManager tips = UIToolTipManager.Instance;
			UIToolMarketBuy dialog = tips.ToolTipMarketBuy;
			NetSocket.Request.auc_itm lot = new NetSocket.Request.auc_itm();
			lot.cid = 99;
			lot.yb = 500;
			lot.itm = new BaseItemInfo { id = 7, tpid = 10001, cnt = 2 };
			tips.ShowMarketBuy(true, lot);
			Assert.Equal("2", dialog.labCnt.text);
			Assert.Equal("500", dialog.labPrice.text);
			PlayScene.Click(dialog, "btn_buy");
			Assert.Equal("다이아가 부족합니다", tips.ToolPopTip.labMsg.text);
			Assert.False(dialog.gameObject.activeSelf);

			lot.yb = 40;
			tips.ShowMarketBuy(true, lot);
			PlayScene.Click(dialog, "btn_buy");
			string refused = SystemManager.database.GetLanguagePark("ServerErrorCode", GameSide.ERR_UNKNOWN.ToString());
			Online.Pump(() => tips.ToolPopTip.labMsg.text == refused);
			Assert.Equal(refused, tips.ToolPopTip.labMsg.text);
			Assert.Equal(100, PlayerManager.characterInfo.yb);
		}
	}

	// The shop tab's consumables and gold-sell pages list their market rows (pages 4 and 5),
	// priced in gems; a buy from each fills the bag and takes the item's price.
	[Fact]
	public void TheConsumablesAndGoldSellPagesSellTheirRows()
	{
		using (Online o = new Online("stocker", 1))
		{
			Configs(o);
			OnlineShop shop = GUIManager.PadShop;
			shop.ShowPad(true);
			Online.Pump(() => false, 300);
			// The bag's pages built after the shop's own leave those as they are.
			shop.initPacbag();
			string[] pages = { "consumables", "goldsell" };
			uint[] items = { 10009, 10008 };
			for (int i = 0; i < 2; i++)
			{
				PlayerLoop.OnClick(shop.toggleParent.transform.Find(pages[i]).gameObject);
				shopItem cell = (i == 0 ? shop.consumables_panel : shop.goldsell_panel).GetComponentInChildren<shopItem>();
				Assert.Equal(items[i], cell.item.bagItem.info.tpid);
				PlayerLoop.OnClick(cell.gameObject);
				PlayScene.Click(UIToolTipManager.Instance.ToolTipShop, "btn_buy");
				Assert.True(Online.Pump(() => PlayerManager.bagPacks.GetItemCount((int)items[i]) == 1));
			}
			Assert.Equal(96, PlayerManager.characterInfo.yb);
		}
	}

	// The shop's first open (on the VIP tab, as the main screen's VIP button opens it)
	// shows that tab's parts only; the shop tab shows the hot page, its toggle on, the other pages
	// hidden; the recharge tab its own list only.
	[Fact]
	public void EachShopTabAndPageShowsItsOwnPartsOnly()
	{
		using (Online o = new Online("browser", 1))
		{
			Configs(o);
			OnlineShop shop = GUIManager.PadShop;
			shop.SetCurrentToggle(3);
			shop.ShowPad(true);
			Online.Pump(() => false, 300);
			Assert.True(shop.bottom1.activeInHierarchy);
			Assert.False(shop.Hot_panel.activeInHierarchy);
			Assert.False(shop.PrefabList.gameObject.activeInHierarchy);
			PlayerLoop.OnClick(shop.ShopToggle.gameObject);
			Online.Pump(() => false, 100);
			Assert.True(shop.hometog.value);
			Assert.True(shop.Hot_panel.activeInHierarchy);
			Assert.False(shop.Grow_panel.activeInHierarchy || shop.BndSell_panel.activeInHierarchy);
			Assert.False(shop.ItemsList.gameObject.activeInHierarchy || shop.BagPrefabList.gameObject.activeInHierarchy);
			PlayerLoop.OnClick(shop.RecToggle.gameObject);
			Assert.True(shop.PrefabList.gameObject.activeInHierarchy);
			Assert.False(shop.Hot_panel.activeInHierarchy || shop.bottom1.activeInHierarchy);
		}
	}
}
