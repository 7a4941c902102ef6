using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;
using Xunit;

[FreshGame]
[Collection("play")]
public class SettingsTests
{
	// A settings toggle and slider keep their value in the system data and in PlayerPrefs.
	[Fact]
	public void TogglesAndSlidersAreSaved()
	{
		PlayScene.Build();
		pad_system settings = GUIManager.SystemPanel;
		settings.ShowPad(true);
		PlayerLoop.Step(1);
		settings.transform.Find("BtnAfk").GetComponent<UIToggle>().value = true;
		bool before = GameDataManager.systemData._autoData["autoRespawn"]._bool;
		PlayScene.Click(settings.autoRespawn.gameObject);
		Assert.Equal(!before, GameDataManager.systemData._autoData["autoRespawn"]._bool);
		Assert.Equal((!before).ToString().ToLower(), PlayerPrefs.GetString("autoRespawn"));

		settings.autoHpValue.value = 0.25f;
		Assert.Equal(0.25f, GameDataManager.systemData.autoHp);
		Assert.Equal("0.25", PlayerPrefs.GetString("autoHpValue"));
		settings.ShowPad(false);
	}

	// The next start reads back music off, its volume, auto-buy on and the auto-hunt line picked in the chooser.
	[Fact]
	public void SettingsAreKeptForTheNextStart()
	{
		PlayScene.Build();
		pad_system settings = GUIManager.SystemPanel;
		settings.ShowPad(true);
		PlayerLoop.Step(1);
		settings.transform.Find("BtnAfk").GetComponent<UIToggle>().value = true;
		settings.music.value = false;
		settings.musicValue.value = 0.3f;
		settings.autoBuyAll.value = false;
		PlayScene.Click(settings.autoBuyAll.gameObject);
		GameDataManager.systemData._autoData["autoMap"] = 0;
		PlayScene.Click(settings.lineText.gameObject);
		NetSocket.Request.s2c_line_info_res lines = new NetSocket.Request.s2c_line_info_res();
		lines.nor_line = 2;
		lines.line_busy = new System.Collections.Generic.List<uint> { 0, 0 };
		PlayScene.Receive(lines);
		PlayerLoop.Step(1);
		PlayScene.Click(settings.ChoselineParent.transform.GetChild(1).gameObject);
		PlayScene.Click(settings.PanelChose.transform, "btn_sure");
		settings.ShowPad(false);

		SystemData next = new SystemData();
		Assert.False(next._systemData["music"]._bool);
		Assert.Equal(0.3f, next._systemData["musicValue"]._float);
		Assert.Equal(1, next._autoData["autoMap"]._int);
		Assert.True(next._defaultData["autoBuyAll"]._bool);
	}

	// The line chooser closed without a pick: the settings' close waits while it is
	// open; its close keeps the saved line, whose row the next opening shows chosen.
	[Fact]
	public void TheLineChooserClosedWithoutAPickKeepsTheLine()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		PlayScene.Build();
		pad_system settings = GUIManager.SystemPanel;
		settings.ShowPad(true);
		PlayerLoop.Step(1);
		settings.transform.Find("BtnAfk").GetComponent<UIToggle>().value = true;
		GameDataManager.systemData._autoData["autoMap"] = 0;
		PlayScene.Click(settings.lineText.gameObject);
		NetSocket.Request.s2c_line_info_res lines = new NetSocket.Request.s2c_line_info_res();
		lines.nor_line = 2;
		lines.line_busy = new System.Collections.Generic.List<uint> { 0, 0 };
		PlayScene.Receive(lines);
		PlayerLoop.Step(1);
		PlayScene.Click(settings.ChoselineParent.transform.GetChild(1).gameObject);
		PlayScene.Click(settings, "btn_close");
		Assert.True(settings.IsShow() && settings.PanelChose.activeSelf);
		PlayScene.Click(settings.PanelChose.transform, "btn_close");
		Assert.False(settings.PanelChose.activeSelf);

		PlayScene.Click(settings.lineText.gameObject);
		Assert.True(settings.ChoselineParent.transform.GetChild(0).GetComponent<UIToggle>().value);
		PlayScene.Click(settings.PanelChose.transform, "btn_sure");
		Assert.Equal(0, GameDataManager.systemData._autoData["autoMap"]._int);
		Assert.Equal("현재 자동사냥1선", settings.lineText.text);
		PlayScene.Click(settings, "btn_close");
		Assert.False(settings.IsShow());
	}

	// "Pick up all": its tap turns the categories on; the next start's settings screen
	// shows it on and its start-up keeps it.
	[Fact]
	public void PickUpAllIsKeptForTheNextStart()
	{
		// Off at the start: a category off turns it off.
		GameDataManager.systemData._autoData["autoPickAll"] = false;
		GameDataManager.systemData._autoData["autoPickStone"] = false;
		PlayScene.Build();
		pad_system settings = GUIManager.SystemPanel;
		settings.ShowPad(true);
		PlayerLoop.Step(1);
		settings.transform.Find("BtnAfk").GetComponent<UIToggle>().value = true;
		PlayScene.Click(settings.autoPickAll.gameObject);
		Assert.True(settings.autoPickAll.value && settings.autoPickStone.value && settings.autoPickDrugs.value);
		settings.ShowPad(false);

		GameDataManager.systemData = new SystemData();
		GameObject go = new GameObject("SystemPanel");
		go.SetActive(false);
		go.transform.parent = GUIManager.Instance.transform;
		pad_system next = go.AddComponent<pad_system>();
		next.ShowPad(true);
		PlayerLoop.Step(1);
		Assert.True(next.autoPickAll.value);
		Assert.True(new SystemData()._autoData["autoPickAll"]._bool);
		next.ShowPad(false);
	}

	// The support tab: send opens nothing before a category is chosen, then a mail to the help desk
	// of that category with the character's number; a legal link opens its configured URL.
	[Fact]
	public void SupportTabOpensTheCategorysMailAndLinks()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		PlayScene.Build();
		PlayerManager.characterInfo.cid = 4242;
		pad_system settings = GUIManager.SystemPanel;
		settings.ShowPad(true);
		PlayerLoop.Step(1);
		Application.OpenedURLs.Clear();
		settings.transform.Find("Btnkefu").GetComponent<UIToggle>().value = true;
		Assert.True(settings.Panlekefu.activeSelf);
		PlayScene.Click(settings.Panlekefu.transform.Find("OnClickKeFu").gameObject);
		PlayScene.Click(settings.EmailSendBtn.gameObject);
		Assert.Empty(Application.OpenedURLs);

		PlayScene.Click(settings.Clause2TF.gameObject);
		PlayScene.Click(settings.EmailSendBtn.gameObject);
		string mail = Assert.Single(Application.OpenedURLs);
		Assert.StartsWith("mailto:helpdesk@support.example?subject=[반반 실행오류 문의]&body=", mail);
		Assert.Contains("회원번호: 4242", mail);
		PlayScene.Click(settings.Panlekefu.transform.Find("OnClickOpenTK").gameObject);
		Assert.Equal("http://127.0.0.1/terms", Application.OpenedURLs[1]);
		settings.ShowPad(false);
	}

	// A push turned on shows its consent notice, hidden before; its close hides it.
	[Fact]
	public void APushTurnedOnShowsItsNoticeUntilItsClose()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		PlayScene.Build();
		pad_system settings = GUIManager.SystemPanel;
		settings.ShowPad(true);
		PlayerLoop.Step(1);
		settings.transform.Find("Btnkefu").GetComponent<UIToggle>().value = true;
		Assert.False(settings.tuisongObj.activeInHierarchy || settings.tuisongDesc.gameObject.activeInHierarchy);
		PlayScene.Click(settings.Panlekefu.transform.Find("OnClickSetNightOnorOff").gameObject);
		Assert.True(settings.tuisongDesc.gameObject.activeInHierarchy && settings.upTime.gameObject.activeInHierarchy);
		Assert.Equal("반반:VANVAN 광고성 푸시 수신동의", settings.tuisongDesc.text);
		PlayScene.Click(settings.tuisongObj.transform, "btn_close");
		Assert.False(settings.tuisongDesc.gameObject.activeInHierarchy);
		settings.ShowPad(false);
	}

	// Each tab shows its own parts only: the system tab's sound and levels, the auto-hunt
	// tab's toggles and line, the support tab's number, its mail form's categories after its button.
	[Fact]
	public void EachTabShowsItsOwnPartsOnly()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		PlayScene.Build();
		pad_system settings = GUIManager.SystemPanel;
		settings.ShowPad(true);
		PlayerLoop.Step(1);
		System.Func<Component, bool> shown = c => c.gameObject.activeInHierarchy;
		Assert.True(shown(settings.music) && shown(settings.characterName));
		Assert.False(shown(settings.autoHp) || shown(settings.lineText) || shown(settings.GameID) || settings.PanleEamil.activeInHierarchy);
		settings.transform.Find("BtnAfk").GetComponent<UIToggle>().value = true;
		Assert.True(shown(settings.autoHp) && shown(settings.lineText));
		Assert.False(shown(settings.music) || shown(settings.tuisongDay) || shown(settings.Clause1TF));
		settings.transform.Find("Btnkefu").GetComponent<UIToggle>().value = true;
		Assert.True(shown(settings.GameID) && shown(settings.tuisongNight));
		Assert.False(shown(settings.autoHp) || shown(settings.characterName) || shown(settings.EmailSendBtn));
		PlayScene.Click(settings.Panlekefu.transform.Find("OnClickKeFu").gameObject);
		Assert.True(shown(settings.Clause1TF) && shown(settings.EmailSendBtn));
		settings.ShowPad(false);
	}

	// The system tab: its open shows the shown players' count; the scene-draw slider
	// moved shows its share and sets the camera's draw distance.
	[Fact]
	public void TheSystemTabShowsThePlayerCountAndTheSceneDraw()
	{
		PlayScene.Build();
		CameraController camera = new GameObject("Main Camera").AddComponent<CameraController>();
		pad_system settings = GUIManager.SystemPanel;
		settings.ShowPad(true);
		PlayerLoop.Step(1);
		Assert.Equal("25", settings.showPlayerLabel.text);
		settings.PanelSystem.transform.Find("ShowSceneDraw").GetComponent<UISlider>().value = 0.4f;
		Assert.Equal("4", settings.ShowSceneDrawLabel.text);
		Assert.Equal(0.4f, camera.sceneDraw);
		// The player count at 0 hides the player in view and one entering after the move
		// (their models, their head labels with them); at 1 one of them shows, at 50 both.
		UISlider count = settings.PanelSystem.transform.Find("ShowPlayerNum").GetComponent<UISlider>();
		PlayScene.Receive(new s2c_player_enter_zone { players = new List<playersC> { new playersC { iid = 801, name = "lux", carr = 1, x = 500, y = 500 } } });
		RemotePlayerController lux = RemotePlayerManager.Instance.RemotePlayerControllers[801];
		PlayerManager.Instance.cameraCurrent = camera.gameObject.AddComponent<Camera>();
		Assert.True(Online.Pump(() => lux.IsValid()) && Shown(lux));
		count.value = 0f;
		PlayScene.Receive(new s2c_player_enter_zone { players = new List<playersC> { new playersC { iid = 802, name = "mo", carr = 1, x = 500, y = 500 } } });
		RemotePlayerController mo = RemotePlayerManager.Instance.RemotePlayerControllers[802];
		Assert.True(Online.Pump(() => mo.IsValid()));
		Assert.False(Shown(lux) || Shown(mo));
		count.value = 0.02f;
		Assert.True(Shown(lux) != Shown(mo));
		count.value = 1f;
		Assert.True(Shown(lux) && Shown(mo));
		RemotePlayerManager.Instance.Dispose();
		settings.ShowPad(false);
	}

	/// <summary>Its model and head label are shown (the labels follow in the frame's LateUpdate).</summary>
	static bool Shown(BaseController bc)
	{
		PlayerLoop.Step(1);
		return bc.CoreModel.activeInHierarchy && GUIManager.headsDisplay.mHeadInfos[bc.mHeadInfoIndex].IsShow;
	}

	/// <summary>The spawned player, level 11 of the camp, idle for 300 s with the AFK tab's auto-hunt on.</summary>
	static AImgr IdleHunter(uint camp)
	{
		PlayController player = PlayController.Instance;
		player.CacheTrans = player.transform;
		player.MainObject = player.gameObject;
		player.IsInitial = player.isModelSpawnedOver = true;
		player.components.aiMgr.SetInst(player);
		PlayerManager.characterInfo.level_ = 11;
		PlayerManager.characterInfo.camp = camp;
		GameDataManager.systemData.autoReauto = true;
		player.idelTime = Time.realtimeSinceStartup - 301;
		return player.components.aiMgr;
	}

	// The AFK tab's auto-hunt: an idle player sets off for the hunting map of its camp, whichever
	// it has (0 for a new character, 1 or 2 from the camp picker).
	[Fact]
	public void AnIdlePlayerOfEachCampSetsOffToHunt()
	{
		PlayScene.Build();
		MapManager.Instance.currentId = 2;
		foreach (uint camp in new uint[] { 0, 1, 2 })
		{
			AImgr ai = IdleHunter(camp);
			ai.stop();
			new AIStateDefault(GameDataManager.systemData._defaultData).process();
			Assert.True(ai.running);
		}
		PlayController.Instance.components.aiMgr.stop();
	}

	// The entry, a push of the joystick and a tap on the skill bar are the player's last action:
	// the idle auto-hunt does not set off after them.
	[Fact]
	public void TheEntryAPushOrATapKeepsTheIdleAutoHuntBack()
	{
		PlayScene.Build();
		MapManager.Instance.currentId = 2;
		PlayController player = WorldMapTests.SpawnedPlayer();
		player.components.skillmgr = new SkillMgr(player);
		if (PlayerSkillUseController.Instance == null)
			GUIManager.Instance.controlmanager.gameObject.AddComponent<PlayerSkillUseController>();
		SkillBtnContainer attack = PlayerSkillUseController.Instance.skillbutton0;
		attack.skillId = 100;
		attack.locked = false;
		System.Action[] acts = { () => player.components.aiMgr.SetInst(player), () => player.Joystick.onMove.Invoke(Vector2.right),
			() => PlayScene.Click(attack.skillbtn.gameObject) };
		foreach (System.Action act in acts)
		{
			AImgr ai = IdleHunter(1);
			act();
			new AIStateDefault(GameDataManager.systemData._defaultData).process();
			Assert.False(ai.running);
		}
	}

	// The change role stops the AI before it empties the data and configs: nothing of it runs after
	// (the idle auto-hunt would set off again).
	[Fact]
	public void NothingOfTheAIRunsAfterTheChangeRolesStop()
	{
		PlayScene.Build();
		PlayScene.Connect();
		AImgr ai = IdleHunter(1);
		PlayController.Instance.idelTime = Time.realtimeSinceStartup;
		SystemManager.instance._loading = new GameObject("Loading").AddComponent<Loading>();
		GUIManager.SystemPanel.ShowPad(true);
		PlayScene.Click(GUIManager.SystemPanel.PanelSystem.transform, "btn_changerole");
		PlayerLoop.Step(40);
		Assert.False(ai.HasRoute());
		IdleHunter(1);
		System.Threading.Thread.Sleep(150);
		PlayerLoop.Step(2);
		Assert.False(ai.HasRoute());
	}
}
