using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;
using Xunit;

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

	// The friends window from its buttons: the suggested tab lists the players online, "add all"
	// makes them friends (the suggestions empty), a row's delete takes one off; an empty name adds
	// nobody.
	[Fact]
	public void FriendsWindowSuggestsAddsAllAndDeletes()
	{
		using (Online on = new Online("ann", 50))
		{
			on.Peer("bob", 50, new List<Iclient_requst>());
			on.Peer("cat", 47, new List<Iclient_requst>());
			FriendPanel fp = GUIManager.FriendPanel;
			fp.ShowPad(true);
			Assert.True(Online.Pump(() => GameDataManager.buddyData.getBecomeBuddyList().Count == 2));
			fp.transform.Find("Toggle_4").GetComponent<UIToggle>().value = true;
			Assert.Equal(new[] { "bob", "cat" }, Rows(fp.listParent.transform).ToArray());

			UICamera.Tap(fp.addAll);
			Assert.True(Online.Pump(() => GameDataManager.buddyData.getBuddyCnt(1) == 2 && Rows(fp.listParent.transform).Count == 0));
			fp.transform.Find("Toggle_1").GetComponent<UIToggle>().value = true;
			Assert.Equal(new[] { "bob", "cat" }, Rows(fp.listParent.transform).ToArray());
			Assert.Equal("친구：[ff0000]2/2", fp.firend_num.text);

			UICamera.Tap(fp.listParent.GetComponentsInChildren<template_firend>()[0].btn_onLien.gameObject);
			Assert.Equal("bob", fp.OptNameLabel.text);
			Click(fp.FriendOptPanel, "OnClickDel");
			Assert.True(Online.Pump(() => Rows(fp.listParent.transform).Count == 1));
			Assert.Equal("cat", Rows(fp.listParent.transform)[0]);
			Assert.Equal("친구：[ff0000]1/1", fp.firend_num.text);

			UICamera.Tap(fp.btn_add.gameObject);
			UICamera.Type(fp.friendName.gameObject, "");
			Click(fp.addfriendPanel, "btn_sure");
			Assert.True(fp.addfriendPanel.activeSelf);
		}
	}

	// The mailbox a new character finds: a mail tapped opens with its text, a mail with
	// attachments left is not deleted, the attachments are claimed (the row's icon goes), then the
	// mail is deleted through the confirmation and its row is gone; the other mail opens on a tap.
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

			UICamera.Tap(mp.transform.Find("btn_del").gameObject);
			Online.Pump(() => false, 200);
			Assert.Equal(2, GameDataManager.mailData._mail_list.Count);

			UICamera.Tap(mp.transform.Find("btn_get").gameObject);
			Assert.True(Online.Pump(() => !welcome.icon.gameObject.activeSelf));
			Assert.Equal(0u, GameDataManager.mailData._mail_list[0].itms_cnt);

			UICamera.Tap(mp.transform.Find("btn_del").gameObject);
			UICamera.Tap(UIToolTipManager.Instance.ToolSystemTip.sureBtn);
			Assert.True(Online.Pump(() => GameDataManager.mailData._mail_list.Count == 1));
			Assert.False(mp.mailList.ContainsKey(1));
			Assert.Single(mp.mailParant.GetComponentsInChildren<template_mail>());

			UICamera.Tap(mp.mailList[2].gameObject);
			Assert.True(Online.Pump(() => mp.mailTitle.text == "Notice"));
		}
	}
}
