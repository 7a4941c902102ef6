// The start's part for the friends, mail, profile, marriage and team screens: what their prefabs hold beyond
// blank objects (row tables, hidden row templates, tabs, labels found by child index, and the
// buttons the inspector binds), registered per component type before the main scene builds them.
using UnityEngine;

public static class SocialPrefabs
{
	static bool registered;

	public static void Register()
	{
		if (registered)
			return;
		registered = true;
		PrefabRegistry.Register<FriendPanel>(Friends);
		PrefabRegistry.Register<mailPanel>(Mailbox);
		PrefabRegistry.Register<RoleInfoScript>(Profile);
		PrefabRegistry.Register<MarryPanel>(Marriage);
		PrefabRegistry.Register<Mogo.Game.Pad_MainGUI>(HudTeam);
		PrefabRegistry.Register<Pad_TeamConfirm>(TeamConfirm);
	}

	/// <summary>
	/// The friends window: its rows' table, the row template (its button opens the options), the
	/// tabs Toggle_1..4, the add-by-name form and the option panels' buttons, each named after the
	/// method it calls.
	/// </summary>
	static void Friends(FriendPanel fp)
	{
		fp.listParent.AddComponent<UITable>();
		Button(fp._friend.btn_onLien.gameObject, fp._friend, "OnClickOpt");
		Button(fp._friend.btn_offLien.gameObject, fp._friend, "OnClickOpt");
		fp._friend.gameObject.SetActive(false);
		for (int i = 1; i <= 4; i++)
		{
			UIToggle tab = NewChild(fp.gameObject, "Toggle_" + i).AddComponent<UIToggle>();
			tab.group = 41;
			tab.startsActive = i == 1;
			tab.onChange.Add(new EventDelegate(fp, "OnToggleTab"));
		}
		Button(fp.btn_add.gameObject, fp, "OnClickAddFriend");
		Button(fp.addAll, fp, "OnClickAndAllFriend");
		Button(NewChild(fp.gameObject, "btn_change"), fp, "OnClickChangeALot");
		Button(NewChild(fp.addfriendPanel, "btn_sure"), fp, "OnClickSure");
		Button(NewChild(fp.addfriendPanel, "btn_cancel"), fp, "OnClickCancle");
		string[] friendOpts = { "OnClickPrivate", "OnClickDel", "OnClickInvite", "OnClickJoin", "OnClickAddBlack", "OnClickMarry", "OnClickView", "OnClickCopy" };
		for (int i = 0; i < friendOpts.Length; i++)
			Button(NewChild(fp.FriendOptPanel, friendOpts[i]), fp, friendOpts[i]);
		Button(NewChild(fp.EmemyOptPanel, "OnClickDelEmemy"), fp, "OnClickDelEmemy");
		Button(NewChild(fp.EmemyOptPanel, "OnClickAddBlack"), fp, "OnClickAddBlack");
		Button(NewChild(fp.BlackOptPanel, "OnClickDelBlack"), fp, "OnClickDelBlack");
		Button(NewChild(fp.BlackOptPanel, "OnClickAdd"), fp, "OnClickAdd");
	}

	/// <summary>
	/// The mailbox: its rows' table, the row template (a toggle that opens its mail), the five
	/// reward slots (as the editor's "creatckbag" builds them) and the get/delete buttons.
	/// </summary>
	static void Mailbox(mailPanel mp)
	{
		mp.mailParant.AddComponent<UITable>();
		UIToggle row = mp.tmail.gameObject.AddComponent<UIToggle>();
		row.group = 42;
		row.onChange.Add(new EventDelegate(mp.tmail, "OnClickMail"));
		mp.tmail.gameObject.SetActive(false);
		mp.creatckbag();
		Button(NewChild(mp.gameObject, "btn_get"), mp, "OnClickGet");
		Button(NewChild(mp.gameObject, "btn_getall"), mp, "OnClickOneKey");
		Button(NewChild(mp.gameObject, "btn_del"), mp, "OnClickDel");
		Button(NewChild(mp.gameObject, "btn_delall"), mp, "OnClickDelAll");
	}

	/// <summary>
	/// The profile's attribute labels, found by child index: combat points, HP and its bar, then
	/// 24 rows of two labels.
	/// </summary>
	static void Profile(RoleInfoScript ri)
	{
		LabelRows(ri.goAttributePanel, 2, 2);
		LabelRows(ri.goRoleAtt, 24, 2);
		NewChild(ri.goAttributePanel.transform.GetChild(1).gameObject, "bar").AddComponent<UISlider>();
	}

	/// <summary>
	/// The marriage screen's pages: the couple page (ToMarry) and the answer page (AskMarry, with
	/// its agree and refuse buttons).
	/// </summary>
	static void Marriage(MarryPanel mp)
	{
		mp.ToMarryPage.AddComponent<ToMarry>();
		AskMarry ask = mp.AskPage.AddComponent<AskMarry>();
		Button(NewChild(mp.AskPage, "btn_agree"), ask, "OnClickAgree");
		Button(NewChild(mp.AskPage, "btn_refuse"), ask, "OnClickDisagree");
	}

	/// <summary>
	/// The HUD's team list: five member rows.
	/// </summary>
	static void HudTeam(Mogo.Game.Pad_MainGUI hud)
	{
		hud.hasTeamList = new template_main_team[5];
		for (int i = 0; i < hud.hasTeamList.Length; i++)
			hud.hasTeamList[i] = NewChild(hud.gameObject, "team" + i).AddComponent<template_main_team>();
	}

	/// <summary>
	/// The ready check: five member rows.
	/// </summary>
	static void TeamConfirm(Pad_TeamConfirm tc)
	{
		tc.playerItems = new playerItem[5];
		for (int i = 0; i < tc.playerItems.Length; i++)
			tc.playerItems[i] = NewChild(tc.gameObject, "ply" + i).AddComponent<playerItem>();
	}

	static void LabelRows(GameObject parent, int rows, int cols)
	{
		for (int i = 0; i < rows; i++)
		{
			GameObject row = NewChild(parent, "row" + i);
			for (int j = 0; j < cols; j++)
				NewChild(row, "label" + j).AddComponent<UILabel>();
		}
	}

	static GameObject NewChild(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static void Button(GameObject go, MonoBehaviour target, string method)
	{
		UIButton b = go.GetComponent<UIButton>();
		if (b == null)
			b = go.AddComponent<UIButton>();
		b.onClick.Add(new EventDelegate(target, method));
	}
}
