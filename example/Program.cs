// The start: the host's part of the game, what Unity and the scenes do before the game's own code
// runs. It starts the server stand-in on 127.0.0.1 (free ports) unless given the web address of
// one (--server HOST:PORT), registers the scenes the game loads by name as the root objects,
// components and inspector values they hold (no art), loads the first scene (the update scene,
// or the one --scene names: Tools, the asset tools, with NAME=VALUE settings) and runs the player
// loop on typed commands: standard input, or the command file given.
using System;
using System.IO;
using System.Reflection;
using quicksdk;
using ServerStandIn;
using UnityEngine;

public static class Program
{
	// The web side of the game's servers, "host:port".
	static string web;
	// The asset tools' settings given to the start (NAME=VALUE).
	public static readonly System.Collections.Generic.List<string> toolSettings = new System.Collections.Generic.List<string>();

	public static int Main(string[] args)
	{
		string server = null, commands = null, scene = "Update";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--server" && i + 1 < args.Length)
				server = args[++i];
			else if (args[i] == "--scene" && i + 1 < args.Length)
				scene = args[++i];
			else if (args[i].Contains("="))
				toolSettings.Add(args[i]);
			else
				commands = args[i];
		}
		Start(server, scene);
		PlayerLoop.Run(commands == null ? Console.In : File.OpenText(commands));
		// The stand-in's and the game's socket threads end with the program.
		Environment.Exit(0);
		return 0;
	}

	/// <summary>
	/// Starts the stand-in (server null), registers the scenes and loads the first one.
	/// </summary>
	public static void Start(string server, string scene = "Update")
	{
		if (server == null)
		{
			StandInServer s = StandInServer.Start("127.0.0.1", 0, 0, null);
			server = s.Host + ":" + s.HttpPort;
		}
		web = server;
		// The SDK signs in with the account and password typed into the login form.
		Action<GameObject, string> type = PlayerLoop.OnType;
		PlayerLoop.OnType = (go, text) =>
		{
			type(go, text);
			if (LoginPanel.Instance != null && go == LoginPanel.Instance._username.gameObject)
				QuickSDK.account = text;
			if (LoginPanel.Instance != null && go == LoginPanel.Instance._password.gameObject)
				QuickSDK.token = text;
		};
		SocialPrefabs.Register();
		SceneRegistry.Register("Update", UpdateScene);
		SceneRegistry.Register("LoginStep", LoginStep);
		SceneRegistry.Register("CharacterBuilder", CharacterBuilderScene);
		SceneRegistry.Register("land0", Land0);
		SceneRegistry.Register("FreedomStar", FreedomStar);
		SceneRegistry.Register("Tools", ToolsScene);
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
	}

	// ---- the scenes ----

	/// <summary>
	/// The update scene: the patcher with its progress labels and announcement board, its
	/// one-button dialog, the loader of what the game keeps for its whole run and the socket
	/// client's frame pump (both kept across scenes).
	/// </summary>
	static void UpdateScene()
	{
		GameObject patcher = Root("UpdateManager");
		UpdateManager um = patcher.AddComponent<UpdateManager>();
		um.assetIp = web + "/patch";
		um.resAssetIp = new string[] { web + "/patch", web + "/patch", web + "/patch" };
		// The board's tabs are buttons named 1..n, each with its title label; a tab shows its notice.
		um.AnounceMent.SetActive(false);
		um.ButtonLable = new UILabel[3];
		for (int i = 0; i < um.ButtonLable.Length; i++)
		{
			GameObject tab = Child(um.AnounceMent, (i + 1).ToString());
			um.ButtonLable[i] = Child(tab, "Label").AddComponent<UILabel>();
			Button(tab, new EventDelegate(() => um.ClickAnounceButton(tab)));
		}
		um.AnounceMentContent.transform.parent = Child(um.AnounceMent, "ScrollView").transform;
		Button(Child(um.AnounceMent, "btn_enter"), new EventDelegate(um, "LoadLoginStep"));
		Root("ConfirmDialogUpdate").AddComponent<ConfirmDialogUpdate>();
		Root("PreloadObjectManager").AddComponent<PreloadObjectManager>();
		Root("NetworkManager").AddComponent<NetworkManager>();
		Activate();
	}

	/// <summary>
	/// The login scene: the managers kept for the whole game (ManagerControl), the loading screen,
	/// the login form and the config check overlay.
	/// </summary>
	static void LoginStep()
	{
		GameObject system = Root("_System");
		SystemClass sc = system.AddComponent<SystemClass>();
		Set(sc, "m_charCreateLevel", "CharacterBuilder");
		Set(sc, "m_charChoseLevel", "CharacterBuilder");
		Set(sc, "m_mapLevel", "FreedomStar");
		Set(sc, "m_siginLevel", "LoginStep");
		sc.loadDataBaseFromStreamingAsset = true;
		FillDataBase(sc.m_database);

		GameObject managers = Root("ManagerControl");
		managers.AddComponent<GameManager>();
		SystemManager sm = managers.AddComponent<SystemManager>();
		sm.Login_url = "http://" + web + "/login";
		sm.Sdk_login_url = "http://" + web + "/login";
		sm.Announcement_url = "http://" + web + "/patch/anouncement.txt";
		Set(sm, "m_charCreateLevel", "CharacterBuilder");
		Set(sm, "m_charChoseLevel", "CharacterBuilder");
		Set(sm, "m_mapLevel", "FreedomStar");
		Set(sm, "m_siginLevel", "LoginStep");
		FillDataBase(sm.m_database);
		LoadConfigManager lcm = managers.AddComponent<LoadConfigManager>();
		lcm.UpdateUrl = "http://" + web + "/update";
		lcm.GetSvrConfigVerUrl = "http://" + web + "/configver";
		managers.AddComponent<DLManager>();
		managers.AddComponent<CopyManager>();
		managers.AddComponent<LuaPanelManager>();
		managers.AddComponent<AtalsLoader>();
		managers.AddComponent<PreLoadUIManager>();
		// Boss respawn times, handed to the phone's notifications when the game goes to the background.
		managers.AddComponent<BossPushMesMgr>();

		// The loading screen, kept across scenes from its Awake; it hides itself at its last step.
		GameObject loading = Root("LoadingPad");
		loading.AddComponent<UIPanel>();
		sm._loading = loading.AddComponent<Loading>();

		Root("LoginPanel").AddComponent<LoginPanel>();
		Root("LoadTips").AddComponent<LoadTips>();
		Activate();
	}

	/// <summary>
	/// The character screen: chooser (four slots), creator (class, camp, name) and the model
	/// stage the screen finds as "GameObjectBinds".
	/// </summary>
	static void CharacterBuilderScene()
	{
		GameObject root = Root("CharacterBuilder");
		CharacterBuilder cb = root.AddComponent<CharacterBuilder>();
		// The chooser's slots are toggles of one group named char_c_<index in the list>.
		GameObject[] slots = { cb.mChar_c_1, cb.mChar_c_2, cb.mChar_c_3, cb.mChar_c_4 };
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].name = "char_c_" + i;
			slots[i].transform.parent = cb.mCharChoosePanel.transform;
			// The slot's job, level and head stand under it, so they hide with it.
			foreach (string part in new string[] { "_job", "_level", "_head" })
				((Component)typeof(CharacterBuilder).GetField("mChar_c_" + (i + 1) + part).GetValue(cb)).transform.parent = slots[i].transform;
			Toggle(slots[i], 1, new EventDelegate(cb, "OnClickChar"));
		}
		// The chosen character's name stands in the chooser, so it hides with it.
		cb.mCharName.transform.parent = cb.mCharChoosePanel.transform;
		Button(Child(cb.mCharChoosePanel, "btn_enter"), new EventDelegate(() => cb.OnClickEnter(false)));
		Button(Child(cb.mCharChoosePanel, "btn_new"), new EventDelegate(cb, "OnClickCreatChar"));
		Button(Child(cb.mCharChoosePanel, "btn_del"), new EventDelegate(cb, "OnClickDel"));
		Button(Child(cb.mCharChoosePanel, "btn_back"), new EventDelegate(cb, "OnClickBack"));
		Button(Child(cb.delTip.gameObject, "btn_sure"), new EventDelegate(cb, "OnClickSureDel"));
		Button(Child(cb.delTip.gameObject, "btn_cancel"), new EventDelegate(cb, "OnClickCancelDel"));
		cb.delTip.gameObject.SetActive(false);
		// The creator: class buttons btn_job1..4, camp toggles, the name and its buttons.
		cb.carrToggleParent.transform.parent = cb.mCharBuilderPanel.transform;
		for (int carr = 1; carr <= 4; carr++)
		{
			GameObject job = Child(cb.carrToggleParent, "btn_job" + carr);
			Toggle(job, 2, null);
			Button(job, new EventDelegate(cb, "OnClickJob"));
		}
		cb.campToggleParent.transform.parent = cb.mChoseCampDialog.transform;
		foreach (string camp in new string[] { "btn_good", "btn_evil", "btn_random" })
			Toggle(Child(cb.campToggleParent, camp), 3, new EventDelegate(cb, "OnToggleCamp"));
		cb.mChoseCampDialog.SetActive(false);
		cb.playerName.transform.parent = cb.mCharBuilderPanel.transform;
		Button(Child(cb.mCharBuilderPanel, "btn_random_name"), new EventDelegate(cb, "OnClickRandomPalyName"));
		Button(Child(cb.mCharBuilderPanel, "btn_create"), new EventDelegate(cb, "OnClickCreat"));
		Button(Child(cb.mCharBuilderPanel, "btn_back"), new EventDelegate(cb, "OnClickBack"));
		// The class sprites use the reference atlas that the downloaded CharBuilder_Atlas replaces.
		cb.mJobTop.atlas = ((GameObject)Resources.Load("CharBuilder_Atlas")).AddComponent<UIAtlas>();
		cb.mJobDown.atlas = cb.mJobTop.atlas;
		cb.tipsPanel.gameObject.SetActive(false);
		cb.tipsText.transform.parent = cb.tipsPanel.transform;

		GameObject binds = Root("GameObjectBinds");
		CharBuildSceneBinds b = binds.AddComponent<CharBuildSceneBinds>();
		foreach (FieldInfo f in typeof(CharBuildSceneBinds).GetFields())
		{
			GameObject model = f.GetValue(b) as GameObject;
			if (f.Name.StartsWith("char_") && model != null)
			{
				model.name = f.Name.Substring("char_".Length);
				model.AddComponent<Animator>();
			}
		}
		Activate();
	}

	/// <summary>
	/// The character screen's land: its ground and its effects.
	/// </summary>
	static void Land0()
	{
		Root("land0");
		Root("EFF_all");
		Activate();
	}

	/// <summary>
	/// The game world: the screens, the map, the players, the camera and the Lua panels.
	/// </summary>
	static void FreedomStar()
	{
		// The screens live under the UI root's camera, where the Lua panels are put too; the
		// joystick and skill bar panel holds the skill buttons and their cooldowns.
		GameObject ui = Root("UI Root");
		ui.AddComponent<UIRoot>();
		GameObject uiCamera = Child(ui, "Camera");
		uiCamera.AddComponent<Camera>();
		uiCamera.AddComponent<UICamera>();
		uiCamera.AddComponent<exit_control>();
		GUIManager gui = Child(uiCamera, "GUIManager").AddComponent<GUIManager>();
		gui.controlmanager.gameObject.AddComponent<PlayerSkillUseController>();
		gui.controlmanager.gameObject.AddComponent<SkillCdController>();
		// The head texts' pool is cloned from a prefab (not shown) that holds the head text display.
		HeadTextEffectManager headTexts = Child(uiCamera, "HeadTextEffectManager").AddComponent<HeadTextEffectManager>();
		headTexts.HudTextPrefab.AddComponent<HeadTextDisplay>();
		headTexts.HudTextPrefab.SetActive(false);
		// The combo count shows with a count only (ShowCombo's ComboHudText.ShowAttackCombo).
		headTexts.comboHud.comboLabel.gameObject.SetActive(false);
		// The camera wakes before the player manager, which takes Camera.main when it wakes.
		GameObject camera = Root("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraController>();
		camera.AddComponent<CameraRotateController>();
		Root("WorldManager").AddComponent<WorldManager>();
		Root("MapManager").AddComponent<MapManager>();
		Root("PlayerManager").AddComponent<PlayerManager>();
		Root("NpcManager").AddComponent<NpcManager>();
		Root("Player").AddComponent<PlayController>();
		Root("MiniMap").AddComponent<MiniMap>();
		Root("BossGraveManager").AddComponent<BossGraveManager>();
		Root("DropItemManager").AddComponent<DropItemManager>();
		Root("LuaBindingPanel").AddComponent<LuaBindingPanel>();
		Activate();
	}

	/// <summary>
	/// The asset tools' scene (the editor's): the menu with the settings given (NAME=VALUE, a
	/// SourceToolMenu field), MyCopyFile and the tool named by tool=CLASS, which runs from its Start;
	/// AnalysisAndClassify reads the tables of the scene's DataBase, parsed as its editor hook does,
	/// and the manifests (blank, PC and Android) of the tools' own StreamingAssets, data/tools/manifests.
	/// An unknown tool class or setting is named and the program ends, no tool run.
	/// </summary>
	static void ToolsScene()
	{
		GameObject tools = Root("SourceToolMenu");
		SourceToolMenu menu = tools.AddComponent<SourceToolMenu>();
		tools.AddComponent<MyCopyFile>();
		DataBase db = Root("DataBase").AddComponent<DataBase>();
		FillDataBase(db);
		db.ParserTextAssetHook();
		Application.streamingAssetsPath = Path.Combine(Application.dataPath, "tools", "manifests");
		foreach (string setting in toolSettings)
		{
			string[] kv = setting.Split(new char[] { '=' }, 2);
			FieldInfo f = typeof(SourceToolMenu).GetField(kv[0]);
			Type tool = kv[0] == "tool" ? typeof(SourceToolMenu).Assembly.GetType(kv[1]) : null;
			if (kv[0] == "tool" ? tool == null : f == null)
			{
				Debug.LogError(kv[0] == "tool" ? "unknown tool class: " + kv[1] : "unknown setting: " + kv[0]);
				Application.Quit();
				return;
			}
			if (kv[0] == "tool")
				tools.AddComponent(tool);
			else
				f.SetValue(menu, Convert.ChangeType(kv[1], f.FieldType));
		}
		Activate();
	}

	// ---- helpers ----

	// The roots of the scene being built: made inactive, so that their components wake only
	// once every inspector value is set (Activate), in the order they were made.
	static readonly System.Collections.Generic.List<GameObject> roots = new System.Collections.Generic.List<GameObject>();

	static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	static void Activate()
	{
		foreach (GameObject go in roots)
			go.SetActive(true);
		roots.Clear();
	}

	// A scene's or prefab's child by name (made where the blank art has none).
	internal static GameObject Child(GameObject parent, string name)
	{
		Transform t = parent.transform.Find(name);
		if (t != null)
			return t.gameObject;
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// Moves a prefab's parts under parent (the part that shows or hides them together).
	internal static void Under(GameObject parent, params Component[] parts)
	{
		foreach (Component part in parts)
			part.transform.parent = parent.transform;
	}

	internal static void Button(GameObject go, EventDelegate onClick)
	{
		UIButton button = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
		button.onClick.Add(onClick);
	}

	static void Toggle(GameObject go, int group, EventDelegate onChange)
	{
		UIToggle toggle = go.GetComponent<UIToggle>() ?? go.AddComponent<UIToggle>();
		toggle.group = group;
		if (onChange != null)
			toggle.onChange.Add(onChange);
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// DataBase's text assets: each named after its field, holding
	/// data/StreamingAssets/DataBase/&lt;field&gt;.txt (or .xml).
	/// </summary>
	static void FillDataBase(DataBase db)
	{
		string dir = Path.Combine(Application.streamingAssetsPath, "DataBase");
		foreach (FieldInfo f in typeof(DataBase).GetFields())
		{
			if (f.FieldType != typeof(TextAsset))
				continue;
			string file = Path.Combine(dir, f.Name + ".txt");
			if (!File.Exists(file))
				file = Path.Combine(dir, f.Name + ".xml");
			TextAsset asset = new TextAsset(File.Exists(file) ? File.ReadAllText(file) : "");
			asset.name = f.Name;
			f.SetValue(db, asset);
		}
	}
}
