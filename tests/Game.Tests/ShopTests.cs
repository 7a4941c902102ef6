using System.IO;
using ServerStandIn;
using UnityEngine;
using Xunit;

public class ShopTests
{
	static void Click(UIToolTipShop dialog, string button)
	{
		PlayerLoop.OnClick(dialog.transform.Find(button).gameObject);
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
			// The item prices, as the game loads them from the server's config files.
			LoadConfigManager.svrItemConfig.LoadItemConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(o.srv.DataDir, "items.xml"))));
			RoleInfo me = PlayerManager.characterInfo;
			BagPacks bag = PlayerManager.bagPacks;
			UIToolTipManager tips = UIToolTipManager.Instance;
			UIToolTipShop dialog = tips.ToolTipShop;
			Assert.Equal(100, me.yb);
			tips.ShowShopSecondPad(true, Gems(10004));
			Click(dialog, "btn_add");
			Assert.Equal("60", dialog.Price.text);
			Click(dialog, "btn_buy");
			Assert.False(dialog.gameObject.activeSelf);
			Online.Pump(() => bag.GetItemCount(10004) == 2);
			Assert.Equal(40, me.yb);

			tips.ShowShopSecondPad(true, Gems(10004));
			Click(dialog, "btn_add");
			Assert.Equal("1", dialog.num.value);
			Click(dialog, "btn_buy");
			Online.Pump(() => me.yb == 10);
			tips.ShowShopSecondPad(true, Gems(10004));
			Click(dialog, "btn_buy");
			Assert.Equal("충전없이는 강해지기 힘들텐데？", tips.ToolPopTip.labMsg.text);
			Online.Pump(() => false, 300);
			Assert.Equal(3, bag.GetItemCount(10004));
			Assert.Equal(10, me.yb);

			bag.BuyItemNormal(0, 10001, 3, 1, -1);
			Online.Pump(() => bag.GetItemCount(10001) == 3);
			Assert.Equal(0, GameDataManager.playerFunData.GetItemLeftCanBuyCnt(10001, 1));
			bag.BuyItemNormal(0, 10001, 1, 1, -1);
			Online.Pump(() => tips.ToolPopTip.labMsg.text == GameSide.ERR_DAY_LIMIT.ToString());
			Assert.Equal(GameSide.ERR_DAY_LIMIT.ToString(), tips.ToolPopTip.labMsg.text);
			Assert.Equal(3, bag.GetItemCount(10001));
			Assert.Equal(7, me.yb);

			bag.BuyItemNormal(0, 10005, 3, 7, -1);
			Online.Pump(() => bag.GetItemCount(10005) == 3);
			Assert.Equal(4, me.bndyb);
			Assert.Equal(7, me.yb);
		}
	}
}
