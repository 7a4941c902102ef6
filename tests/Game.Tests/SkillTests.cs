using System.Collections.Generic;
using System.Runtime.CompilerServices;
using NetSocket.Request;
using Xunit;

[FreshGame]
[Collection("play")]
public class SkillTests
{
	// The skills tab shows a row a skill with its level; a row's plus shows only while the skill
	// points (qexp, from the server's points message) cover the skill's cost, asks for the next level
	// and the server's new skill list shows it; a refusal (too few points) shows its reason.
	[Fact]
	public void ASkillLevelUpShowsTheNewLevel()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		PlayerManager.characterInfo.level_ = 12;
		PlayScene.Receive(new s2c_qexp_change { add = 2 });
		PlayScene.Receive(new s2c_skill_info { skills = new List<skillsInfo> { new skillsInfo { skid = 101, sklvl = 1 }, new skillsInfo { skid = 102, sklvl = 1 } } });
		SkillPanel panel = GUIManager.SkillPanel;
		panel.ShowPad(true, 1);
		skillprefab slash = panel.page1.transform.Find("skill101").GetComponent<skillprefab>();
		Assert.NotNull(panel.page1.transform.Find("skill102"));
		Assert.Equal("1/20", slash.SkillLevel.text);
		Assert.True(slash.Mlus.activeSelf);

		PlayScene.Click(slash.Mlus);
		c2s_skill_up up = Assert.IsType<c2s_skill_up>(PlayScene.Last<c2s_skill_up>());
		Assert.Equal(101u, up.skid);
		PlayScene.Receive(new s2c_skill_info { skills = new List<skillsInfo> { new skillsInfo { skid = 101, sklvl = 2 }, new skillsInfo { skid = 102, sklvl = 1 } } });
		Assert.Equal("2/20", slash.SkillLevel.text);
		PlayScene.Receive(new s2c_qexp_change { add = -2 });
		Assert.False(slash.Mlus.activeSelf);

		PlayScene.Receive(new s2c_err_msg { tp = up.msg_type_, res = -106 });
		Assert.Equal("스킬 포인트가 부족합니다", UIToolTipManager.Instance.ToolPopTip.labMsg.text);
		panel.ShowPad(false);
	}

	// A skill row's icon shows its skill in the info panel: name, level of its top level, this
	// level's and the next level's text (the skillDesc rows).
	[Fact]
	public void ASkillRowsIconShowsItInTheInfoPanel()
	{
		PlayScene.Build();
		PlayScene.Receive(new s2c_skill_info { skills = new List<skillsInfo> { new skillsInfo { skid = 101, sklvl = 2 } } });
		SkillPanel panel = GUIManager.SkillPanel;
		panel.ShowPad(true, 1);
		PlayScene.Click(panel.page1.transform.Find("skill101/SkillSpite").gameObject);
		SkillPanel.SkillInfoView info = panel._skillprefabpanel;
		Assert.Equal("Slash", info.skillName.text);
		Assert.Equal("2/5", info.skillLevel.text);
		Assert.Equal(SystemManager.database.GetLanguagePark("skillDesc", "101_2"), info.curDesc.text);
		Assert.Equal("Slashes the foe for 60", info.nextDesc.text);
		panel.ShowPad(false);
	}

	// The server raises no skill past its top level (skils.xml): Attack, at its only level, is
	// refused with that reason and stays at 1.
	[Fact]
	public void ASkillAtItsTopLevelIsNotRaised()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online o = new Online("topper", 1))
		{
			Dictionary<uint, skillsInfo> skills = GameDataManager.skillData.get_all_skill_list();
			NetworkManager.ClientHandle.Send(new c2s_get_skill_info());
			Assert.True(Online.Pump(() => skills.ContainsKey(100)));
			GUIManager.SkillPanel.setIsCanSendSkillUpMsg();
			GUIManager.SkillPanel.upLvlQiGong(skills[100]);
			Assert.True(Online.Pump(() => UIToolTipManager.Instance.ToolPopTip.labMsg.text == "스킬이 최고 레벨입니다"));
			Assert.Equal(1u, skills[100].sklvl);
		}
	}

	// A mage's and an archer's skill bars (the main scene's control panel) take their class's
	// skills (id / 100 the class) as the server has them learnt: the attack and two skills, the
	// class-tier skill (carr_lvl 1) locked; no warrior skill is theirs.
	[Fact]
	public void AMagesAndAnArchersSkillBarsHoldTheirClassSkills()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		foreach (uint carr in new uint[] { 2, 3 })
		{
			using (Online o = new Online("caster" + carr, 1, carr))
			{
				PlayerSkillUseController bar = o.gui.controlmanager.gameObject.AddComponent<PlayerSkillUseController>();
				Dictionary<uint, skillsInfo> skills = GameDataManager.skillData.get_all_skill_list();
				NetworkManager.ClientHandle.Send(new c2s_get_skill_info());
				Assert.True(Online.Pump(() => skills.ContainsKey(carr * 100 + 1)));
				Assert.False(skills.ContainsKey(101));
				SkillBtnContainer[] slots = { bar.skillbutton0, bar.skillbutton1, bar.skillbutton2, bar.skillbutton3 };
				for (int pos = 0; pos < slots.Length; pos++)
				{
					Assert.Equal((int)carr * 100 + pos, slots[pos].skillId);
					Assert.Equal(pos == 3, slots[pos].locked);
				}
			}
		}
	}

	// A skill tapped without the mana its server cost asks (frost nova, 10) is not cast and tips why;
	// with it, the ground cast (skils.xml tag_tp 2) plays on the caster: a second tap is refused
	// inside its cooldown; the answer's mana cost moves the HUD's mana bar.
	[Fact]
	public void ASkillWithoutManaTipsWhy()
	{
		PlayScene.Build();
		PlayController player = PlayController.Instance;
		player.CacheTrans = player.transform;
		player.MainObject = player.gameObject;
		player.IsInitial = player.isModelSpawnedOver = true;
		PlayerManager.characterInfo.mp = 0;
		player.components.magic = new Nordarix.Magic(player);
		SkillMgr skills = player.components.skillmgr = new SkillMgr(player);
		Assert.Equal(2, skills.UseSkill(202, true));
		Assert.Equal("마나가 부족합니다", UIToolTipManager.Instance.ToolPopTip.labMsg.text);
		PlayerManager.characterInfo.mp = PlayerManager.characterInfo.max_mp = 100;
		Assert.Equal(0, skills.UseSkill(202, true));
		Assert.Equal(3, skills.UseSkill(202, true));
		PlayScene.Receive(new s2c_cast_skill_res { res = 1, mp_c = 40, agry_c = -9999999 });
		Assert.Equal(0.6f, GUIManager.MainGUIPanel.MpSlider.value, 3);
	}

	// Auto-fight picks a bar skill only while the mana pays its cost: out of mana, the class's normal
	// attack (a mage's frost nova, 10 mana, not picked at 0).
	[Fact]
	public void AutoFightOutOfManaKeepsToTheNormalAttack()
	{
		PlayScene.Build();
		PlayerSkillUseController bar = GUIManager.MainGUIPanel.gameObject.AddComponent<PlayerSkillUseController>();
		PlayerManager.characterInfo.carr = 2;
		PlayScene.Receive(new s2c_skill_info { skills = new List<skillsInfo> { new skillsInfo { skid = 202, sklvl = 1, islearn = true } } });
		bar.skillbutton1.skillId = 202;
		SkillMgr skills = PlayController.Instance.components.skillmgr = new SkillMgr(PlayController.Instance);
		PlayerManager.characterInfo.mp = 0;
		Assert.Equal(200, skills.getNextSkillId());
		PlayerManager.characterInfo.mp = PlayerManager.characterInfo.max_mp = 100;
		Assert.Equal(202, skills.getNextSkillId());
		UnityEngine.Object.DestroyImmediate(bar);
	}

	// The info panel stands only with a chosen skill: not on the tab's open, shown by a row's icon,
	// gone on the books tab.
	[Fact]
	public void TheInfoPanelShowsOnlyWithAChosenSkill()
	{
		PlayScene.Build();
		PlayScene.Receive(new s2c_skill_info { skills = new List<skillsInfo> { new skillsInfo { skid = 101, sklvl = 2 } } });
		SkillPanel panel = GUIManager.SkillPanel;
		panel.ShowPad(true, 1);
		Assert.False(panel._skillprefabpanel.gameObject.activeInHierarchy);
		PlayScene.Click(panel.page1.transform.Find("skill101/SkillSpite").gameObject);
		Assert.True(panel._skillprefabpanel.gameObject.activeInHierarchy);
		PlayScene.Click(panel.LeftTog3.gameObject);
		Assert.False(panel._skillprefabpanel.gameObject.activeInHierarchy);
		panel.ShowPad(false);
	}
}
