using System;
using System.Collections.Generic;
using Mogo.Game;
using UnityEngine;

/// <summary>
/// The screens of the main scene. It is created with the main scene; its Awake builds every
/// screen as a child object with its component (hidden until opened, except the HUD, the head
/// labels and the tip layer) and puts each in its static field.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public static GUIManager Instance;

	public static Pad_MainGUI MainGUIPanel;
	public static HeadsDisplay headsDisplay;
	public static EffectManager effectManager;

	public static ActivityHall ActivityHallPanel;
	public static CopyGuidePanel CopyGuidePanel;
	public static CopyEndPanel CopyEndPanel;
	public static Pad_CopyMap pad_CopyMap;
	public static GUIScriptEnter ScriptEnter;
	public static OnlineShop PadShop;
	public static PadRank PadRank;
	public static SkillPanel SkillPanel;
	public static MarryPanel MarryPanel;
	public static ClanPanel ClanPanel;
	public static BagPanel BagPanel;
	public static TeamScript Teampanel;
	public static Pad_TeamConfirm TeamConfirm;
	public static pad_system SystemPanel;
	public static mailPanel MailPanel;
	public static mapPanel MapPanel;
	public static RoleInfoScript RoleInfoPanel;
	public static UIExperienceTip ExperiencePanel;
	public static FirstRecharge FirstRechargePanel;
	public static Pad_CbAcitve CbPanel;
	public static Pad_cutscene CutscenePad;
	public static TutorialPad TutorialPad;
	public static XunshouScript padXunshou;
	public static ChattingRoomPanel chattingroomPanel;
	public static FriendPanel FriendPanel;
	public static ForgePanel ForgePanel;
	public static ComposePanel ComposePanel;
	public static PadSceneName PadSceneName;
	public static Pad_Cloak PadCloak;
	public static CloakConvertPanel CloakConvertPanel;
	public static Pad_GetTreasure GetTreasure;
	public static WuxunPanel WuxunPanel;
	public static TaskPanel TaskPanel;
	public static TradPanel TradPanel;
	public static PadPlayCraps PadPlayCraps;
	public static TaijiPanel taijiPan;
	public static Pad_GetStronger pad_GetStronger;
	public static TranferPad TranferPad;
	public static GetItmSuccess GetItmSuccessPanel;
	public static pad_npc NpcPanel;
	public static Pad_QA QAPanel;
	public static Pad_ChoseCamp ChoseCampPanel;

	/// <summary>
	/// The joystick and skill buttons: moved off screen while a screen is open.
	/// </summary>
	public UIPanel controlmanager;

	private int openCount;

	void Awake()
	{
		Instance = this;
		ActivityHallPanel = Create<ActivityHall>("ActivityHallPanel", false);
		CopyGuidePanel = Create<CopyGuidePanel>("CopyGuidePanel", false);
		CopyEndPanel = Create<CopyEndPanel>("CopyEndPanel", false);
		pad_CopyMap = Create<Pad_CopyMap>("pad_CopyMap", false);
		ScriptEnter = Create<GUIScriptEnter>("ScriptEnter", false);
		PadShop = Create<OnlineShop>("PadShop", false);
		PadRank = Create<PadRank>("PadRank", false);
		SkillPanel = Create<SkillPanel>("SkillPanel", false);
		MarryPanel = Create<MarryPanel>("MarryPanel", false);
		ClanPanel = Create<ClanPanel>("ClanPanel", false);
		BagPanel = Create<BagPanel>("BagPanel", false);
		Teampanel = Create<TeamScript>("Teampanel", false);
		TeamConfirm = Create<Pad_TeamConfirm>("TeamConfirm", false);
		SystemPanel = Create<pad_system>("SystemPanel", false);
		MailPanel = Create<mailPanel>("MailPanel", false);
		MapPanel = Create<mapPanel>("MapPanel", false);
		RoleInfoPanel = Create<RoleInfoScript>("RoleInfoPanel", false);
		ExperiencePanel = Create<UIExperienceTip>("ExperiencePanel", false);
		FirstRechargePanel = Create<FirstRecharge>("FirstRechargePanel", false);
		CbPanel = Create<Pad_CbAcitve>("CbPanel", false);
		CutscenePad = Create<Pad_cutscene>("CutscenePad", false);
		// The tutorial overlay guides the joystick and skill buttons: it is not a screen over them.
		CutscenePad.isOne = false;
		TutorialPad = Create<TutorialPad>("TutorialPad", false);
		padXunshou = Create<XunshouScript>("padXunshou", false);
		chattingroomPanel = Create<ChattingRoomPanel>("chattingroomPanel", false);
		FriendPanel = Create<FriendPanel>("FriendPanel", false);
		ForgePanel = Create<ForgePanel>("ForgePanel", false);
		ComposePanel = Create<ComposePanel>("ComposePanel", false);
		PadSceneName = Create<PadSceneName>("PadSceneName", false);
		PadCloak = Create<Pad_Cloak>("PadCloak", false);
		CloakConvertPanel = Create<CloakConvertPanel>("CloakConvertPanel", false);
		GetTreasure = Create<Pad_GetTreasure>("GetTreasure", false);
		WuxunPanel = Create<WuxunPanel>("WuxunPanel", false);
		TaskPanel = Create<TaskPanel>("TaskPanel", false);
		TradPanel = Create<TradPanel>("TradPanel", false);
		PadPlayCraps = Create<PadPlayCraps>("PadPlayCraps", false);
		taijiPan = Create<TaijiPanel>("taijiPan", false);
		pad_GetStronger = Create<Pad_GetStronger>("pad_GetStronger", false);
		TranferPad = Create<TranferPad>("TranferPad", false);
		GetItmSuccessPanel = Create<GetItmSuccess>("GetItmSuccessPanel", false);
		NpcPanel = Create<pad_npc>("NpcPanel", false);
		QAPanel = Create<Pad_QA>("QAPanel", false);
		ChoseCampPanel = Create<Pad_ChoseCamp>("ChoseCampPanel", false);

		// The shown layers come last: their Awake and OnEnable find every screen in place.
		headsDisplay = Create<HeadsDisplay>("headsDisplay", true);
		effectManager = Create<EffectManager>("effectManager", false);
		// Level-up and camp effects play over everything: not a screen of their own.
		effectManager.isOne = false;
		// The tips start hidden, as in the tip layer's prefab; each shows itself when asked.
		Transform tips = Create<UIToolTipManager>("UIToolTipManager", true).transform;
		for (int i = 0; i < tips.childCount; i++)
		{
			tips.GetChild(i).gameObject.SetActive(false);
		}

		MainGUIPanel = Create<Pad_MainGUI>("MainGUIPanel", true);
		JoinTradeButtons(tips.GetComponent<UIToolTipManager>());
		JoinPlayButtons(tips.GetComponent<UIToolTipManager>());
	}

	/// <summary>
	/// A screen is a child object named after its field; a hidden one gets its component while
	/// inactive, so its Awake and OnEnable run when it is first opened.
	/// </summary>
	private T Create<T>(string name, bool shown) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		if (!shown)
		{
			go.SetActive(false);
		}
		return go.AddComponent<T>();
	}

	private bool worldShown;

	/// <summary>
	/// Once the world is entered (the map change ends): today's activities give the countdown icon
	/// its windows.
	/// </summary>
	private void OnWorldShown()
	{
		worldShown = true;
		UIToolTipManager.Instance.GetTodayActivityData();
	}

	/// <summary>
	/// Keeps PadBase's snapshot of open screens current and moves the controls off screen while
	/// any is open.
	/// </summary>
	void LateUpdate()
	{
		if (!worldShown && !SystemManager.IsChangingMap && UIToolTipManager.Instance != null)
			OnWorldShown();
		if (PadBase.activePadBaseListClone.Count != PadBase.activePadBaseList.Count)
		{
			PadBase.activePadBaseListClone = new List<PadBase>(PadBase.activePadBaseList);
		}
		if (openCount != PadBase.activePadBaseList.Count)
		{
			if (controlmanager != null && (openCount == 0 || PadBase.activePadBaseList.Count == 0))
			{
				controlmanager.transform.localPosition = PadBase.activePadBaseList.Count > 0 ? new Vector3(-9999f, 0f, 0f) : Vector3.zero;
			}
			openCount = PadBase.activePadBaseList.Count;
		}
	}

	/// <summary>
	/// What the shop's and the buy dialog's prefabs hold: the main screen's VIP button, the shop's
	/// tabs (group 51) and pages (group 52) with their scrolled lists, the item and recharge cells
	/// (the cells' own clicks), the reward slots, and the buy dialog's count and buttons.
	/// </summary>
	private void JoinTradeButtons(UIToolTipManager tips)
	{
		UIEventListener.Get(MainGUIPanel.VipSprite.gameObject).onClick = go => MainGUIPanel.OnClickVip();
		OnlineShop shop = PadShop;
		UIToggle[] tabs = { shop.ShopToggle, shop.RecToggle, shop.VipToggle, shop.BagToggle };
		string[] names = { "BtnOnline", "Btnschool", "BtnOnVip", "BtnBag" };
		for (int i = 0; i < tabs.Length; i++)
		{
			tabs[i].name = names[i];
			tabs[i].group = 51;
			tabs[i].onChange.Add(new EventDelegate(shop, "ToggleValueChanged"));
		}
		GameObject[] pages = { shop.Hot_panel, shop.Grow_panel, shop.consumables_panel, shop.BndSell_panel, shop.goldsell_panel };
		string[] pageNames = { "hot", "grow", "consumables", "BndSell", "goldsell" };
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].AddComponent<UIPanel>();
			pages[i].AddComponent<UIScrollView>();
			pages[i].AddComponent<ScrollViewLimitControl>();
			UIToggle page = i == 0 ? shop.hometog : i == 2 ? shop.consumablesToggle : new GameObject().AddComponent<UIToggle>();
			page.name = pageNames[i];
			page.transform.parent = shop.toggleParent.transform;
			page.group = 52;
			page.onChange.Add(new EventDelegate(shop, "ShopValueChanged"));
		}
		shop.bg.AddComponent<UIDragScrollView>();
		shop.BagPrefabList.gameObject.AddComponent<UIGrid>();
		shopItem cell = shop.ItemPrefab.AddComponent<shopItem>();
		shop.ItemPrefab.AddComponent<UIButton>().onClick.Add(new EventDelegate(cell, "OpenShopitem"));
		// A recharge cell's first child is its selection toggle.
		new GameObject("toggle").AddComponent<UIToggle>().transform.parent = shop.YBPrefab.transform;
		Ybprefab yb = shop.YBPrefab.AddComponent<Ybprefab>();
		new GameObject("Sprite").transform.parent = yb.RMB.transform.parent;
		shop.YBPrefab.AddComponent<UIButton>().onClick.Add(new EventDelegate(yb, "OnClickThis"));
		// The VIP tab's claim and buy buttons.
		shop.bottom.onClick.Add(new EventDelegate(shop, "GetVipProp"));
		shop.bottom1.AddComponent<UIButton>().onClick.Add(new EventDelegate(shop, "OnClickBuy"));
		// The recharge and bundle tabs' pay buttons.
		Button(shop.Btnschool, "btn_pay", shop, "Recharging");
		Button(shop.BtnBag, "btn_pay", shop, "BagRecharging");
		// The recharge and bundle tabs' five reward slots, as the editor's menu builds them.
		shop.creatckbagRec();
		shop.BagItems = shop.CreateGuiBagItems(shop.ItemsList, 5, 85);
		UIToolTipShop buy = tips.ToolTipShop;
		buy.num.onChange.Add(new EventDelegate(buy, "OnInputChange"));
		string[] buttons = { "btn_add", "OnClickAdd", "btn_minus", "OnClickMinus", "btn_max", "OnClickAddMax", "btn_buy", "OnClickBuy", "btn_close", "closeBuyitem" };
		for (int i = 0; i < buttons.Length; i += 2)
		{
			Button(buy.gameObject, buttons[i], buy, buttons[i + 1]);
		}
	}

	/// <summary>
	/// A button child of parent that calls a method of target when clicked.
	/// </summary>
	private static void Button(GameObject parent, string name, MonoBehaviour target, string method)
	{
		GameObject b = new GameObject(name);
		b.transform.parent = parent.transform;
		b.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
	}

	/// <summary>
	/// The buttons the screens' prefabs bind in the inspector: the dialog's sure, cancel and
	/// close, the death prompt's respawn (sure), close (cancel) and shortcuts, the main screen's PK
	/// switch and buff count (opens the buff window), the NPC dialog's next/accept/hand-in button,
	/// the world map's region and line rows, the quiz's answers, the skill rows' plus and the
	/// settings' toggles and sliders; and the rows and tables those lists are made of.
	/// </summary>
	private void JoinPlayButtons(UIToolTipManager tips)
	{
		UIToolDialogTip dialog = tips.ToolDialogTip;
		UIEventListener.Get(dialog.queding).onClick = go => dialog.OnClickSure();
		UIEventListener.Get(dialog.quxiao).onClick = go => dialog.OnClickCancel();
		UIEventListener.Get(dialog.guanbi).onClick = go => dialog.OnClickCancel();
		UIToolDeathTip death = tips.ToolDeathTip;
		GameObject sure = new GameObject("sureBtn");
		sure.transform.parent = death.transform;
		UIEventListener.Get(sure).onClick = go => death.OnClickSure();
		UIEventListener.Get(death.closeBtn.gameObject).onClick = go => death.OnClickCancel();
		UIEventListener.Get(death.dzBtn.gameObject).onClick = go => death.OnClickDzPanel();
		UIEventListener.Get(death.hcBtn.gameObject).onClick = go => death.OnClickHcPanel();
		UIEventListener.Get(death.vipBtn.gameObject).onClick = go => death.OnClickVipPanel();
		UIEventListener.Get(MainGUIPanel.pkstate.gameObject).onClick = go => MainGUIPanel.OnClickPK();
		UIEventListener.Get(MainGUIPanel.buffCount.gameObject).onClick = go => MainGUIPanel.OnClickBuff();
		MainGUIPanel.buffParent.gameObject.AddComponent<UITable>();
		UIEventListener.Get(NpcPanel.btn_next).onClick = go => NpcPanel.OnClickOk();
		// The world map: a region row (a toggle; a tap previews it, its go button travels), the
		// line button, a line row (a toggle in the line table) and the line confirm.
		mapPanel map = MapPanel;
		map.linetemplate.gameObject.AddComponent<UIToggle>().group = 31;
		map.linetemplate.gameObject.SetActive(false);
		map.lineparent.AddComponent<UITable>();
		map.linetemplate.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(map.linetemplate, "onClick"));
		GameObject travel = new GameObject("btn_go");
		travel.transform.parent = map.linetemplate.transform;
		travel.AddComponent<UIButton>().onClick.Add(new EventDelegate(map.linetemplate, "onClickTransport"));
		UIEventListener.Get(map.line.gameObject).onClick = go => map.OnClickChoseLine();
		UIToggle choice = map.template_chose.gameObject.AddComponent<UIToggle>();
		choice.group = 32;
		choice.onChange.Add(new EventDelegate(map.template_chose, "OnClickLine"));
		map.template_chose.gameObject.SetActive(false);
		map.ChoselineParent.AddComponent<UITable>();
		GameObject sureLine = new GameObject("btn_sureline");
		sureLine.transform.parent = map.nChoseLine.transform;
		UIEventListener.Get(sureLine).onClick = go => map.OnClickReqLine();
		// The quiz: its 20 result marks and four answer buttons on its question page (btn_answer1..4, read by name).
		Pad_QA qa = QAPanel;
		for (int i = 0; i < 20; i++)
		{
			GameObject mark = new GameObject("mark" + i);
			mark.transform.parent = qa.resultList.transform;
			mark.AddComponent<UISprite>();
		}
		for (int i = 1; i <= 4; i++)
		{
			GameObject answer = new GameObject("btn_answer" + i);
			answer.transform.parent = qa.child2_1.transform;
			answer.AddComponent<UIButton>().onClick.Add(new EventDelegate(qa, "OnClickAnswer"));
		}
		qa.templateq.gameObject.SetActive(false);
		// A skill row: its plus button raises the skill one level.
		skillprefab skill = SkillPanel.skillTemplate;
		skill.Mlus.AddComponent<UIButton>().onClick.Add(new EventDelegate(skill, "OnClickMlus"));
		skill.gameObject.SetActive(false);
		// The settings: each toggle and slider is named after its setting and reports its change;
		// the display levels are one group.
		pad_system settings = SystemPanel;
		UIToggle[] levels = { settings.showLevel0, settings.showLevel1, settings.showLevel2, settings.showLevel3 };
		for (int i = 0; i < levels.Length; i++)
		{
			levels[i].name = "ShowLevel" + i;
			levels[i].group = 33;
		}
		settings.showPlayerNum.name = "ShowPlayerNum";
		foreach (UIToggle toggle in settings.GetComponentsInChildren<UIToggle>(true))
		{
			toggle.onChange.Add(new EventDelegate(settings, "OnClickToggle"));
		}
		foreach (UISlider slider in settings.GetComponentsInChildren<UISlider>(true))
		{
			slider.onChange.Add(new EventDelegate(settings, "OnClickSlider"));
		}
		// The task tracker: the main task's row (first child of the task list), the branch rows'
		// template (a row with its clickable desc) and their scrolled grid.
		MissionRow(MainGUIPanel._missionTemplate).SetActive(false);
		MissionRow(new GameObject("mission")).transform.parent = MainGUIPanel._taskList.transform;
		MainGUIPanel.BranchStoryList.gameObject.AddComponent<UIScrollView>();
		MainGUIPanel.BranchStoryList.gameObject.AddComponent<UIGridAuto>();
	}

	private static GameObject MissionRow(GameObject row)
	{
		missionTemplate t = row.AddComponent<missionTemplate>();
		t.desc.gameObject.AddComponent<BoxCollider>();
		return row;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// Shows or hides the joystick and skill buttons.
	/// </summary>
	public void ShowJoyStick(bool show)
	{
		if (controlmanager != null)
		{
			controlmanager.gameObject.SetActive(show);
		}
	}

	/// <summary>
	/// Puts an icon of the preloaded icon atlas on a sprite.
	/// </summary>
	public void _LoadTexture(string spriteName, UISprite sprite)
	{
		if (sprite == null)
		{
			return;
		}
		if (sprite.atlas == null)
		{
			sprite.atlas = GetPreloadedAtlas("AllIcon_Atlas");
		}
		sprite.spriteName = spriteName;
	}

	public UIAtlas GetPreloadedAtlas(string name)
	{
		if (PreLoadUIManager.Instance == null)
		{
			return null;
		}
		return PreLoadUIManager.Instance.GetPreloadedAtlas(name);
	}

	/// <summary>
	/// Opens (or closes) the screen a window type names.
	/// </summary>
	public static void OpenWindow(open_window_type type, bool show)
	{
		PadBase pad = null;
		if (type == open_window_type.ShopPanel)
		{
			pad = PadShop;
		}
		else if (type == open_window_type.ActivityHallPanel)
		{
			pad = ActivityHallPanel;
		}
		if (pad != null)
		{
			pad.ShowPad(show);
		}
	}
}
