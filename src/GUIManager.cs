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
		// The skill-use tips' row stays: each of its tips shows and hides itself.
		tips.GetComponent<UIToolTipManager>().ToolSkillUseTip.gameObject.SetActive(true);

		// The HUD shows once the world is joined (MsgManager): its portrait is of the character joined.
		MainGUIPanel = Create<Pad_MainGUI>("MainGUIPanel", false);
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
