using System;
using System.Collections.Generic;
using System.Threading;
using NetSocket;
using NetSocket.Request;
using ServerStandIn;
using Xunit;

[Collection("play")]
public class ShopTests
{
	// The game's own socket client, logged in to a character of the in-process stand-in with the
	// replies joined by MsgManager, runs until done() holds (or gives up).
	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++)
		{
			Thread.Sleep(10);
			Connection.Update();
		}
	}

	static StandInServer Online(string name)
	{
		StandInServer srv = StandInServer.Start("127.0.0.1", 0, 0, null);
		StandInServer.Account a = srv.Login(name, "pw");
		c2s_creat_char create = new c2s_creat_char();
		create.name = name;
		create.carr = 1;
		uint cid = (uint)srv.CreateChar(a, create).cid;
		// MsgManager's joins, but for the entry's own (they load the start's scenes).
		new MsgManager();
		MessageHandler.handlers.Remove(new s2c_char_list().msg_type_);
		MessageHandler.handlers.Remove(new s2c_ret_map_change().msg_type_);
		PlayerManager.characterInfo.name = "";
		NetworkManager.ClientHandle.Connect("127.0.0.1", srv.TcpPort, srv.NewToken(a), a.uid);
		Until(() => NetworkManager.ClientHandle.IsConnected);
		c2s_select_char select = new c2s_select_char();
		select.cid = cid;
		NetworkManager.ClientHandle.Send(select);
		Until(() => PlayerManager.characterInfo.name == name);
		return srv;
	}

	// Buying with gems: the item comes into the bag and the gems go down by its price; a purchase
	// the gems cannot pay leaves both as they were. Over an item's daily limit the stand-in
	// refuses and the day's left count stays what the last purchase left.
	[Fact]
	public void BuyingTakesThePriceAndFillsTheBagUntilTheGemsOrTheDailyLimitRunOut()
	{
		Dictionary<uint, Action<Iclient_requst>> saved = new Dictionary<uint, Action<Iclient_requst>>(MessageHandler.handlers);
		StandInServer srv = Online("buyer");
		try
		{
			// The refusals' pop tip is the tip layer's (not built here): their codes are kept.
			List<int> refused = new List<int>();
			MessageHandler.handlers[new s2c_err_msg().msg_type_] = m => refused.Add(((s2c_err_msg)m).res);
			RoleInfo me = PlayerManager.characterInfo;
			BagPacks bag = PlayerManager.bagPacks;
			Assert.Equal(100, me.yb);
			int ran = 0;
			bag._buy_callback = () => ran++;
			bag.BuyItemNormal(0, 10004, 2, 1, -1);
			Until(() => ran == 1);
			Assert.Equal(40, me.yb);
			Assert.Equal(2, bag.GetItemCount(10004));

			bag.BuyItemNormal(0, 10004, 2, 1, -1);
			bag.BuyItemNormal(0, 10001, 2, 1, -1);
			Until(() => bag.GetItemCount(10001) == 2);
			Assert.Equal(38, me.yb);
			Assert.Equal(2, bag.GetItemCount(10004));
			Assert.Equal(1, GameDataManager.playerFunData.GetItemLeftCanBuyCnt(10001, 1));
			Assert.Equal(new List<int> { GameSide.ERR_NO_YB }, refused);

			bag.BuyItemNormal(0, 10001, 2, 1, -1);
			bag.BuyItemNormal(0, 10005, 3, 7, -1);
			Until(() => bag.GetItemCount(10005) == 3);
			Assert.Equal(2, bag.GetItemCount(10001));
			Assert.Equal(38, me.yb);
			Assert.Equal(4, me.bndyb);
			Assert.Equal(new List<int> { GameSide.ERR_NO_YB, GameSide.ERR_DAY_LIMIT }, refused);
		}
		finally
		{
			NetworkManager.ClientHandle.Disconnect(false);
			srv.Stop();
			MessageHandler.handlers.Clear();
			foreach (KeyValuePair<uint, Action<Iclient_requst>> kv in saved)
				MessageHandler.handlers[kv.Key] = kv.Value;
		}
	}
}
