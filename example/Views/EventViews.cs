// The inspector values of the activity screens' prefabs (the host's part, as the scenes are): the
// activity hall's tab toggles, buttons, arena opponent cards, log and reward rows and daily list
// row; the camp picker's buttons and open animation; the faction-battle side panel's ranking
// rows; the activity countdown icon's click and time label and the main screen's activity button.
using UnityEngine;

static class EventViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<ActivityHall>(ActivityHall);
		PrefabRegistry.Register<Pad_ChoseCamp>(p =>
		{
			foreach (string side in new string[] { "good", "evil", "btn_random" })
				Program.Button(Program.Child(p.gameObject, side), new EventDelegate(p, "OnClickChoseCamp"));
			Program.Button(Program.Child(p.gameObject, "btn_sure"), new EventDelegate(p, "OnSure"));
			Program.Button(Program.Child(p.gameObject, "btn_exit"), new EventDelegate(p, "OnExit"));
			p.alert.SetActive(false);
			// The statues and their animations show only by the open animation's events (Playlight, fly).
			foreach (GameObject statue in new GameObject[] { p.statue1, p.statue2, p.statue1_ani.gameObject, p.statue2_ani.gameObject })
				statue.SetActive(false);
			// The open animation, played at each open: the statues light up half a second in, then their animations fly.
			AnimationClip open = new AnimationClip();
			open.AddEvent(new AnimationEvent { time = 0.5f, functionName = "Playlight" });
			open.AddEvent(new AnimationEvent { time = 1f, functionName = "fly" });
			p.gameObject.AddComponent<Animation>().clip = open;
		});
		PrefabRegistry.Register<CopyGuidePanel>(p =>
		{
			FightGuide f = p._fightGuide;
			f.scoreRank = new template_score_rank[10];
			for (int i = 0; i < f.scoreRank.Length; i++)
				f.scoreRank[i] = Program.Child(f.scoreRankParent, "rank" + i).AddComponent<template_score_rank>();
			Program.Button(f.btn_arrow, new EventDelegate(f, "OnClickLeftFade"));
			Program.Button(Program.Child(f.gameObject, "btn_exit"), new EventDelegate(f, "OnClickExit"));
		});
		// The countdown icon: its time label is its child (the tip layer's own children start hidden).
		PrefabRegistry.Register<UIToolTipManager>(t =>
		{
			Program.Button(t.TipSprite.gameObject, new EventDelegate(t, "OpenActivity"));
			t.TipLabel.transform.parent = t.TipSprite.transform;
		});
		// The main screen's activity button belongs to its Lua part (not written): it opens the hall
		// on its first tab (the daily events).
		PrefabRegistry.Register<Mogo.Game.Pad_MainGUI>(m =>
		{
			Program.Button(Program.Child(m.gameObject, "btn_activity"), new EventDelegate(() => GUIManager.ActivityHallPanel.ShowPad(true, 1)));
			// Its check of the character (Pad_MainUI.CheckLevelOrMission) offers the camp picker to a
			// character of no camp yet (the creator leaves it 0).
			Program.Button(Program.Child(m.gameObject, "btn_camp"), new EventDelegate(() => { if (PlayerManager.characterInfo.camp == 0) GUIManager.ChoseCampPanel.ShowPad(true); }));
			// The faction battle's info button (FightGuide.OnOpenCampWarInfo: the side panel in place of the main screen).
			Program.Button(Program.Child(m.gameObject, "btn_campwar"), new EventDelegate(() => GUIManager.CopyGuidePanel._fightGuide.OnOpenCampWarInfo()));
			// The first-icons row: the eight-tab event window's icon (shown while a festival runs).
			if (m.FirstIcons.Length == 0)
			{
				m.FirstIcons = new GameObject[] { Program.Child(m.gameObject, "icon_cb") };
				m.FirstIcons[0].AddComponent<UISprite>();
				m.FirstIcons[0].SetActive(false);
			}
		});
	}

	static void ActivityHall(ActivityHall h)
	{
		// Tabs: one toggle group, each toggle named as ChangeToogle finds it.
		string[] tabs = { "BtnOnline", "Btnschool", "Btninfluence", "BtnSingle", "Btnpvp" };
		string[] opens = { "ChangeToOnline", "ChangeToSchool", "ChangeToInfluence", "ChangeToSingleTog", "ChangeToPVP" };
		h.AllToggle = new UIToggle[tabs.Length];
		for (int i = 0; i < tabs.Length; i++)
		{
			GameObject tab = Program.Child(h.gameObject, tabs[i]);
			h.AllToggle[i] = tab.AddComponent<UIToggle>();
			h.AllToggle[i].group = 18;
			Program.Button(tab, new EventDelegate(h, opens[i]));
		}
		// tog is the first tab's toggle: the blank object filled in for it goes.
		Object.Destroy(h.tog.gameObject);
		h.tog = h.AllToggle[0];
		Program.Button(Program.Child(h.gameObject, "btn_close"), new EventDelegate(h, "Btn_close"));
		// The daily events tab: a row (its ActivityPrefab is the row's first child), the five
		// reward slots, next/last and the join button.
		GameObject row = Program.Child(h.ActPrefab, "act");
		row.AddComponent<ActivityPrefab>();
		row.AddComponent<UICenterOnClick>();
		Program.Button(row, new EventDelegate(row.GetComponent<ActivityPrefab>(), "OnClickAct"));
		// The row, log, reward and slot templates are prefabs, not shown: kept under a hidden holder.
		GameObject prefabs = Program.Child(h.gameObject, "prefabs");
		prefabs.SetActive(false);
		foreach (GameObject template in new GameObject[] { h.ActPrefab, h.logPvp, h.rewardItem, h.templateBg.gameObject, h.template_rank.gameObject })
			template.transform.parent = prefabs.transform;
		h.creatckbag();
		Program.Button(Program.Child(h._Online, "btn_next"), new EventDelegate(h, "OnClickNextAct"));
		Program.Button(Program.Child(h._Online, "btn_last"), new EventDelegate(h, "OnClicklastAct"));
		Program.Button(Program.Child(h._Online, "btn_join"), new EventDelegate(h, "EnterLVL"));
		// The war tabs.
		Program.Button(Program.Child(h._School, "btn_goto"), new EventDelegate(h, "gotoClanWar"));
		Program.Button(Program.Child(h._School, "btn_award"), new EventDelegate(h, "getClanAwd"));
		Program.Button(Program.Child(h._Influence, "btn_goto"), new EventDelegate(h, "gotoCampWar"));
		Program.Button(h.GetRewardBtn, new EventDelegate(h, "GetCampwarWard"));
		Program.Button(Program.Child(h._Single, "btn_goto"), new EventDelegate(h, "GotoBattle"));
		// The arena: three opponent cards, the award texts, cooldown, buying, logs and rewards.
		h.modelPvp = new ModePanel[3];
		for (int i = 0; i < h.modelPvp.Length; i++)
			h.modelPvp[i] = Program.Child(h._Pvp, "mode" + i).AddComponent<ModePanel>();
		h.pvpWward = new UILabel[] { Program.Child(h.pvpAward1, "Label").AddComponent<UILabel>(), Program.Child(h.pvpWward2, "Label").AddComponent<UILabel>() };
		h.MyRankReward = new GuiBagItem[] { Program.Child(h.rewardPanle, "awd0").AddComponent<GuiBagItem>(), Program.Child(h.rewardPanle, "awd1").AddComponent<GuiBagItem>() };
		h.logPvp.AddComponent<LogTemplate>();
		h.logPanle.SetActive(false);
		GuiBagItem[] props = { Program.Child(h.rewardItem, "prop0").AddComponent<GuiBagItem>(), Program.Child(h.rewardItem, "prop1").AddComponent<GuiBagItem>() };
		h.rewardItem.AddComponent<TemplateReward>().prop = props;
		h.rewardPanle.SetActive(false);
		h.wuxunInfo.SetActive(false);
		h.jyinfo.SetActive(false);
		// The two reward slots show their bubble (the reward's name in it) on a tap.
		Program.Under(h.wuxunInfo, h.wuxuninfolable);
		Program.Under(h.jyinfo, h.jingyaninfolable);
		Program.Button(h.pvpAward1, new EventDelegate(h, "OnClickWuxunIcon"));
		Program.Button(h.pvpWward2, new EventDelegate(h, "OnClickJingyanIcon"));
		Program.Button(Program.Child(h._Pvp, "btn_add"), new EventDelegate(h, "OnClickAddCount"));
		Program.Button(Program.Child(h._Pvp, "btn_clear"), new EventDelegate(h, "OnClickClerTime"));
		Program.Button(Program.Child(h._Pvp, "btn_log"), new EventDelegate(h, "OnClickOpenLog"));
		Program.Button(Program.Child(h.logPanle, "btn_close"), new EventDelegate(h, "OnClickCloseLog"));
		Program.Button(Program.Child(h._Pvp, "btn_rank"), new EventDelegate(h, "OnClickRankList"));
		Program.Button(Program.Child(h._Pvp, "btn_reward"), new EventDelegate(h, "OnClickDayReward"));
		Program.Button(h.rewardButton.gameObject, new EventDelegate(h, "GetDailyAwards"));
		Program.Button(Program.Child(h.rewardPanle, "btn_close"), new EventDelegate(h, "CloseDayReward"));
		// Each tab's parts sit in its holder (the tab handlers show one holder): the daily list, its
		// reward slots and join; the wars' ranks, times, owners and rewards; the world battle's title,
		// time and first player; the arena's labels, reward slots and bubbles, its log and reward pages.
		Program.Under(h._Online, h.OnlineList, h.bag, h.Child, h.JoinIn.transform);
		Program.Under(h._School, h.clanWarParent.transform, h.SchoolTime, h.clanNum, h.clanowner, h.notGetClanAwd.transform);
		Program.Under(h._Influence, h.campWarParent.transform, h.WarTime, h.campNum, h.campowner, h.campowner1.transform, h.GetRewardBtn.transform);
		Program.Under(h._Single, h.title, h.WLActsTime, h.modelParent, h.NameLabel);
		Program.Under(h._Pvp, h.PVPBG, h.pvpTime, h.pvpCount, h.RedPoint.transform, h.pvpRank, h.pvpCom, h.pvpAward1.transform, h.pvpWward2.transform,
			h.pvpNoAward.transform, h.wuxunInfo.transform, h.jyinfo.transform, h.rewardButton, h.logPanle.transform, h.rewardPanle.transform);
		Program.Under(h.logPanle, h.logPvpParent.transform, h.logGrid);
		Program.Under(h.rewardPanle, h.rewardParent, h.rewardRank, h.NOrewardRank);
	}
}
