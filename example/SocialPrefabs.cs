// The start's part for the friends, mail, chat rows, profile, marriage and team screens (the HUD's and the tower point
// guide's team parts too): what their prefabs hold beyond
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
		PrefabRegistry.Register<ChattingRoomPanel>(p => ChatRow(p.rowTemplate));
		PrefabRegistry.Register<RoleInfoScript>(Profile);
		PrefabRegistry.Register<MarryPanel>(Marriage);
		PrefabRegistry.Register<Mogo.Game.Pad_MainGUI>(HudTeam);
		PrefabRegistry.Register<CopyGuidePanel>(p => PointTeam(p._pointGuide));
		PrefabRegistry.Register<Pad_TeamConfirm>(TeamConfirm);
		// The "find a team" list's hidden row; the HUD's team notice, hidden until news comes.
		PrefabRegistry.Register<UIToolTeamPanel>(p => p.listItem.gameObject.SetActive(false));
		PrefabRegistry.Register<UIToolTeamTip>(p => p.gameObject.SetActive(false));
	}

	/// <summary>
	/// The friends window: its rows' table, the row template (its button opens the options), the
	/// tabs Toggle_1..4, the add-by-name form and the option panels' buttons, each named after the
	/// method it calls; the name's input goes with the add-by-name form (closed until the add button
	/// opens it), the chosen name's label with the option panels.
	/// </summary>
	static void Friends(FriendPanel fp)
	{
		Program.Button(fp._friend.btn_onLien.gameObject, new EventDelegate(fp._friend, "OnClickOpt"));
		Program.Button(fp._friend.btn_offLien.gameObject, new EventDelegate(fp._friend, "OnClickOpt"));
		fp._friend.gameObject.SetActive(false);
		// Each button's label goes with its button (an online row shows btn_onLien, an offline one btn_offLien).
		Program.Under(fp._friend.btn_onLien.gameObject, fp._friend.btn_tex);
		Program.Under(fp._friend.btn_offLien.gameObject, fp._friend.btn_tex_off);
		for (int i = 1; i <= 4; i++)
		{
			UIToggle tab = Program.Child(fp.gameObject, "Toggle_" + i).AddComponent<UIToggle>();
			tab.group = 41;
			tab.startsActive = i == 1;
			tab.onChange.Add(new EventDelegate(fp, "OnToggleTab"));
		}
		Program.Button(fp.btn_add.gameObject, new EventDelegate(fp, "OnClickAddFriend"));
		Program.Button(fp.addAll, new EventDelegate(fp, "OnClickAndAllFriend"));
		// The suggested tab's other suggestions, shown with its "add all" (UpdatePanel shows that on Toggle_4 only).
		Program.Button(Program.Child(fp.addAll, "btn_change"), new EventDelegate(fp, "OnClickChangeALot"));
		Program.Button(Program.Child(fp.addfriendPanel, "btn_sure"), new EventDelegate(fp, "OnClickSure"));
		Program.Button(Program.Child(fp.addfriendPanel, "btn_cancel"), new EventDelegate(fp, "OnClickCancle"));
		fp.friendName.transform.parent = fp.addfriendPanel.transform;
		fp.addfriendPanel.SetActive(false);
		foreach (GameObject opts in new GameObject[] { fp.FriendOptPanel, fp.EmemyOptPanel, fp.BlackOptPanel, fp.OptNameLabel.gameObject })
			opts.transform.parent = fp.OptPanel.transform;
		string[] friendOpts = { "OnClickPrivate", "OnClickDel", "OnClickInvite", "OnClickJoin", "OnClickAddBlack", "OnClickMarry", "OnClickView", "OnClickCopy" };
		for (int i = 0; i < friendOpts.Length; i++)
			Program.Button(Program.Child(fp.FriendOptPanel, friendOpts[i]), new EventDelegate(fp, friendOpts[i]));
		Program.Button(Program.Child(fp.EmemyOptPanel, "OnClickDelEmemy"), new EventDelegate(fp, "OnClickDelEmemy"));
		Program.Button(Program.Child(fp.EmemyOptPanel, "OnClickAddBlack"), new EventDelegate(fp, "OnClickAddBlack"));
		Program.Button(Program.Child(fp.BlackOptPanel, "OnClickDelBlack"), new EventDelegate(fp, "OnClickDelBlack"));
		Program.Button(Program.Child(fp.BlackOptPanel, "OnClickAdd"), new EventDelegate(fp, "OnClickAdd"));
	}

	/// <summary>
	/// The mailbox: its rows' table, the row template (a toggle that opens its mail), the five
	/// reward slots (as the editor's "creatckbag" builds them) and the get/delete buttons under the shown mail's side
	/// (right; the close button is MainViews').
	/// </summary>
	static void Mailbox(mailPanel mp)
	{
		// The rows' table and the row's toggle are ScreenViews' (registered first).
		UIToggle row = mp.tmail.GetComponent<UIToggle>();
		row.group = 42;
		row.onChange.Add(new EventDelegate(mp.tmail, "OnClickMail"));
		mp.tmail.gameObject.SetActive(false);
		mp.creatckbag();
		// The reward slot's template, cloned into the five slots above, stays hidden.
		mp.templateBg.gameObject.SetActive(false);
		// The shown mail's labels, its reward slots and the mail buttons stand under right (hidden on an empty box).
		Program.Under(mp.right, mp.mailTitle, mp.mailDesc, mp.mailType, mp.mailDate, mp.itemCont.transform);
		Program.Button(Program.Child(mp.right, "btn_get"), new EventDelegate(mp, "OnClickGet"));
		Program.Button(Program.Child(mp.right, "btn_getall"), new EventDelegate(mp, "OnClickOneKey"));
		Program.Button(Program.Child(mp.right, "btn_del"), new EventDelegate(mp, "OnClickDel"));
		Program.Button(Program.Child(mp.right, "btn_delall"), new EventDelegate(mp, "OnClickDelAll"));
	}

	/// <summary>
	/// A chat row's three parts, one shown by SetDate: the player's own line (self), another
	/// player's (other) and the system's (sys), each part's labels, sprites and voice object in it (its
	/// voice bits under that, shown for a voice line).
	/// </summary>
	static void ChatRow(ShowChatPrebab r)
	{
		Program.Under(r.self, r.selfname, r.selfcampname, r.selftalktable, r.selfheadsprite, r.selftalktype, r.selftaikto, r.s2oname, r.selTalkbg, r.selTalklable, r.selfvip.transform, r.selTxt.transform, r.selYy.transform);
		Program.Under(r.selYy, r.selfYYTime, r.selfTTbg, r.selfuiani);
		Program.Under(r.other, r.othername, r.othercampname, r.othertalktable, r.othertalktype, r.otherTalkbg, r.otherTalklable, r.othervip.transform, r.otherTxt.transform, r.otherYy.transform);
		Program.Under(r.otherYy, r.otherYYTime, r.otherTTbg, r.otheruiani);
		Program.Under(r.sys, r.Systalktable, r.Sysrheadsprite);
	}

	/// <summary>
	/// The profile's attribute labels, found by child index: combat points, HP and its bar, then
	/// 24 rows of two labels.
	/// </summary>
	static void Profile(RoleInfoScript ri)
	{
		LabelRows(ri.goAttributePanel, 2, 2);
		LabelRows(ri.goRoleAtt, 24, 2);
		Program.Child(ri.goAttributePanel.transform.GetChild(1).gameObject, "bar").AddComponent<UISlider>();
	}

	/// <summary>
	/// The marriage screen's pages: the couple page (ToMarry), the proposal page (GetMarry: two ring
	/// slots, the friend chooser's hidden row, propose, advertise, choose and back) and the answer
	/// page (AskMarry, with its agree and refuse buttons); the couple's log (hidden, its label and close);
	/// the divorce choice (hidden).
	/// </summary>
	static void Marriage(MarryPanel mp)
	{
		CouplePage(mp.ToMarryPage.AddComponent<ToMarry>());
		Program.Under(mp.lovers_logs, mp.loversLog);
		Program.Button(Program.Child(mp.lovers_logs, "btn_close"), new EventDelegate(() => mp.lovers_logs.SetActive(false)));
		mp.lovers_logs.SetActive(false);
		// The divorce choice shows only when the HUD's marriage tip opens it (OnClickMarryTip).
		mp._toDivorce.gameObject.SetActive(false);
		GetMarry gm = mp._getMarryPage;
		gm.Rings = new MarryRingitem[2];
		for (int i = 0; i < gm.Rings.Length; i++)
		{
			gm.Rings[i] = Program.Child(gm.gameObject, "ring" + i).AddComponent<MarryRingitem>();
			gm.Rings[i].gameObject.SetActive(false);
		}
		gm.popupList.gameObject.AddComponent<UIGrid>();
		// The friend chooser's list and its backing (sized to the list) stand in its popup (showPopup
		// opens it); the chooser's box with the proposal page.
		Program.Under(gm.PopPage, gm.popupList, gm.PopBg);
		mp.friendComBox.transform.parent = gm.transform;
		// A row's highlight shows on a hover only (OnHoverName).
		gm.temp_friend_info.AddComponent<temp_friend_info>().Selection.gameObject.SetActive(false);
		gm.temp_friend_info.SetActive(false);
		gm.getMarryBtn.gameObject.AddComponent<UISprite>();
		Program.Button(Program.Child(gm.gameObject, "btn_sendmsg"), new EventDelegate(gm, "OnClickSendMsg"));
		Program.Button(Program.Child(gm.gameObject, "btn_back"), new EventDelegate(gm, "CloseGetMarry"));
		Program.Button(gm.hiedselect, new EventDelegate(gm, "showPopup"));
		AskMarry ask = mp.AskPage.AddComponent<AskMarry>();
		Program.Button(Program.Child(mp.AskPage, "btn_agree"), new EventDelegate(ask, "OnClickAgree"));
		Program.Button(Program.Child(mp.AskPage, "btn_refuse"), new EventDelegate(ask, "OnClickDisagree"));
	}

	/// <summary>
	/// The couple page: the hand, hug and kiss rows (child 0 the tip's button, 1 the label, 2 the
	/// action, named as ToMarryOnClick's cases), the husband's and the wife's models and names, three
	/// attribute rows (the level's value, the next level's), the upgrade and the stone's plus; the
	/// ring's change button (hidden at the top ring: changeBtn) opens the ring page (hidden: two ring
	/// icons, then their buttons); the partner actions' opener and their panel (hidden), each button
	/// named after the method it calls, the teleport's timer with them.
	/// </summary>
	static void CouplePage(ToMarry tm)
	{
		string[] acts = { "hand", "hug", "kiss" };
		tm.InteractionBtns = new GameObject[acts.Length];
		for (int i = 0; i < acts.Length; i++)
		{
			tm.InteractionBtns[i] = Program.Child(tm.gameObject, "interact" + i);
			Program.Child(tm.InteractionBtns[i], acts[i] + "Tips").AddComponent<UIButton>();
			Program.Child(tm.InteractionBtns[i], "desc").AddComponent<UILabel>();
			Program.Child(tm.InteractionBtns[i], acts[i]).AddComponent<UIButton>();
		}
		tm.Models = new GuiModelBag[2];
		tm.modelNames = new UILabel[2];
		for (int i = 0; i < 2; i++)
		{
			tm.Models[i] = Program.Child(tm.gameObject, "model" + i).AddComponent<GuiModelBag>();
			tm.modelNames[i] = Program.Child(tm.gameObject, "modelName" + i).AddComponent<UILabel>();
		}
		for (int i = 0; i < 3; i++)
		{
			GameObject row = Program.Child(tm.MarryAttParent.gameObject, "att" + i);
			row.AddComponent<UILabel>();
			Program.Child(row, "value").AddComponent<UILabel>();
			Program.Child(row, "next").AddComponent<UILabel>();
		}
		Program.Button(Program.Child(tm.gameObject, "btn_updata"), new EventDelegate(tm, "OnclickUpdata"));
		Program.Button(tm.AddNeedItem, new EventDelegate(tm, "OnclickbuyStone"));
		tm.UpdateEff.SetActive(false);
		tm.eff.SetActive(false);
		Object.Destroy(tm.changeBtn);
		tm.changeBtn = tm.ChangeRingBtn.gameObject;
		tm.ChangeRingBtn.onClick.Add(new EventDelegate(tm, "OpenRingPage"));
		Program.Under(tm.ChangeRingPage, tm.ChangeRingList, tm.SwitchBg);
		for (int i = 0; i < 2; i++)
			Program.Child(tm.ChangeRingList.gameObject, "ring" + i).AddComponent<GuiBagItem>();
		for (int i = 0; i < 2; i++)
		{
			GameObject btn = Program.Child(tm.ChangeRingList.gameObject, "btn" + i);
			Program.Child(btn, "label").AddComponent<UILabel>();
			UIEventListener.Get(btn).onClick = tm.OnClickChangeBtn;
		}
		tm.ChangeRingPage.SetActive(false);
		Program.Button(Program.Child(tm.gameObject, "btn_serect"), new EventDelegate(tm, "OnClickOpenSerectPanel"));
		Program.Under(tm.SerectPanel, tm.Transbtn, tm.transTimer);
		Program.Button(tm.Transbtn.gameObject, new EventDelegate(tm, "OnClickTrans"));
		foreach (string m in new[] { "OnClickWhisper", "OnClickConcentric", "OnClickLog", "OnClickCloseSerect" })
			Program.Button(Program.Child(tm.SerectPanel, m), new EventDelegate(tm, m));
		tm.SerectPanel.SetActive(false);
	}

	/// <summary>
	/// The HUD's task and team tabs (the task tab on at first, each showing its part) and its team list: five member
	/// rows in hasTeam (the team tab's part in a team, noTeam out of one; both hidden until the tab shows one) and the
	/// bar a row's tap shows, its buttons in _setArrButtonState's order: 0 follow, 1 the position line, 2 teleport,
	/// 3 hand over the lead, 4 清理, 5 leave, 6 stop following (its other buttons are MainViews').
	/// </summary>
	static void HudTeam(Mogo.Game.Pad_MainGUI hud)
	{
		hud.hasTeamList = TeamRows(hud.hasTeam);
		hud.ArrButton = TeamBar(hud, hud.arrBtnGo, "OnClickArrbtnGensui", "OnClickArrbtnFasong", "OnClickArrbtnChuansong", "OnClickArrbtnYijiao", "OnClickArrbtnQingli", "OnClickArrbtnLikai", "OnClickArrbtnQuxiao");
		// The rows' bar is the team's part, hidden with it.
		Program.Under(hud.hasTeam, hud.arrBtnGo.transform);
		hud.genzhanzhong.SetActive(false);
		// The team-bonus sprite out of a team (SetAutoEffect's and ChanegeAutoffSpriteWhenTidChanege's other name).
		hud.autoffSprite.spriteName = "组队有经验加成";
		hud.hasTeam.SetActive(false);
		hud.noTeam.SetActive(false);
		hud.tasktog.gameObject.AddComponent<BoxCollider>();
		hud.tasktog.group = 71;
		hud.tasktog.startsActive = true;
		hud.tasktog.onChange.Add(new EventDelegate(() =>
		{
			hud._taskList.SetActive(hud.tasktog.value);
			hud.BranchStoryList.gameObject.SetActive(hud.tasktog.value);
			if (hud.tasktog.value)
				hud.OnClickToggleTask();
		}));
		hud.teamtog.group = 71;
		hud.teamtog.onChange.Add(new EventDelegate(() =>
		{
			if (hud.teamtog.value)
				hud.OnClickTeamBtnWithoutLUA();
			else
			{
				hud.hasTeam.SetActive(false);
				hud.noTeam.SetActive(false);
			}
		}));
	}

	/// <summary>
	/// The tower's point guide: its tabs (group 77; the level's part, its boss, kills, exp and drops, at first) and
	/// the team's part: hasTeam's five member rows or noTeam, and the rows' bar, its buttons at the slots its
	/// _setArrButtonState shows (0 follow, 2 kick, 3 hand over the lead, 5 leave, 6 stop following; 1 and 4 never).
	/// </summary>
	static void PointTeam(PointGuide g)
	{
		foreach (string tab in new string[] { "leveltoggle", "teamtoggle" })
		{
			UIToggle toggle = Program.Child(g.gameObject, tab).AddComponent<UIToggle>();
			toggle.group = 77;
			toggle.startsActive = tab == "leveltoggle";
			toggle.onChange.Add(new EventDelegate(g, "ToggleChange"));
		}
		Program.Under(g.level, g.BossName, g.BossBlood, g.num, g.ExpLabel, g.ItemParent);
		Program.Under(g.team, g.hasTeam.transform, g.noTeam.transform, g.arrBtnGo.transform);
		g.team.SetActive(false);
		g.hasTeamList = TeamRows(g.hasTeam);
		g.ArrButton = TeamBar(g, g.arrBtnGo, "OnClickArrbtnGensui", null, "OnClickArrbtnQingli", "OnClickArrbtnYijiao", null, "OnClickArrbtnLikai", "OnClickArrbtnQuxiao");
		g.genzhanzhong.SetActive(false);
	}

	// Five member rows under parent: the member's head, name, level, leader mark, hp, background (its tap) and marks
	// stand under msgGo (hidden on an empty row); the follow mark shows while following.
	static template_main_team[] TeamRows(GameObject parent)
	{
		template_main_team[] rows = new template_main_team[5];
		for (int i = 0; i < rows.Length; i++)
		{
			template_main_team row = rows[i] = Program.Child(parent, "team" + i).AddComponent<template_main_team>();
			Program.Under(row.msgGo, row.headSpriteName, row.PlayerName, row.PlayerLevel, row.Leader.transform, row.hpProgres, row.bg.transform, row.selectbg.transform, row.gensui.transform);
			row.gensui.SetActive(false);
		}
		return rows;
	}

	// The rows' bar, hidden until a row is tapped: a button a slot, named after the method it calls (null: a slot
	// the owner never shows).
	static GameObject[] TeamBar(MonoBehaviour owner, GameObject bar, params string[] methods)
	{
		GameObject[] buttons = new GameObject[methods.Length];
		for (int i = 0; i < methods.Length; i++)
		{
			buttons[i] = Program.Child(bar, methods[i] ?? "slot" + i);
			if (methods[i] == null)
				buttons[i].SetActive(false);
			else
				Program.Button(buttons[i], new EventDelegate(owner, methods[i]));
		}
		bar.SetActive(false);
		return buttons;
	}

	/// <summary>
	/// The ready check: five member rows (the member's head, name, level and marks under ShowMsg,
	/// hidden on an empty row), a member's yes and the leader's no.
	/// </summary>
	static void TeamConfirm(Pad_TeamConfirm tc)
	{
		Program.Button(tc.YesBtn, new EventDelegate(tc, "_yes"));
		Program.Button(tc.NoBtn, new EventDelegate(tc, "_no"));
		tc.playerItems = new playerItem[5];
		for (int i = 0; i < tc.playerItems.Length; i++)
		{
			playerItem row = tc.playerItems[i] = Program.Child(tc.gameObject, "ply" + i).AddComponent<playerItem>();
			Program.Under(row.ShowMsg, row.headSpriteName, row.PlayerName, row.PlayerLv, row.Leader.transform, row.wait.transform, row.ready.transform);
		}
	}

	static void LabelRows(GameObject parent, int rows, int cols)
	{
		for (int i = 0; i < rows; i++)
		{
			GameObject row = Program.Child(parent, "row" + i);
			for (int j = 0; j < cols; j++)
				Program.Child(row, "label" + j).AddComponent<UILabel>();
		}
	}
}
