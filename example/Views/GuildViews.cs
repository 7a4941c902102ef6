// The host's part of the guild screen's prefab (GUIManager.ClanPanel): which child calls which
// method of the screen and of its pages (my guild, members and their actions, join requests, the
// guild list, donations, the task board, the shop's rows), the tabs, and the main screen's guild button. Children
// are named as the code finds them; no art.
using UnityEngine;

static class GuildViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<ClanPanel>(Build);
	}

	static void Build(ClanPanel p)
	{
		GameObject go = p.gameObject;
		// The main screen's guild button (its art is the Lua HUD's) and the screen's close button.
		Program.Button(Program.Child(go.transform.parent.gameObject, "btn_clan"), new EventDelegate(() => GUIManager.ClanPanel.ShowPad(true)));
		Program.Button(Program.Child(go, "btn_close"), new EventDelegate(() => p.ShowPad(false)));

		// Tabs over the pages: guild info, members (and join requests), donations, tasks, shop.
		GameObject memberPage = Program.Child(go, "MemberPage");
		p.pages = new GameObject[] { p._myClanpage.gameObject, memberPage, p._clanGongXian.gameObject, p._clanTask.gameObject, p.shopPage };
		string[] tabs = { "ClanInfo", "ClanMember", "ClanGongXian", "ClanTask", "ClanShop" };
		for (int i = 0; i < tabs.Length; i++)
		{
			int index = i;
			UIToggle tab = Toggle(Program.Child(p.toggleParent.gameObject, tabs[i]), 16);
			tab.value = i == 0;
			tab.onChange.Add(new EventDelegate(() =>
			{
				// A player in no guild keeps the guild list (no page).
				if (UIToggle.current.value)
				{
					p.SetpageIndex(index);
					p.ChangeTog(GameDataManager.clanData.GetClanBaseInfo() == null ? -1 : index);
				}
			}));
			p.pages[i].SetActive(false);
		}
		p.listPage.SetActive(false);
		// The row templates stay hidden; ClanPanel clones them.
		p.clanTemplate.gameObject.SetActive(false);
		p.memberTemplate.gameObject.SetActive(false);
		p.applyTemplate.gameObject.SetActive(false);
		p.shopTemplate.gameObject.SetActive(false);
		p.shopTemplate.transform.parent = p.shopPage.transform;
		Program.Button(p.shopTemplate.btn_up.gameObject, new EventDelegate(p.shopTemplate, "OnClickbtn"));
		p.clanTemplate.transform.parent = p.listPage.transform;
		Program.Button(p.clanTemplate.gameObject, new EventDelegate(p.clanTemplate, "Onclick"));

		// My guild: notice editor, join mode, dissolve, leave, impeach, the offices' rows.
		myClanpage my = p._myClanpage;
		Program.Button(my.btn_Writebtn, new EventDelegate(my, "OpenLeagueNotice"));
		my._write.transform.parent = my.WritePage.transform;
		UIInput write = my._write.gameObject.AddComponent<UIInput>();
		write.onChange.Add(new EventDelegate(() => my._write.text = write.value));
		Program.Button(Program.Child(my.WritePage, "btn_save"), new EventDelegate(my, "SaveNotice"));
		Program.Button(Program.Child(my.WritePage, "btn_cancel"), new EventDelegate(my, "CanelSave"));
		my.WritePage.SetActive(false);
		my.direciton.transform.parent = my.ridiobutton.transform;
		Program.Button(my.direciton.gameObject, new EventDelegate(my, "_onDirectJoin"));
		Program.Button(my.btn_dissolution, new EventDelegate(my, "_onDismissClan"));
		Program.Button(my.btn_quit, new EventDelegate(my, "quitClan"));
		Program.Button(my.btn_impeach, new EventDelegate(my, "OpenLeagueFire"));
		Program.Button(Program.Child(my.FireLeaderPage, "btn_sure"), new EventDelegate(my, "_fireClanLeader"));
		Program.Button(Program.Child(my.FireLeaderPage, "btn_cancel"), new EventDelegate(my, "closeFireLeaderPage"));
		my.FireLeaderPage.SetActive(false);
		for (int i = 0; i < 8; i++)
		{
			GameObject row = Program.Child(my.honourlist, "honour" + i);
			Program.Child(row, "picture").AddComponent<UISprite>();
			Program.Child(row, "job").AddComponent<UILabel>();
			Program.Child(row, "name").AddComponent<UILabel>();
		}

		// Members: a row a member, one action popup for all rows; the join requests below.
		clanMemberinfo member = p.memberTemplate;
		member.transform.parent = memberPage.transform;
		Object.DestroyImmediate(member.funpage.gameObject);
		clanmemberfun fun = Program.Child(memberPage, "memberFun").AddComponent<clanmemberfun>();
		member.funpage = fun;
		// Each page's name label goes in its page, hidden with it.
		fun.leaderPageNameLabel.transform.parent = fun.LeaderPage.transform;
		fun.appointNameLabel.transform.parent = fun.appointPage.transform;
		fun.memberNameLabel.transform.parent = fun.MemberPage.transform;
		fun.secNameLabel.transform.parent = fun.secondLeaderpage.transform;
		Program.Button(member.FUNbtn, new EventDelegate(member, "OpenFnnctionBtn"));
		Program.Button(fun.background, new EventDelegate(fun, "close"));
		Program.Button(Program.Child(fun.LeaderPage, "btn_kick"), new EventDelegate(fun, "kickMember"));
		Program.Button(Program.Child(fun.LeaderPage, "btn_job"), new EventDelegate(fun, "SetJob"));
		Program.Button(Program.Child(fun.appointPage, "btn_leader"), new EventDelegate(fun, "setLeader"));
		Program.Button(Program.Child(fun.appointPage, "btn_presbyter"), new EventDelegate(fun, "setPresbyter"));
		Program.Button(Program.Child(fun.appointPage, "btn_hufa"), new EventDelegate(fun, "setHufa"));
		Program.Button(Program.Child(fun.appointPage, "btn_zhanglao"), new EventDelegate(fun, "setZhanglao"));
		Program.Button(Program.Child(fun.appointPage, "btn_unset"), new EventDelegate(fun, "unsetjob"));
		foreach (GameObject page in new GameObject[] { fun.LeaderPage, fun.MemberPage, fun.secondLeaderpage })
		{
			Program.Button(Program.Child(page, "btn_friend"), new EventDelegate(fun, "addFriend"));
			Program.Button(Program.Child(page, "btn_block"), new EventDelegate(fun, "addBlock"));
			Program.Button(Program.Child(page, "btn_chat"), new EventDelegate(fun, "chatTo"));
			Program.Button(Program.Child(page, "btn_team"), new EventDelegate(fun, "inviteJoinTeam"));
			Program.Button(Program.Child(page, "btn_check"), new EventDelegate(fun, "check"));
		}
		applyListprefab apply = p.applyTemplate;
		apply.transform.parent = Program.Child(memberPage, "applyList").transform;
		Program.Button(apply.agree, new EventDelegate(apply, "applybtn"));
		Program.Button(apply.disagree, new EventDelegate(apply, "delete"));

		// Donations, upgrade and salary.
		ClanGongXian gx = p._clanGongXian;
		Program.Button(gx.btn_upgrade, new EventDelegate(gx, "OnClickUpgrade"));
		Program.Button(Program.Child(gx.canget, "btn_get"), new EventDelegate(gx, "OnClickGet"));
		gx.gold.onSubmit.Add(new EventDelegate(gx, "OnInputGoldChange"));
		gx.yb.onSubmit.Add(new EventDelegate(gx, "OnInputYBChange"));
		gx.mpl.onSubmit.Add(new EventDelegate(gx, "OnInputMPLChange"));
		foreach (string m in new string[] { "OnDonationGold", "OnDonationYB", "OnDonationMPL", "OnClickPlusGold", "OnClickMinGold",
			"OnClickMaxGold", "OnClickPlusYB", "OnClickMinYB", "OnClickMaxYB", "OnClickPlusMPL", "OnClickMinMPL", "OnClickMaxMPL",
			"OnDonationGold100", "OnDonationGold300", "OnDonationGold500" })
			Program.Button(Program.Child(gx.gameObject, "btn_" + m.Substring(2)), new EventDelegate(gx, m));

		// The task board: a row a task in a table, the button under the awards (its label and art),
		// refresh one (confirmed unless "don't ask": the confirmation's text and check in it), reset all.
		ClanTask task = p._clanTask;
		task.taskParent.AddComponent<UITable>();
		task.template.transform.parent = task.taskParent.transform;
		task.template.gameObject.SetActive(false);
		GameObject doBtn = Program.Child(task.gameObject, "btn_do");
		doBtn.AddComponent<BoxCollider>();
		task.btn_label.transform.parent = doBtn.transform;
		Program.Child(task.btn_label.gameObject, "art").AddComponent<UISprite>();
		Program.Button(doBtn, new EventDelegate(task, "OnClickDo"));
		Program.Button(Program.Child(task.gameObject, "btn_refresh"), new EventDelegate(task, "onClickRefersh"));
		Program.Button(Program.Child(task.gameObject, "btn_reset"), new EventDelegate(task, "OnClickReTask"));
		Program.Button(Program.Child(task.showtip, "btn_sure"), new EventDelegate(task, "OnSure"));
		Program.Button(Program.Child(task.showtip, "btn_cancel"), new EventDelegate(task, "OnCanel"));
		task.direciton.transform.parent = task.showtip.transform;
		task.tip.transform.parent = task.showtip.transform;
		Program.Button(task.direciton.gameObject, new EventDelegate(task, "NeverShow"));
		task.showtip.SetActive(false);
	}


	static UIToggle Toggle(GameObject go, int group)
	{
		UIToggle toggle = go.GetComponent<UIToggle>() ?? go.AddComponent<UIToggle>();
		toggle.group = group;
		return toggle;
	}
}
