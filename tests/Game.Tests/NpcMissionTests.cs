using System.Collections.Generic;
using NetSocket.Request;
using Xunit;

[FreshGame]
[Collection("play")]
public class NpcMissionTests
{
	// At the NPC (its first story mission, its text) the dialog's button sends the accept; the server's answer closes the
	// dialog and puts the mission on the task tracker with its goal count, and its progress moves the count.
	[Fact]
	public void AcceptingAMissionPutsItOnTheTaskTracker()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		NpcManager npcs = new UnityEngine.GameObject("npcs").AddComponent<NpcManager>();
		npcs.OpenDialog(1001);
		Assert.True(GUIManager.NpcPanel.gameObject.activeSelf);
		Assert.Equal("Elder", GUIManager.NpcPanel.npcName.text);
		Assert.Equal("마을 동쪽 숲의 늑대 세 마리를 처치해 주게.", GUIManager.NpcPanel.desc.text);
		for (int i = 0; i < 3; i++)
			PlayScene.Click(GUIManager.NpcPanel.btn_getaward);
		c2s_accept_mis acc = Assert.IsType<c2s_accept_mis>(PlayScene.Last<c2s_accept_mis>());
		Assert.Equal(1u, acc.misid);

		PlayScene.Receive(new s2c_mis_change { misid = 1, cnt = 0 });
		Assert.False(GUIManager.NpcPanel.gameObject.activeSelf);
		missionTemplate main = GUIManager.MainGUIPanel._taskList.transform.GetChild(0).GetComponent<missionTemplate>();
		Assert.Equal("First steps", main.desc.text);
		Assert.Equal("0/3", main.missiondesc.text);
		PlayScene.Receive(new s2c_mis_change { misid = 1, cnt = 2 });
		Assert.Equal("2/3", main.missiondesc.text);
	}

	// A cutscene line shows its skip button in the OK's place; the skip ends the line, and the dialog
	// opened after it accepts with its OK again.
	[Fact]
	public void AfterACutsceneLineTheDialogsOkStillAccepts()
	{
		PlayScene.Build();
		PlayScene.Connect();
		pad_npc dialog = GUIManager.NpcPanel;
		bool ended = false;
		dialog.ShowCutSceneDialog("line", "Elder", 5f, () => ended = true, true, 0, true, true);
		Assert.False(dialog.btn_getaward.activeSelf);
		PlayScene.Click(dialog.btn_next);
		Assert.True(ended);
		Assert.False(dialog.btn_next.activeSelf);
		new UnityEngine.GameObject("npcs").AddComponent<NpcManager>().OpenDialog(1001);
		for (int i = 0; i < 3; i++)
			PlayScene.Click(dialog.btn_getaward);
		Assert.Equal(1u, PlayScene.Last<c2s_accept_mis>().misid);
	}

	// Leaving the map (the map change's clear) takes its NPCs' head labels with them.
	[Fact]
	public void LeavingTheMapFreesItsNpcsHeadLabels()
	{
		PlayScene.Build();
		BaseController elder = Spawned(new Map_npcInfo { nid = 1001, x = 2, y = 2 });
		UILabel label = GUIManager.headsDisplay.mHeadInfos[elder.mHeadInfoIndex].mLabelName;
		Assert.Contains("Elder", label.text);
		// A titled NPC's label out of view and back has its title icons where they were.
		GUIManager.headsDisplay.UpdateTitles(elder, true, "Novice", true);
		HeadsDisplay.HeadInfo head = GUIManager.headsDisplay.mHeadInfos[elder.mHeadInfoIndex];
		head.Show(true);
		UnityEngine.Vector3 shown = head.mTitleIcons[0].transform.localPosition;
		head.Show(false);
		head.Show(true);
		Assert.Equal(shown, head.mTitleIcons[0].transform.localPosition);
		MapManager.Instance.DestroyAllControllers();
		Assert.Equal("", label.text);
	}

	// The Elder's dialog opened beside him has him greet over his head (his talk line's words).
	[Fact]
	public void TheElderGreetsOverHisHeadWhenHisDialogOpens()
	{
		PlayScene.Build();
		BaseController elder = Spawned(new Map_npcInfo { nid = 1001, x = 2, y = 2 });
		NpcManager.Instance.OpenDialog(1001);
		HeadsDisplay.HeadInfo head = GUIManager.headsDisplay.mHeadInfos[elder.mHeadInfoIndex];
		Assert.Equal("Welcome.", head.mLableSpeak.text);
		Assert.True(head.mLableSpeak.enabled && head.mSpriteSpeak.enabled);
	}

	// A map's NPC stands on its cell: for a player beside it, far from the map's corner, its model
	// stays shown (and its head label with it).
	[Fact]
	public void AMapsNpcStandsOnItsCell()
	{
		PlayScene.Build();
		PlayController.Instance.CoreModel = new UnityEngine.GameObject("model");
		PlayController.Instance.CoreModel.transform.position = new UnityEngine.Vector3(11, 0, 3);
		BaseController marshal = Spawned(new Map_npcInfo { nid = 7202, x = 10, y = 2 });
		UnityEngine.PlayerLoop.Step(30);
		Assert.True(marshal.CoreModel.activeSelf);
	}

	// The map's NPC npc, spawned with its head label.
	static BaseController Spawned(Map_npcInfo npc)
	{
		NpcManager npcs = new UnityEngine.GameObject("npcs").AddComponent<NpcManager>();
		npcs.AddNPC(npc);
		npcs.CheckSapwnNpc();
		BaseController spawned = null;
		for (int i = 0; i < 100 && (spawned == null || spawned.mHeadInfoIndex < 0); i++)
		{
			UnityEngine.PlayerLoop.Step(1);
			spawned = npcs.GetNpc(npc.nid);
		}
		return spawned;
	}

	// With no mission left to give, the Elder's dialog lists his dungeon (its entries left) and its button turns to the entry.
	[Fact]
	public void TheElderWithNoMissionLeftListsHisDungeon()
	{
		PlayScene.Build();
		GameDataManager.missionData.on_finish(1);
		GameDataManager.missionData.on_finish(2);
		PlayScene.Receive(new s2c_lvl_cnt { ltpid = 101, residue = 2, canbuy = 1 });
		new UnityEngine.GameObject("npcs").AddComponent<NpcManager>().OpenDialog(1001);
		Assert.Equal("던전: 늑대 굴 (오늘 남은 횟수 2회)", GUIManager.NpcPanel.desc.text);
		Assert.Equal("던전진입", GUIManager.NpcPanel.btn_ok_text.text);
	}

	// An NPC whose mission is under way offers no accept again (the Elder lists his dungeon
	// instead); once its goals are met his dialog takes it in (its completion text); the mission
	// handed in plays the HUD's finished-mission effect for a second.
	[Fact]
	public void AMissionUnderWayIsTakenInOnlyOnceItsGoalsAreMet()
	{
		PlayScene.Build();
		PlayScene.Receive(new s2c_mis_change { misid = 1, cnt = 1 });
		NpcManager npcs = new UnityEngine.GameObject("npcs").AddComponent<NpcManager>();
		npcs.OpenDialog(1001);
		Assert.Equal("던전진입", GUIManager.NpcPanel.btn_ok_text.text);
		PlayScene.Receive(new s2c_mis_change { misid = 1, cnt = 3, done = true });
		npcs.OpenDialog(1001);
		Assert.Equal("늑대를 처치했군. 고맙네!", GUIManager.NpcPanel.desc.text);
		Assert.Equal("터치하여 계속", GUIManager.NpcPanel.btn_ok_text.text);
		Mogo.Game.Pad_MainGUI hud = GUIManager.MainGUIPanel;
		Assert.False(hud.MissionDoneEffect.gameObject.activeSelf);
		PlayScene.Receive(new s2c_mis_change { misid = 1, fin = true });
		Assert.True(hud.MissionDoneEffect.gameObject.activeSelf);
		UnityEngine.PlayerLoop.Step(35);
		Assert.False(hud.MissionDoneEffect.gameObject.activeSelf);
	}

	// A character's entry (the map still changing) brings its missions from the server: the one handed in
	// plays no finished-mission effect, the one under way opens no trial and shows on the task tracker.
	[Fact]
	public void TheEntrysMissionsPlayNoEffectNorTrialAndShowOnTheTracker()
	{
		PlayScene.Build();
		PlayerManager.characterInfo.level_ = 1;
		SystemManager.IsChangingMap = true;
		PlayScene.Receive(new s2c_mis_change { misid = 1, fin = true });
		PlayScene.Receive(new s2c_mis_change { misid = 2, done = true });
		UnityEngine.PlayerLoop.Step(2);
		Assert.False(GUIManager.MainGUIPanel.MissionDoneEffect.gameObject.activeSelf);
		Assert.False(GUIManager.ExperiencePanel.gameObject.activeSelf);
		Assert.Equal("Into the forest", GUIManager.MainGUIPanel._taskList.transform.GetChild(0).GetComponent<missionTemplate>().desc.text);
	}

	// Each dialog shows its own mission's reward: after the first mission's exp and gold, the
	// second's (it has none) shows no reward slot; the Elder's dungeon offer hides the reward row
	// with its slots.
	[Fact]
	public void EachDialogShowsItsOwnMissionsRewardOnly()
	{
		PlayScene.Build();
		pad_npc dialog = GUIManager.NpcPanel;
		NpcManager npcs = new UnityEngine.GameObject("npcs").AddComponent<NpcManager>();
		npcs.OpenDialog(1001);
		Assert.Equal(2, System.Array.FindAll(dialog.awardItems, slot => slot.gameObject.activeSelf).Length);
		GameDataManager.missionData.on_finish(1);
		npcs.OpenDialog(1001);
		Assert.Equal("숲 너머를 살펴보고 오게.", dialog.desc.text);
		Assert.All(dialog.awardItems, slot => Assert.False(slot.gameObject.activeSelf));
		GameDataManager.missionData.on_finish(2);
		npcs.OpenDialog(1001);
		Assert.False(dialog.itemCont.gameObject.activeInHierarchy);
	}
}
