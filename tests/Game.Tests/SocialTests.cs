using System.Collections.Generic;
using NetSocket.Request;
using ServerStandIn;
using UnityEngine;
using Xunit;

[FreshGame]
[Collection("online")]
public class SocialTests
{
	static List<string> Rows(Transform list)
	{
		List<string> names = new List<string>();
		foreach (template_firend row in list.GetComponentsInChildren<template_firend>())
			names.Add(row.name.text);
		return names;
	}

	static void Click(GameObject parent, string name)
	{
		UICamera.Tap(parent.transform.Find(name).gameObject);
	}

	// The friends window from its buttons: no options before a row is chosen; the suggested tab lists the players online, "add all"
	// makes them friends (the next suggestions are empty), a row's delete takes one off (the chosen
	// name closes with the options); an empty name adds nobody.
	[Fact]
	public void FriendsWindowSuggestsAddsAllAndDeletes()
	{
		using (Online on = new Online("ann", 50))
		{
			on.Peer("bob", 50, new List<Iclient_requst>());
			on.Peer("cat", 47, new List<Iclient_requst>());
			FriendPanel fp = GUIManager.FriendPanel;
			fp.ShowPad(true);
			Assert.False(fp.FriendOptPanel.activeInHierarchy);
			Assert.True(Online.Pump(() => GameDataManager.buddyData.getBecomeBuddyList().Count == 2));
			fp.transform.Find("Toggle_4").GetComponent<UIToggle>().value = true;
			Assert.Equal(new[] { "bob", "cat" }, Rows(fp.listParent.transform).ToArray());

			UICamera.Tap(fp.addAll);
			Assert.True(Online.Pump(() => GameDataManager.buddyData.getBuddyCnt(1) == 2));
			UICamera.Tap(fp.addAll.transform.Find("btn_change").gameObject);
			Assert.True(Online.Pump(() => Rows(fp.listParent.transform).Count == 0));
			fp.transform.Find("Toggle_1").GetComponent<UIToggle>().value = true;
			Assert.Equal(new[] { "bob", "cat" }, Rows(fp.listParent.transform).ToArray());
			Assert.Equal("친구：[ff0000]2/2", fp.firend_num.text);

			UICamera.Tap(fp.listParent.GetComponentsInChildren<template_firend>()[0].btn_onLien.gameObject);
			Assert.Equal("bob", fp.OptNameLabel.text);
			Assert.True(fp.OptNameLabel.gameObject.activeInHierarchy);
			Click(fp.FriendOptPanel, "OnClickDel");
			Assert.True(Online.Pump(() => Rows(fp.listParent.transform).Count == 1));
			Assert.False(fp.OptNameLabel.gameObject.activeInHierarchy);
			Assert.Equal("cat", Rows(fp.listParent.transform)[0]);
			Assert.Equal("친구：[ff0000]1/1", fp.firend_num.text);

			UICamera.Tap(fp.btn_add.gameObject);
			UICamera.Type(fp.friendName.gameObject, "");
			Click(fp.addfriendPanel, "btn_sure");
			Assert.True(fp.addfriendPanel.activeSelf);
		}
	}

	// A friend's row opens its options; the window's online poll (every 3 s) redraws the list and
	// leaves them open: 5 s later their private chat opens the chat room.
	[Fact]
	public void FriendsOptionsStayOpenThroughTheOnlinePoll()
	{
		using (Online on = new Online("kim", 30))
		{
			on.Peer("lou", 30, new List<Iclient_requst>());
			FriendPanel fp = GUIManager.FriendPanel;
			fp.ShowPad(true);
			Assert.True(Online.Pump(() => GameDataManager.buddyData.getBecomeBuddyList().Count == 1));
			fp.transform.Find("Toggle_4").GetComponent<UIToggle>().value = true;
			UICamera.Tap(fp.addAll);
			Assert.True(Online.Pump(() => GameDataManager.buddyData.getBuddyCnt(1) == 1));
			fp.transform.Find("Toggle_1").GetComponent<UIToggle>().value = true;
			UICamera.Tap(fp.listParent.GetComponentInChildren<template_firend>().btn_onLien.gameObject);
			Online.Pump(() => false, 5000);
			Assert.True(fp.FriendOptPanel.activeInHierarchy);
			Click(fp.FriendOptPanel, "OnClickPrivate");
			Assert.True(GUIManager.chattingroomPanel.IsShow());
		}
	}

	// The mailbox a new character finds: a mail tapped opens with its text, a mail with
	// attachments left is not deleted, the attachments are claimed (the row's icon goes), then the
	// mail is deleted through the confirmation and its row is gone; the other mail opens on a tap,
	// and once it is deleted too the box shows no mail's text and no delete button.
	[Fact]
	public void MailboxReadsClaimsAndDeletes()
	{
		using (Online on = new Online("dan", 10))
		{
			mailPanel mp = GUIManager.MailPanel;
			Assert.True(Online.Pump(() => GameDataManager.mailData._mail_list.Count == 2));
			mp.ShowPad(true);
			Assert.Equal(2, mp.mailParant.GetComponentsInChildren<template_mail>().Length);
			Online.Pump(() => false, 100);
			template_mail welcome = mp.mailList[1];
			UICamera.Tap(welcome.gameObject);
			Assert.True(Online.Pump(() => mp.mailTitle.text == "Welcome"));
			Assert.Equal("A small gift for the road.", mp.mailDesc.text);
			Assert.True(welcome.icon.gameObject.activeSelf);

			UICamera.Tap(mp.right.transform.Find("btn_del").gameObject);
			Online.Pump(() => false, 200);
			Assert.Equal(2, GameDataManager.mailData._mail_list.Count);

			UICamera.Tap(mp.right.transform.Find("btn_get").gameObject);
			Assert.True(Online.Pump(() => !welcome.icon.gameObject.activeSelf));
			Assert.Equal(0u, GameDataManager.mailData._mail_list[0].itms_cnt);

			UICamera.Tap(mp.right.transform.Find("btn_del").gameObject);
			UICamera.Tap(UIToolTipManager.Instance.ToolSystemTip.sureBtn);
			Assert.True(Online.Pump(() => GameDataManager.mailData._mail_list.Count == 1));
			Assert.False(mp.mailList.ContainsKey(1));
			Assert.Single(mp.mailParant.GetComponentsInChildren<template_mail>());

			UICamera.Tap(mp.mailList[2].gameObject);
			Assert.True(Online.Pump(() => mp.mailTitle.text == "Notice"));
			UICamera.Tap(mp.right.transform.Find("btn_del").gameObject);
			UICamera.Tap(UIToolTipManager.Instance.ToolSystemTip.sureBtn);
			Assert.True(Online.Pump(() => GameDataManager.mailData._mail_list.Count == 0));
			Assert.True(mp.none.activeInHierarchy);
			Assert.False(mp.mailTitle.gameObject.activeInHierarchy);
			Assert.False(mp.right.transform.Find("btn_del").gameObject.activeInHierarchy);
		}
	}

	// Two lines typed in the chat room reach everyone online, the shielded word starred, the first
	// on the world channel, the second on the nearby one picked by its radio: the HUD's feed and the
	// room's list show them in order with the sender's name and channel, the other player gets the same text.
	[Fact]
	public void ChatLinesReachEveryoneWithShieldedWordsStarred()
	{
		using (Online on = new Online("eve", 10))
		{
			List<Iclient_requst> bob = new List<Iclient_requst>();
			on.Peer("bob", 10, bob);
			ChattingRoomPanel room = GUIManager.chattingroomPanel;
			room.ShowPad(true);
			UICamera.Type(room.input.gameObject, "hello fool");
			UICamera.Tap(room.sendBtn);
			Assert.True(Online.Pump(() => room.msgTable.GetComponentsInChildren<ShowChatPrebab>().Length == 1));
			UICamera.Tap(room.radios[3].gameObject);
			UICamera.Type(room.input.gameObject, "see you");
			UICamera.Tap(room.sendBtn);
			Assert.True(Online.Pump(() => room.msgTable.GetComponentsInChildren<ShowChatPrebab>().Length == 2));
			ShowChatPrebab[] rows = room.msgTable.GetComponentsInChildren<ShowChatPrebab>();
			Assert.Contains("hello *", rows[0].selftalktable.text);
			Assert.Contains("see you", rows[1].selftalktable.text);
			Assert.Equal("附近", rows[1].selftalktype.spriteName);
			List<string> feed = new List<string>();
			foreach (template_main_chat line in GUIManager.MainGUIPanel.GetComponentsInChildren<template_main_chat>())
				if (line != GUIManager.MainGUIPanel.template_chat)
					feed.Add(line._type.spriteName + line._text.text);
			Assert.Equal(2, feed.Count);
			Assert.Contains("世界          [u]eve[/u]:hello *", feed);
			Assert.True(Online.Pump(() => { lock (bob) return bob.FindAll(m => m is s2c_chat_msg).Count == 2; }));
			lock (bob)
				Assert.Equal("hello *", ((s2c_chat_msg)bob.Find(m => m is s2c_chat_msg)).msg);
		}
	}

	// The chat room, with the peers bob and cat online.
	static ChattingRoomPanel RoomWithBobAndCat(Online on, List<Iclient_requst> bob, List<Iclient_requst> cat)
	{
		on.Peer("bob", 10, bob);
		on.Peer("cat", 10, cat);
		return GUIManager.chattingroomPanel;
	}

	// A line typed in the chat room on the channel of that radio.
	static void Say(ChattingRoomPanel room, int radio, string text)
	{
		UICamera.Tap(room.radios[radio].gameObject);
		UICamera.Type(room.input.gameObject, text);
		UICamera.Tap(room.sendBtn);
	}

	// A team line from a player in no team, and a guild line from one in no guild, are refused with
	// the server's tips; once in a team, a team line reaches its members alone (not a player outside).
	[Fact]
	public void TeamAndGuildLinesReachTheirMembersAlone()
	{
		using (Online on = new Online("eve", 10))
		{
			List<Iclient_requst> bob = new List<Iclient_requst>(), cat = new List<Iclient_requst>();
			ChattingRoomPanel room = RoomWithBobAndCat(on, bob, cat);
			room.ShowPad(true);
			// Its radios are ready from the next frame.
			Online.Pump(() => false, 50);
			foreach (int code in new[] { GameSide.ERR_NO_TEAM, GameSide.ERR_NO_CLAN })
			{
				Say(room, code == GameSide.ERR_NO_TEAM ? 7 : 4, "anyone?");
				Assert.True(Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.labMsg.text == SystemManager.database.GetLanguagePark("ServerErrorCode", code.ToString())));
			}
			Assert.Empty(room.msgTable.GetComponentsInChildren<ShowChatPrebab>());

			TeamTests.TeamWithMember(on, 101);
			Say(room, 7, "go");
			Assert.True(Online.Pump(() => room.msgTable.GetComponentsInChildren<ShowChatPrebab>().Length == 1));
			Assert.True(Online.Pump(() => { lock (bob) return bob.Exists(m => m is s2c_chat_msg); }));
			lock (cat)
				Assert.DoesNotContain(cat, m => m is s2c_chat_msg);
		}
	}

	// A whisper (the friends window's private chat names its target) reaches the sender, shown as
	// "to bob", and bob alone; one to a player not online is refused with the server's tip.
	[Fact]
	public void WhisperReachesItsTargetAlone()
	{
		using (Online on = new Online("eve", 10))
		{
			List<Iclient_requst> bob = new List<Iclient_requst>(), cat = new List<Iclient_requst>();
			ChattingRoomPanel room = RoomWithBobAndCat(on, bob, cat);
			room.ShowPad(true, 5);
			room.AddPrivateChat("bob");
			UICamera.Type(room.input.gameObject, "psst");
			UICamera.Tap(room.sendBtn);
			Assert.True(Online.Pump(() => room.msgTable.GetComponentsInChildren<ShowChatPrebab>().Length == 1));
			Assert.Equal("bob:", room.msgTable.GetComponentInChildren<ShowChatPrebab>().selfname.text);
			Assert.True(Online.Pump(() => { lock (bob) return bob.Exists(m => m is s2c_chat_msg); }));

			room.AddPrivateChat("dan");
			UICamera.Type(room.input.gameObject, "anyone?");
			UICamera.Tap(room.sendBtn);
			Assert.True(Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.gameObject.activeSelf));
			Assert.Equal(SystemManager.database.GetLanguagePark("ServerErrorCode", GameSide.ERR_CHAT.ToString()), UIToolTipManager.Instance.ToolPopTip.labMsg.text);
			lock (cat)
				Assert.DoesNotContain(cat, m => m is s2c_chat_msg);
		}
	}

	// The whisper's target shows on the private channel alone: after a whisper, the world
	// channel's radio hides it.
	[Fact]
	public void WhisperNameShowsOnThePrivateChannelOnly()
	{
		using (Online on = new Online("orla", 10))
		{
			ChattingRoomPanel room = GUIManager.chattingroomPanel;
			room.ShowPad(true, 5);
			room.AddPrivateChat("finn");
			Online.Pump(() => false, 50);
			Assert.True(room.privateLabel.gameObject.activeInHierarchy);
			UICamera.Tap(room.radios[10].gameObject);
			Assert.False(room.privateLabel.gameObject.activeInHierarchy);
		}
	}

	// Another player's line in the chat room: a tap on its head opens that player's options,
	// whose add friend closes them with the tips' background and makes them a friend; the player's own row
	// shows no other's head.
	[Fact]
	public void ChatRowsHeadOpensThatPlayersOptions()
	{
		using (Online on = new Online("eve", 10))
		{
			List<Iclient_requst> bob = new List<Iclient_requst>(), cat = new List<Iclient_requst>();
			ChattingRoomPanel room = RoomWithBobAndCat(on, bob, cat);
			room.ShowPad(true);
			Online.Pump(() => false, 50);
			Say(room, 10, "hi");
			Assert.True(Online.Pump(() => room.msgTable.GetComponentsInChildren<ShowChatPrebab>().Length == 1));
			c2s_chat_msg line = new c2s_chat_msg();
			line.tp = 10;
			line.msg = "hello";
			on.PeerSend(0, line);
			Assert.True(Online.Pump(() => room.msgTable.GetComponentsInChildren<ShowChatPrebab>().Length == 2));
			ShowChatPrebab[] rows = room.msgTable.GetComponentsInChildren<ShowChatPrebab>();
			Assert.False(rows[0].otherheadsprite.gameObject.activeInHierarchy);
			UICamera.Tap(rows[1].otherheadsprite.gameObject);
			UIToolCheckInfoTip tip = UIToolTipManager.Instance.ToolCheckInfoTip;
			Assert.True(tip.gameObject.activeSelf);
			Assert.Equal("bob", tip.labName.text);
			Assert.True(UIToolTipManager.Instance.bg.activeSelf);
			UICamera.Tap(tip.btnGrid.transform.Find("addFriend").gameObject);
			Assert.False(UIToolTipManager.Instance.bg.activeSelf);
			Assert.True(Online.Pump(() => GameDataManager.buddyData.getBuddyCnt(1) == 1));
		}
	}

	// A suggested player's row adds them as a friend; a proposal to them below level 46 opens
	// nothing; their row's "view" closes the friends window (and the chat room under it)
	// and opens their profile from the server's answer (no bonus: 0%); closing it brings the friends window back.
	[Fact]
	public void FriendsProfileOpensFromTheRowAndReturns()
	{
		using (Online on = new Online("fay", 30))
		{
			uint gus = on.Peer("gus", 42, new List<Iclient_requst>());
			FriendPanel fp = GUIManager.FriendPanel;
			fp.ShowPad(true);
			Online.Pump(() => false, 50);
			UICamera.Tap(fp.transform.Find("Toggle_4").gameObject);
			Assert.True(Online.Pump(() => Rows(fp.listParent.transform).Count == 1));
			UICamera.Tap(fp.listParent.GetComponentInChildren<template_firend>().btn_onLien.gameObject);
			Assert.True(Online.Pump(() => GameDataManager.buddyData.isBuddyInList(1, gus)));
			UICamera.Tap(fp.transform.Find("Toggle_1").gameObject);
			Assert.Equal("42", fp.listParent.GetComponentInChildren<template_firend>().level.text);

			UICamera.Tap(fp.listParent.GetComponentInChildren<template_firend>().btn_onLien.gameObject);
			Click(fp.FriendOptPanel, "OnClickMarry");
			Assert.False(GUIManager.MarryPanel.IsShow());
			Assert.True(fp.IsShow());
			GUIManager.chattingroomPanel.ShowPad(true);
			UICamera.Tap(fp.listParent.GetComponentInChildren<template_firend>().btn_onLien.gameObject);
			Click(fp.FriendOptPanel, "OnClickView");
			RoleInfoScript ri = GUIManager.RoleInfoPanel;
			Assert.True(Online.Pump(() => ri.IsShow()));
			Assert.False(fp.IsShow());
			Assert.Equal("gus", ri.RoleName.text);
			Assert.Contains(SystemManager.database.GetLanguagePark("carr", "carr_0_1_0"), ri.goRoleAtt.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text);
			Assert.Equal("[DEF8EFFF]0%[-]", ri.goRoleAtt.transform.GetChild(12).GetChild(1).GetComponent<UILabel>().text);
			ri.ShowPad(false);
			Assert.True(fp.IsShow());
			Assert.False(GUIManager.chattingroomPanel.IsShow());
		}
	}

	// A proposal from a friend online opens the answer page with the proposer's details; agreeing
	// marries both (bond level 1 to each). A second proposal to the married player is refused.
	[Fact]
	public void ProposalReceivedAndAgreedMarriesBoth()
	{
		using (Online on = new Online("hal", 50))
		{
			List<Iclient_requst> ivy = new List<Iclient_requst>();
			uint icid = on.Peer("ivy", 48, ivy);
			c2s_marry_msg ask = new c2s_marry_msg();
			ask.tp = 1;
			ask.cid = on.cid;
			ask.id = 46001;
			on.PeerSend(0, ask);
			MarryPanel mp = GUIManager.MarryPanel;
			AskMarry page = mp.AskPage.GetComponent<AskMarry>();
			Assert.True(Online.Pump(() => mp.IsShow() && mp.AskPage.activeSelf));
			Assert.Equal(2, mp.page);
			Assert.False(page.RingItem.lockObj.activeSelf);

			UICamera.Tap(mp.AskPage.transform.Find("btn_agree").gameObject);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.marryid == icid));
			Assert.False(mp.IsShow());
			Assert.True(Online.Pump(() => { lock (ivy) return ivy.Exists(m => m is s2c_marry_res && ((s2c_marry_res)m).lvl == 1); }));

			on.PeerSend(0, ask);
			Assert.True(Online.Pump(() => { lock (ivy) return ivy.Exists(m => m is s2c_err_msg); }));
			Online.Pump(() => false, 100);
			Assert.False(mp.IsShow());
		}
	}

	// The HUD's marriage button for an unmarried player opens the proposal page (its two rings' names,
	// icons and qualities' frames); a friend's row proposes through it; once the friend agrees, the
	// button opens the couple page at the bond's level.
	[Fact]
	public void MarriagePageProposesThenShowsTheCouple()
	{
		using (Online on = new Online("lea", 50))
		{
			List<Iclient_requst> max = new List<Iclient_requst>();
			uint m = on.Peer("max", 48, max);
			MarryPanel mp = GUIManager.MarryPanel;
			LoadConfigManager.svrItemConfig.LoadItemConfig(ConfigBuilder.BuildCxml(System.IO.File.ReadAllBytes(System.IO.Path.Combine(on.srv.DataDir, "items.xml"))));
			mp.ShowPad(true, 0);
			Assert.True(mp._getMarryPage.gameObject.activeSelf);
			MarryRingitem[] rings = mp._getMarryPage.Rings;
			Assert.True(rings[0].gameObject.activeSelf && rings[1].gameObject.activeSelf);
			Assert.Equal(new[] { "은 반지", "금 반지" }, new[] { rings[0].ringName.text, rings[1].ringName.text });
			Assert.Equal("icon_ring_silver", rings[0].ringItem.icon.spriteName);
			Assert.Equal("qual_3", rings[1].ringItem.frame.spriteName);
			Assert.False(rings[0].ringItem.lockObj.activeSelf || rings[1].ringItem.lockObj.activeSelf);
			mp.ShowPad(false);

			GameDataManager.buddyData.add_buddy(m, 1);
			FriendPanel fp = GUIManager.FriendPanel;
			fp.ShowPad(true);
			Assert.True(Online.Pump(() => Rows(fp.listParent.transform).Count == 1));
			UICamera.Tap(fp.listParent.GetComponentInChildren<template_firend>().btn_onLien.gameObject);
			Click(fp.FriendOptPanel, "OnClickMarry");
			Assert.Equal("max", mp._getMarryPage.SELName.text);
			UICamera.Tap(mp._getMarryPage.getMarryBtn.gameObject);
			Assert.True(Online.Pump(() => { lock (max) return max.Exists(x => x is s2c_marry_res); }));
			c2s_marry_msg yes = new c2s_marry_msg();
			yes.tp = 2;
			yes.cid = on.cid;
			on.PeerSend(0, yes);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.marryid == m));
			mp.ShowPad(false);
			mp.ShowPad(true, 0);
			Assert.True(mp.ToMarryPage.activeSelf);
			Assert.Equal("level1", mp.ToMarryPage.GetComponent<ToMarry>().CurLevelSp.spriteName);
			mp.ShowPad(false);
		}
	}

	// Marries the player to a new player online, who proposes with the silver ring (the player agrees),
	// and opens the couple page; the spouse's cid.
	static uint Wed(Online on, string name, List<Iclient_requst> got)
	{
		uint spouse = on.Peer(name, 48, got);
		c2s_marry_msg ask = new c2s_marry_msg();
		ask.tp = 1;
		ask.cid = on.cid;
		ask.id = 10010;
		on.PeerSend(0, ask);
		MarryPanel mp = GUIManager.MarryPanel;
		Assert.True(Online.Pump(() => mp.IsShow() && mp.AskPage.activeSelf));
		UICamera.Tap(mp.AskPage.transform.Find("btn_agree").gameObject);
		Assert.True(Online.Pump(() => PlayerManager.characterInfo.marryid == spouse));
		mp.ShowPad(true, 0);
		return spouse;
	}

	static string PopTip()
	{
		Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.gameObject.activeSelf);
		return UIToolTipManager.Instance.ToolPopTip.labMsg.text;
	}

	// The couple page's interactions (marrydlg): each row's label and tip; hand and hug go out, their
	// points show and the rows done today turn off; the kiss is refused at gems equal to its price (the
	// tip leads to the shop's top-up page), asked for above it and taken.
	[Fact]
	public void CoupleInteractsAndTheKissCostsGems()
	{
		using (Online on = new Online("ron", 50))
		{
			ShopTests.Configs(on);
			Wed(on, "uma", new List<Iclient_requst>());
			ToMarry tm = GUIManager.MarryPanel.ToMarryPage.GetComponent<ToMarry>();
			Transform hand = tm.InteractionBtns[0].transform, kiss = tm.InteractionBtns[2].transform;
			Assert.Equal("손잡기", hand.GetChild(1).GetComponent<UILabel>().text);
			UICamera.Tap(tm.InteractionBtns[1].transform.GetChild(0).gameObject);
			Assert.StartsWith("하루에 한 번 포옹", UIToolTipManager.Instance.ToolRichManTip.labTips.text);
			UICamera.Tap(hand.GetChild(2).gameObject);
			UICamera.Tap(tm.InteractionBtns[1].transform.GetChild(2).gameObject);
			Assert.True(Online.Pump(() => tm.MarryProValue.text == "30/50"));
			Assert.False(hand.GetChild(2).GetComponent<UIButton>().isEnabled);
			Assert.True(kiss.GetChild(2).GetComponent<UIButton>().isEnabled);

			PlayerManager.characterInfo.yb = 60;
			UICamera.Tap(kiss.GetChild(2).gameObject);
			Assert.Equal("다이아가 부족합니다. 충전하시겠습니까?", UIToolTipManager.Instance.ToolDialogTip.labTitle.text);
			UICamera.Tap(UIToolTipManager.Instance.ToolDialogTip.queding);
			Assert.True(GUIManager.PadShop.IsShow());
			Assert.Equal(2, GUIManager.PadShop.CurrentToggle);
			GUIManager.PadShop.ShowPad(false);
			PlayerManager.characterInfo.yb = 100;
			GUIManager.MarryPanel.ShowPad(true, 0);
			UICamera.Tap(kiss.GetChild(2).gameObject);
			Assert.Equal("60 다이아를 소모하여 키스하시겠습니까?", UIToolTipManager.Instance.ToolDialogTip.labTitle.text);
			UICamera.Tap(UIToolTipManager.Instance.ToolDialogTip.queding);
			Assert.True(Online.Pump(() => tm.MarryProValue.text == "80/50" && PlayerManager.characterInfo.yb == 40));
			Assert.False(kiss.GetChild(2).GetComponent<UIButton>().isEnabled);
		}
	}

	// The bond (marrylvl): the page shows the points against the level's need and the level's and the
	// next level's attributes; the upgrade is refused short of points, taken with them (the next level,
	// the points over kept), and refused at a level asking for a stone the player does not hold, whose
	// plus offers it in the shop.
	[Fact]
	public void BondRaisedWithItsPointsAndStone()
	{
		using (Online on = new Online("sam", 50))
		{
			ShopTests.Configs(on);
			Wed(on, "tia", new List<Iclient_requst>());
			ToMarry tm = GUIManager.MarryPanel.ToMarryPage.GetComponent<ToMarry>();
			Assert.Equal("0/50", tm.MarryProValue.text);
			Assert.Equal("120", tm.MarryPower.text);
			Transform life = tm.MarryAttParent.GetChild(0);
			Assert.Equal("생명", life.GetComponent<UILabel>().text);
			Assert.Equal("100", life.GetChild(0).GetComponent<UILabel>().text);
			Assert.Equal("다음 단계: 생명 250", life.GetChild(1).GetComponent<UILabel>().text);
			Assert.Equal("없음", tm.NeedItem.text);
			UICamera.Tap(tm.transform.Find("btn_updata").gameObject);
			Assert.Equal("친밀도가 부족합니다", PopTip());

			foreach (uint id in new uint[] { 1, 2, 3 })
			{
				c2s_lovers_interact act = new c2s_lovers_interact();
				act.id = id;
				on.PeerSend(0, act);
			}
			Assert.True(Online.Pump(() => tm.MarryProValue.text == "80/50"));
			UICamera.Tap(tm.transform.Find("btn_updata").gameObject);
			Assert.True(Online.Pump(() => tm.CurLevel.text == "인연 2단계"));
			Assert.Equal("30/100", tm.MarryProValue.text);
			Assert.Equal("250", life.GetChild(0).GetComponent<UILabel>().text);
			Assert.Equal("인연석 x1", tm.NeedItem.text);

			UICamera.Tap(tm.InteractionBtns[0].transform.GetChild(2).gameObject);
			UICamera.Tap(tm.InteractionBtns[1].transform.GetChild(2).gameObject);
			UICamera.Tap(tm.InteractionBtns[2].transform.GetChild(2).gameObject);
			UICamera.Tap(UIToolTipManager.Instance.ToolDialogTip.queding);
			Assert.True(Online.Pump(() => tm.MarryProValue.text == "110/100"));
			UIToolTipManager.Instance.ToolPopTip.gameObject.SetActive(false);
			UICamera.Tap(tm.transform.Find("btn_updata").gameObject);
			Assert.Equal("필요한 아이템이 없습니다", PopTip());
			Assert.Equal("인연 2단계", tm.CurLevel.text);
			UICamera.Tap(tm.AddNeedItem);
			Assert.True(UIToolTipManager.Instance.ToolTipShop.gameObject.activeSelf);
			Assert.Equal(325u, UIToolTipManager.Instance.ToolTipShop._buyitemData.tpid);
		}
	}

	// The ring page: the couple wears the ring it married with (the silver); the page offers the gold
	// ring (the silver hidden) to buy, and once bought it is put on: the page shows it, the top ring,
	// with its effect and without the change button.
	[Fact]
	public void RingPageBuysAndPutsOnTheGoldRing()
	{
		using (Online on = new Online("vic", 50))
		{
			ShopTests.Configs(on);
			Wed(on, "wyn", new List<Iclient_requst>());
			ToMarry tm = GUIManager.MarryPanel.ToMarryPage.GetComponent<ToMarry>();
			Assert.Equal(10010u, GameDataManager.marryData.marryeqp[0].tpid);
			Assert.Equal("icon_ring_silver", tm.Ringitem.icon.spriteName);
			Assert.False(tm.eff.activeSelf);
			UICamera.Tap(tm.ChangeRingBtn.gameObject);
			Assert.True(tm.ChangeRingPage.activeSelf);
			Assert.False(tm.ChangeRingList.GetChild(0).gameObject.activeSelf);
			Assert.Equal("icon_ring_gold", tm.ChangeRingList.GetChild(1).GetComponent<GuiBagItem>().icon.spriteName);
			Assert.False(tm.ChangeRingList.GetChild(1).GetComponent<GuiBagItem>().lockObj.activeSelf);
			Assert.False(tm.Ringitem.lockObj.activeSelf);
			Transform gold = tm.ChangeRingList.GetChild(3);
			Assert.Equal("46003", gold.name);
			Assert.Equal("구매", gold.GetChild(0).GetComponent<UILabel>().text);

			UICamera.Tap(gold.gameObject);
			UICamera.Tap(UIToolTipManager.Instance.ToolTipShop.transform.Find("btn_buy").gameObject);
			Assert.True(Online.Pump(() => GameDataManager.marryData.marryeqp[0].tpid == 46003));
			Assert.Equal("icon_ring_gold", tm.Ringitem.icon.spriteName);
			Assert.False(tm.ChangeRingPage.activeSelf);
			Assert.False(tm.ChangeRingBtn.gameObject.activeSelf);
			Assert.True(tm.eff.activeSelf);
			Assert.Equal(70, PlayerManager.characterInfo.yb);
		}
	}

	// The partner actions: the teleport asks where the spouse is and goes (the page closes, no team tip; reopened,
	// the teleport waits out its cooldown); the team asks the spouse into a team made first; the log lists
	// what the couple did; the whisper opens the chat room on a line to the spouse.
	[Fact]
	public void PartnerActionsReachTheSpouse()
	{
		using (Online on = new Online("xan", 50))
		{
			List<Iclient_requst> got = new List<Iclient_requst>();
			Wed(on, "yul", got);
			MarryPanel mp = GUIManager.MarryPanel;
			ToMarry tm = mp.ToMarryPage.GetComponent<ToMarry>();
			Transform serect = tm.SerectPanel.transform;
			UICamera.Tap(tm.transform.Find("btn_serect").gameObject);
			Assert.True(tm.Transbtn.GetComponent<UIButton>().isEnabled);
			UICamera.Tap(tm.Transbtn.gameObject);
			Assert.True(Online.Pump(() => !mp.IsShow()));
			Assert.False(UIToolTipManager.Instance.ToolPopTip.gameObject.activeSelf);
			int now = (int)(NetSocket.Connection.cur_server_tm / 1000L);
			Assert.InRange(PlayerPrefs.GetInt(on.cid + "trans") - now, 58, 60);
			mp.ShowPad(true, 0);
			UICamera.Tap(tm.transform.Find("btn_serect").gameObject);
			Assert.False(tm.Transbtn.GetComponent<UIButton>().isEnabled);
			Assert.True(tm.transTimer.gameObject.activeSelf);

			UICamera.Tap(serect.Find("OnClickConcentric").gameObject);
			Assert.True(Online.Pump(() => { lock (got) return got.Exists(m => m is s2c_invite_join_team); }));
			UICamera.Tap(tm.InteractionBtns[0].transform.GetChild(2).gameObject);
			Assert.True(Online.Pump(() => mp.couple.logs.Count == 1));
			UICamera.Tap(tm.transform.Find("btn_serect").gameObject);
			UICamera.Tap(serect.Find("OnClickLog").gameObject);
			Assert.True(mp.lovers_logs.activeSelf);
			Assert.EndsWith(" xan · 손잡기", mp.loversLog.text);
			UICamera.Tap(tm.transform.Find("btn_serect").gameObject);
			UICamera.Tap(serect.Find("OnClickWhisper").gameObject);
			Assert.False(mp.IsShow());
			Assert.True(GUIManager.chattingroomPanel.IsShow());
			Assert.Equal("yul", GUIManager.chattingroomPanel.privateLabel.text);
		}
	}

	// The teleport to a spouse who has quit tips that the player is offline, not a team's refusal.
	[Fact]
	public void TeleportToAnOfflineSpouseTipsThePlayerIsOffline()
	{
		using (Online on = new Online("vic", 50))
		{
			Wed(on, "wes", new List<Iclient_requst>());
			on.PeerQuit(0);
			ToMarry tm = GUIManager.MarryPanel.ToMarryPage.GetComponent<ToMarry>();
			// Another test's teleport (same cid, same prefs) leaves no cooldown here.
			PlayerPrefs.DeleteKey(on.cid + "trans");
			Online.Pump(() => false, 300); // the stand-in sees the quit
			UICamera.Tap(tm.transform.Find("btn_serect").gameObject);
			UICamera.Tap(tm.Transbtn.gameObject);
			Assert.Equal("접속하지 않은 플레이어입니다", PopTip());
		}
	}

	// The couple's models and names: the husband's first, the wife's second (a woman player is the wife).
	[Fact]
	public void CouplePageShowsHusbandAndWife()
	{
		using (Online on = new Online("zed", 50))
		{
			Wed(on, "amy", new List<Iclient_requst>());
			ToMarry tm = GUIManager.MarryPanel.ToMarryPage.GetComponent<ToMarry>();
			Assert.True(Online.Pump(() => tm.modelNames[1].text == "amy"));
			Assert.Equal("zed", tm.modelNames[0].text);
			Assert.True(Online.Pump(() => tm.Models[0].transform.childCount > 0 && tm.Models[1].transform.childCount > 0));
			GUIManager.MarryPanel.ShowPad(false);
			PlayerManager.characterInfo.sex = 1;
			GUIManager.MarryPanel.ShowPad(true, 0);
			Assert.True(Online.Pump(() => tm.modelNames[0].text == "amy"));
			Assert.Equal("zed", tm.modelNames[1].text);
		}
	}

	// A proposal refused and made again opens the answer page again (the first query's answer is
	// taken off the pending ones).
	[Fact]
	public void ProposalRefusedAndMadeAgainOpensAgain()
	{
		using (Online on = new Online("jon", 50))
		{
			on.Peer("kim", 48, new List<Iclient_requst>());
			c2s_marry_msg ask = new c2s_marry_msg();
			ask.tp = 1;
			ask.cid = on.cid;
			ask.id = 46001;
			on.PeerSend(0, ask);
			MarryPanel mp = GUIManager.MarryPanel;
			Assert.True(Online.Pump(() => mp.IsShow() && mp.AskPage.activeSelf));
			UICamera.Tap(mp.AskPage.transform.Find("btn_refuse").gameObject);
			Assert.False(mp.IsShow());

			on.PeerSend(0, ask);
			Assert.True(Online.Pump(() => mp.IsShow() && mp.AskPage.activeSelf));
			mp.ShowPad(false);
		}
	}

	// Add by name asks the server (the form opens closed, on the add button): a name nobody has adds
	// nobody, a player neither online nor in view is found and added (the form closes, its name input with it).
	[Fact]
	public void AddByNameFindsAPlayerOutOfView()
	{
		using (Online on = new Online("fay", 30))
		{
			c2s_creat_char c = new c2s_creat_char();
			c.name = "gus";
			c.carr = 1;
			on.srv.CreateChar(on.srv.Login("gus", "pw"), c);
			FriendPanel fp = GUIManager.FriendPanel;
			fp.ShowPad(true);
			Assert.False(fp.addfriendPanel.activeInHierarchy);
			UICamera.Tap(fp.btn_add.gameObject);
			UICamera.Type(fp.friendName.gameObject, "nobody");
			Click(fp.addfriendPanel, "btn_sure");
			UICamera.Type(fp.friendName.gameObject, "gus");
			Click(fp.addfriendPanel, "btn_sure");
			Assert.True(Online.Pump(() => !fp.addfriendPanel.activeSelf));
			Assert.False(fp.friendName.gameObject.activeInHierarchy);
			Assert.True(Online.Pump(() => GameDataManager.buddyData.getBuddyCnt(1) == 1));
			fp.transform.Find("Toggle_1").GetComponent<UIToggle>().value = true;
			Assert.Equal(new[] { "gus" }, Rows(fp.listParent.transform).ToArray());
		}
	}

	// A married character's entry (the client started again, knowing nothing) brings the couple: the
	// couple page shows the bond's points, the day's hand done and the ring worn; the friends window
	// refuses a proposal to the spouse.
	[Fact]
	public void MarriageComesBackWithTheEntry()
	{
		using (Online on = new Online("ned", 50))
		{
			ShopTests.Configs(on);
			uint spouse = Wed(on, "ola", new List<Iclient_requst>());
			ToMarry tm = GUIManager.MarryPanel.ToMarryPage.GetComponent<ToMarry>();
			UICamera.Tap(tm.InteractionBtns[0].transform.GetChild(2).gameObject);
			Assert.True(Online.Pump(() => tm.MarryProValue.text == "10/50"));
			GUIManager.MarryPanel.ShowPad(false);
			PlayerManager.characterInfo = new RoleInfo();
			GUIManager.MarryPanel.couple = null;
			c2s_select_char sel = new c2s_select_char();
			sel.cid = on.cid;
			NetworkManager.ClientHandle.Send(sel);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.marryid == spouse));
			GUIManager.MarryPanel.ShowPad(true, 0);
			Assert.True(tm.gameObject.activeSelf);
			Assert.Equal("10/50", tm.MarryProValue.text);
			Assert.False(tm.InteractionBtns[0].transform.GetChild(2).GetComponent<UIButton>().isEnabled);
			Assert.Equal("icon_ring_silver", tm.Ringitem.icon.spriteName);
			GUIManager.MarryPanel.ShowPad(false);

			GameDataManager.buddyData.add_buddy(spouse, 1);
			FriendPanel fp = GUIManager.FriendPanel;
			fp.ShowPad(true);
			Assert.True(Online.Pump(() => Rows(fp.listParent.transform).Count == 1));
			UICamera.Tap(fp.listParent.GetComponentInChildren<template_firend>().btn_onLien.gameObject);
			Click(fp.FriendOptPanel, "OnClickMarry");
			Assert.Equal("이미 결혼했습니다", PopTip());
			Assert.False(GUIManager.MarryPanel.IsShow());
		}
	}

	// An unmarried character of the account entered after a married one (a change role) has no
	// marriage: the marriage button opens the proposal page.
	[Fact]
	public void UnmarriedCharacterAfterAMarriedOneGetsTheProposalPage()
	{
		using (Online on = new Online("uma", 50))
		{
			Wed(on, "vic", new List<Iclient_requst>());
			GUIManager.MarryPanel.ShowPad(false);
			c2s_creat_char c = new c2s_creat_char();
			c.name = "una";
			c.carr = 1;
			c2s_select_char sel = new c2s_select_char();
			sel.cid = (uint)on.srv.CreateChar(on.srv.Login("uma", "pw"), c).cid;
			NetworkManager.ClientHandle.Send(sel);
			Assert.True(Online.Pump(() => PlayerManager.characterInfo.cid == sel.cid));
			GUIManager.MarryPanel.ShowPad(true, 0);
			Assert.True(GUIManager.MarryPanel._getMarryPage.gameObject.activeSelf);
			GUIManager.MarryPanel.ShowPad(false);
		}
	}

	// A friend picked in the proposal page's chooser stays picked (its head and name) and the
	// proposal goes to it.
	[Fact]
	public void FriendPickedInTheChooserGetsTheProposal()
	{
		using (Online on = new Online("dar", 50))
		{
			List<Iclient_requst> elsa = new List<Iclient_requst>();
			GameDataManager.buddyData.add_buddy(on.Peer("elsa", 48, elsa), 1);
			GetMarry gm = GUIManager.MarryPanel._getMarryPage;
			GUIManager.MarryPanel.ShowPad(true, 1);
			Assert.True(Online.Pump(() => gm.popupList.childCount == 1));
			UICamera.Tap(gm.hiedselect);
			UICamera.Tap(gm.popupList.GetComponentInChildren<temp_friend_info>().gameObject);
			Online.Pump(() => false, 300);
			Assert.True(gm.SELHeadIcon.gameObject.activeSelf && gm.SELName.text == "elsa");
			UICamera.Tap(gm.getMarryBtn.gameObject);
			Assert.True(Online.Pump(() => { lock (elsa) return elsa.Exists(x => x is s2c_marry_res); }));
			GUIManager.MarryPanel.ShowPad(false);
		}
	}

	// The proposal page's chooser opens with no row highlighted: a row's Selection shows on
	// a hover only.
	[Fact]
	public void ChooserOpensWithNoRowHighlighted()
	{
		using (Online on = new Online("dar", 50))
		{
			GameDataManager.buddyData.add_buddy(on.Peer("elsa", 48, new List<Iclient_requst>()), 1);
			GetMarry gm = GUIManager.MarryPanel._getMarryPage;
			GUIManager.MarryPanel.ShowPad(true, 1);
			Assert.True(Online.Pump(() => gm.popupList.childCount == 1));
			UICamera.Tap(gm.hiedselect);
			temp_friend_info row = gm.popupList.GetComponentInChildren<temp_friend_info>();
			Assert.True(row.Name.gameObject.activeInHierarchy);
			Assert.False(row.Selection.gameObject.activeInHierarchy);
			GUIManager.MarryPanel.ShowPad(false);
		}
	}

	// Each marriage page shows its own parts: the divorce choice only from the HUD's marriage
	// tip, the friend chooser's list only in its popup, the chooser's box only on the proposal page.
	[Fact]
	public void MarriagePagesShowTheirOwnPartsOnly()
	{
		using (Online on = new Online("eve", 50))
		{
			MarryPanel mp = GUIManager.MarryPanel;
			mp.ShowPad(true, 1);
			Assert.False(mp._toDivorce.gameObject.activeInHierarchy || mp._getMarryPage.popupList.gameObject.activeInHierarchy || mp._getMarryPage.PopBg.gameObject.activeInHierarchy);
			mp.ShowPad(true, 2);
			Assert.False(mp._toDivorce.gameObject.activeInHierarchy || mp.friendComBox.activeInHierarchy);
			GUIManager.MainGUIPanel.ShowBottomTip(8, true);
			UICamera.Tap(GUIManager.MainGUIPanel.BottomTips[8]);
			Assert.True(mp._toDivorce.gameObject.activeInHierarchy);
			mp.ShowPad(false);
		}
	}

	// The social screens' parts by branch: the player's own chat line shows its own part alone
	// (no other player's nor system's labels), and neither its row nor another's shows the voice parts; the mail slots' template stands hidden; the suggestions'
	// change shows on the suggested tab alone; an online row shows its online button's label alone.
	[Fact]
	public void SocialScreensShowTheirBranchPartsOnly()
	{
		using (Online on = new Online("ned", 10))
		{
			on.Peer("oz", 10, new List<Iclient_requst>());
			ChattingRoomPanel room = GUIManager.chattingroomPanel;
			room.ShowPad(true);
			Say(room, 2, "hi");
			Assert.True(Online.Pump(() => room.msgTable.GetComponentsInChildren<ShowChatPrebab>().Length == 1));
			ShowChatPrebab row = room.msgTable.GetComponentInChildren<ShowChatPrebab>();
			Assert.True(row.selftalktable.gameObject.activeInHierarchy);
			Assert.False(row.othername.gameObject.activeInHierarchy || row.othertalktable.gameObject.activeInHierarchy || row.Systalktable.gameObject.activeInHierarchy);
			c2s_chat_msg line = new c2s_chat_msg();
			line.tp = 2;
			line.msg = "hello";
			on.PeerSend(0, line);
			Assert.True(Online.Pump(() => room.msgTable.GetComponentsInChildren<ShowChatPrebab>().Length == 2));
			foreach (ShowChatPrebab r in room.msgTable.GetComponentsInChildren<ShowChatPrebab>())
				Assert.False(r.selfYYTime.gameObject.activeInHierarchy || r.selfTTbg.gameObject.activeInHierarchy || r.selfuiani.gameObject.activeInHierarchy
					|| r.otherYYTime.gameObject.activeInHierarchy || r.otherTTbg.gameObject.activeInHierarchy || r.otheruiani.gameObject.activeInHierarchy);
			room.ShowPad(false);
			GUIManager.MailPanel.ShowPad(true);
			Assert.False(GUIManager.MailPanel.templateBg.gameObject.activeInHierarchy);
			GUIManager.MailPanel.ShowPad(false);
			FriendPanel fp = GUIManager.FriendPanel;
			fp.ShowPad(true);
			GameObject change = fp.addAll.transform.Find("btn_change").gameObject;
			Assert.True(Online.Pump(() => fp.firend_num.gameObject.activeSelf));
			Assert.False(change.activeInHierarchy);
			Assert.True(Online.Pump(() => GameDataManager.buddyData.getBecomeBuddyList().Count == 1));
			fp.transform.Find("Toggle_4").GetComponent<UIToggle>().value = true;
			Assert.True(change.activeInHierarchy);
			template_firend friend = fp.listParent.GetComponentInChildren<template_firend>();
			Assert.True(friend.btn_tex.gameObject.activeInHierarchy);
			Assert.False(friend.btn_tex_off.gameObject.activeInHierarchy);
			fp.ShowPad(false);
		}
	}

	// The team screen opened: no countdown before a refused ready check, the fold's down
	// mark alone.
	[Fact]
	public void TeamScreenShowsNoCountdownAndOneFoldMark()
	{
		using (Online on = new Online("ola", 10))
		{
			TeamScript team = GUIManager.Teampanel;
			team.ShowPad(true);
			Assert.True(team.down.activeInHierarchy);
			Assert.False(team.up.activeInHierarchy || team.timer.gameObject.activeInHierarchy);
			team.ShowPad(false);
		}
	}
}
