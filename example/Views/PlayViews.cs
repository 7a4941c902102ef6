// The inspector values the play screens' prefabs hold (the host's part, as the scenes are): the
// dialog's sure, cancel and close, the death prompt's respawn (sure), close (cancel) and shortcuts,
// the PK mode chooser's list, the main screen's PK switch, auto-fight, ride button, buff count (opens the buff window) and
// task rows, the NPC dialog's next/accept/hand-in button and reward row, the world map's region and
// line rows, auto-hunt and scroll arrows, the quiz's answers and summary page, the skill rows' plus
// and icon and the settings' toggles and sliders; and the rows and tables those lists are made of.
using Mogo.Game;
using UnityEngine;

static class PlayViews
{
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Register()
	{
		PrefabRegistry.Register<UIToolTipManager>(Tips);
		PrefabRegistry.Register<Pad_MainGUI>(Main);
		PrefabRegistry.Register<pad_npc>(p =>
		{
			// The OK (next/accept/hand-in) holds its label and the auto-press countdown; the skip
			// button shows only for a cutscene line (ShowCutSceneDialog binds it to OnSkip).
			UIEventListener.Get(p.btn_getaward).onClick = go => p.OnClickOk();
			Program.Under(p.btn_getaward, p.btn_ok_text, p.labelTime);
			p.btn_next.SetActive(false);
			// The reward slots sit in the reward row, hidden with it.
			p.itemCont.parent = p.awardItem.transform;
			// The slot template is a prefab, not shown (Awake makes the slots from the common one).
			p.templateBg.gameObject.SetActive(false);
		});
		PrefabRegistry.Register<mapPanel>(Map);
		PrefabRegistry.Register<Pad_QA>(Quiz);
		PrefabRegistry.Register<SkillPanel>(p =>
		{
			// A skill row: its plus button raises the skill one level, its icon shows it in the info panel.
			skillprefab skill = p.skillTemplate;
			skill.Mlus.AddComponent<UIButton>().onClick.Add(new EventDelegate(skill, "OnClickMlus"));
			Program.Button(skill.SkillSpite.gameObject, new EventDelegate(skill, "ShowSkillInfo"));
			skill.gameObject.SetActive(false);
		});
		PrefabRegistry.Register<pad_system>(Settings);
		// The ground's click mark starts hidden, as a walk leaves it (PlayerManager.HideClickSign).
		PrefabRegistry.Register<PlayerManager>(p => p.clickSign.SetActive(false));
	}

	static void Tips(UIToolTipManager tips)
	{
		UIToolDialogTip dialog = tips.ToolDialogTip;
		UIEventListener.Get(dialog.queding).onClick = go => dialog.OnClickSure();
		UIEventListener.Get(dialog.quxiao).onClick = go => dialog.OnClickCancel();
		UIEventListener.Get(dialog.guanbi).onClick = go => dialog.OnClickCancel();
		UIToolDeathTip death = tips.ToolDeathTip;
		UIEventListener.Get(Program.Child(death.gameObject, "sureBtn")).onClick = go => death.OnClickSure();
		UIEventListener.Get(death.closeBtn.gameObject).onClick = go => death.OnClickCancel();
		UIEventListener.Get(death.dzBtn.gameObject).onClick = go => death.OnClickDzPanel();
		UIEventListener.Get(death.hcBtn.gameObject).onClick = go => death.OnClickHcPanel();
		UIEventListener.Get(death.vipBtn.gameObject).onClick = go => death.OnClickVipPanel();
		// The PK modes 0-4 in Pad_MainGUI.ChangePk's names, peace shown until ChangePk shows the
		// character's; a choice sends its index and closes the chooser.
		UIToolChangePK pk = tips.ToolChangePk;
		UIPopupList modes = Program.Child(pk.gameObject, "modes").AddComponent<UIPopupList>();
		modes.items.AddRange(new string[] { "평화", "전체", "파티", "길드", "연맹" });
		modes.value = "평화";
		modes.onChange.Add(new EventDelegate(() => GUIManager.MainGUIPanel.OnChangePkState()));
		modes.onChange.Add(new EventDelegate(() => pk.showPad(false)));
	}

	static void Main(Pad_MainGUI m)
	{
		// The PK label's prefab text, peace, as the chooser's list's; the entry shows the character's mode.
		m.pkstate.text = "평화";
		UIEventListener.Get(m.pkstate.gameObject).onClick = go => m.OnClickPK();
		UIEventListener.Get(m.buffCount.gameObject).onClick = go => m.OnClickBuff();
		// Auto-fight: a tap starts it, a second stops it; its effect shows only while it runs.
		Program.Button(m.autoGame.gameObject, new EventDelegate(m, "OnClickAutoGame"));
		m.autoEffect.SetActive(false);
		// The ride button: off the mount and on again.
		Program.Button(Program.Child(m.gameObject, "btn_ride"), new EventDelegate(m, "OnClickRideUPorDown"));
		// The finished mission's effect plays only when a mission is handed in.
		m.MissionDoneEffect.gameObject.SetActive(false);
		m.MissionDoneEffect1.gameObject.SetActive(false);
		m.buffParent.gameObject.AddComponent<UITable>();
		// The buff window (buffCount's tap shows it) holds its rows and their template, hidden till then.
		m.buffParent.parent = m.buffWindow.transform;
		m.template_buff.transform.parent = m.buffWindow.transform;
		m.buffWindow.SetActive(false);
		// The chat feed (a line shows it, 30 s hide it) holds its rows' table; the loudspeaker's box (shown while a
		// line scrolls) its label.
		Program.Under(m.talkList, m._talkTable);
		Program.Under(m.hornBox, m.hornLabel);
		// The other player's head (ShowOtherPlayerHead shows it) holds its portrait, name, hp and its bar, level and camp.
		Program.Under(m.otherPlayerHead, m.otherPlayerHeadSp, m.otherPlayerName, m.otherPlayerHp, m.hpSpirt, m.otherLvl, m.otherCamp);
		// The boss bar (its Lua part, Pad_MainUI.ShowBossHp, fills it): the boss's name, head, hp bar and "hp/maxHp".
		Program.Child(m.bossHead, "name").AddComponent<UILabel>();
		Program.Child(m.bossHead, "head").AddComponent<UISprite>();
		Program.Child(m.bossHead, "hp").AddComponent<UISprite>();
		Program.Child(m.bossHead, "hpNum").AddComponent<UILabel>();
		// Shown on their branch only: the other player's head, the boss bar (a boss's fight), the exp bar's
		// thumb (while it moves), the chat feed (a line) and the templates the rows are cloned from.
		foreach (GameObject part in new GameObject[] { m.otherPlayerHead, m.bossHead, m.Thumb, m.talkList, m.template_chat.gameObject, m.template_main_team, m.template_buff.gameObject })
			part.SetActive(false);
		// The task tracker: the main task's row (first child of the task list), the branch rows'
		// template (a row with its clickable desc) and their scrolled grid.
		MissionRow(m._missionTemplate).SetActive(false);
		// The main task's row shows only for a main task (SetTaskTrack).
		GameObject mainRow = MissionRow(new GameObject("mission"));
		mainRow.transform.parent = m._taskList.transform;
		mainRow.SetActive(false);
		Component(m.BranchStoryList.gameObject, typeof(UIScrollView));
		m.BranchStoryList.gameObject.AddComponent<UIGridAuto>();
	}

	static GameObject MissionRow(GameObject row)
	{
		missionTemplate t = row.AddComponent<missionTemplate>();
		t.desc.gameObject.AddComponent<BoxCollider>();
		return row;
	}

	// The world map: a region row (a toggle; a tap previews it, its go button travels), the line
	// button, a line row (a toggle in the line table) and the line confirm; the auto-hunt (in the
	// region shown) and the arrows of its scroll bar.
	static void Map(mapPanel map)
	{
		Program.Button(Program.Child(map.gameObject, "btn_autogame"), new EventDelegate(map, "OnClickAutoGame"));
		Program.Button(Program.Child(map.gameObject, "btn_left"), new EventDelegate(map, "OnClickLeft"));
		Program.Button(Program.Child(map.gameObject, "btn_right"), new EventDelegate(map, "OnCLickRight"));
		((UIToggle)Component(map.linetemplate.gameObject, typeof(UIToggle))).group = 31;
		map.linetemplate.gameObject.SetActive(false);
		Component(map.lineparent, typeof(UITable));
		Program.Button(map.linetemplate.gameObject, new EventDelegate(map.linetemplate, "onClick"));
		Program.Button(Program.Child(map.linetemplate.gameObject, "btn_go"), new EventDelegate(map.linetemplate, "onClickTransport"));
		UIEventListener.Get(map.line.gameObject).onClick = go => map.OnClickChoseLine();
		UIToggle choice = (UIToggle)Component(map.template_chose.gameObject, typeof(UIToggle));
		choice.group = 32;
		choice.onChange.Add(new EventDelegate(map.template_chose, "OnClickLine"));
		map.template_chose.gameObject.SetActive(false);
		Component(map.ChoselineParent, typeof(UITable));
		UIEventListener.Get(Program.Child(map.nChoseLine.gameObject, "btn_sureline")).onClick = go => map.OnClickReqLine();
		// The reward slot template is a prefab, not shown (only the editor's menu clones it).
		map.templateBg.gameObject.SetActive(false);
	}

	// The quiz: its 20 result marks and four answer buttons on its question page (btn_answer1..4,
	// read by name).
	static void Quiz(Pad_QA qa)
	{
		for (int i = 0; i < 20; i++)
			Program.Child(qa.resultList, "mark" + i).AddComponent<UISprite>();
		for (int i = 1; i <= 4; i++)
			Program.Button(Program.Child(qa.child2_1, "btn_answer" + i), new EventDelegate(qa, "OnClickAnswer"));
		qa.templateq.gameObject.SetActive(false);
		// A round's summary page holds its text, buttons, award row and congratulations (Pad_QA hides
		// the page during a round); the question page its question, answers and rate; both are the
		// quiz page, hidden with it before joining; round 2's time shows with its parent.
		Program.Under(qa.child2_2, qa.child2_2_text, qa.child2_2_btnclose, qa.child2_2_btnnext, qa.child2_2_btnget, qa.congratulations.transform, qa.ItemParent2.transform);
		Program.Under(qa.child2_1, qa.num, qa.title, qa.answer1, qa.answer2, qa.answer3, qa.answer4, qa.percent);
		Program.Under(qa.child2, qa.child2_1.transform, qa.child2_2.transform);
		Program.Under(qa.timeParent, qa.timelabel);
	}

	// The settings: each toggle and slider is named after its setting and reports its change ("pick
	// up all" its tap); the display levels are one group.
	static void Settings(pad_system settings)
	{
		UIToggle[] levels = { settings.showLevel0, settings.showLevel1, settings.showLevel2, settings.showLevel3 };
		for (int i = 0; i < levels.Length; i++)
		{
			levels[i].name = "ShowLevel" + i;
			levels[i].group = 33;
		}
		settings.showPlayerNum.name = "ShowPlayerNum";
		// The scene-draw slider (no field of the pad holds it) stands on the system tab by its label.
		Program.Child(settings.PanelSystem, "ShowSceneDraw").AddComponent<UISlider>();
		foreach (UIToggle toggle in settings.GetComponentsInChildren<UIToggle>(true))
			if (toggle != settings.autoPickAll)
				toggle.onChange.Add(new EventDelegate(settings, "OnClickToggle"));
		// "Pick up all" flips its stored value and the categories on a tap (its toggle flips first).
		Program.Button(settings.autoPickAll.gameObject, new EventDelegate(settings, "OnClickAll"));
		foreach (UISlider slider in settings.GetComponentsInChildren<UISlider>(true))
			slider.onChange.Add(new EventDelegate(settings, "OnClickSlider"));
	}

	// The component of that type the object holds (another view may have added it), else a new one.
	static Component Component(GameObject go, System.Type type)
	{
		return go.GetComponent(type) ?? go.AddComponent(type);
	}
}
