using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;
using Xunit;

[FreshGame]
[Collection("play")]
public class SkillSlotTests
{
	// A warrior who has learnt Attack, Slash (level 2), Whirl and cloak skill 801; Quake (class tier 1)
	// and cloak skill 802 not learnt.
	static SkillPanel Open(int tab)
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		PlayerManager.characterInfo.carr = 1;
		PlayerManager.characterInfo.level_ = 10;
		PlayScene.Receive(new s2c_qexp_change { add = 3 });
		PlayScene.Receive(new s2c_skill_info { skills = new List<skillsInfo> {
			new skillsInfo { skid = 100, sklvl = 1, islearn = true }, new skillsInfo { skid = 101, sklvl = 2, islearn = true },
			new skillsInfo { skid = 102, sklvl = 1, islearn = true }, new skillsInfo { skid = 103 },
			new skillsInfo { skid = 801, sklvl = 1, islearn = true }, new skillsInfo { skid = 802 } } });
		GUIManager.SkillPanel.ShowPad(true, tab);
		PlayerLoop.Step(1);
		return GUIManager.SkillPanel;
	}

	static GameObject Find(GameObject page, string path)
	{
		return page.transform.Find(path).gameObject;
	}

	// Each skill keeps its own cooldown (PlayerSkillAsset cdgroup): the normal attack cast holds
	// the slash back no longer; a slash holds back the next slash.
	[Fact]
	public void TheAttackHoldsBackNoSlash()
	{
		PlayScene.Build();
		SkillMgr skills = new SkillMgr(PlayController.Instance);
		SkillTemplate attack = SystemManager.database.GetSkill(100), slash = SystemManager.database.GetSkill(101);
		skills.AttackTarget(PlayController.Instance, attack);
		Assert.False(skills.CheckCD(slash));
		skills.AttackTarget(PlayController.Instance, slash);
		Assert.True(skills.CheckCD(slash));
		Assert.False(skills.CheckCD(attack));
	}

	// actskillprefab: a class skill of the skill bar; its click shows the skill tip, the current
	// level's text when learnt, level 1's as the next skill when not (and the slot grey).
	[Fact]
	public void AnActiveSkillShowsItsTip()
	{
		SkillPanel panel = Open(1);
		UIToolSkilltip tip = UIToolTipManager.Instance.ToolTipSkill;
		PlayScene.Click(Find(panel.page1, "act101/SkillSpite"));
		Assert.Equal("현재스킬:  Slashes the foe for 60", tip.uiexplain.text);
		Assert.NotNull(panel.page1.transform.Find("act102"));
		Assert.True(Find(panel.page1, "act103/SkillSpite").GetComponent<UISprite>().isGray);
		PlayScene.Click(Find(panel.page1, "act103/SkillSpite"));
		Assert.Equal("다음스킬: Shakes the ground around for 80", tip.uiexplain.text);
	}

	// QiskillPrefab: a row a class tier (carr_lvl) with its skills; the tier the player has not
	// reached shows its skill grey with no plus; a cell's plus asks for the level up.
	[Fact]
	public void QigongTiersHoldTheirSkills()
	{
		SkillPanel panel = Open(1);
		PlayScene.Click(panel.LeftTog2.gameObject);
		Assert.True(panel.page2.activeSelf);
		Assert.Equal("Whirl", Find(panel.page2, "qi0/template3").GetComponent<skillprefab>().SkillName.text);
		skillprefab quake = Find(panel.page2, "qi1/template2").GetComponent<skillprefab>();
		Assert.False(Find(panel.page2, "qi1/template1").activeSelf);
		Assert.False(quake.Mlus.activeSelf);
		Assert.True(quake.SkillSpite.isGray);
		PlayScene.Click(Find(panel.page2, "qi0/template2/Mlus"));
		Assert.Equal(101u, PlayScene.Last<c2s_skill_up>().skid);
	}

	// skillPiFengStr: the learnt cloak skill's label asks to set it up and opens the cloak tab
	// (then clears); the reward label of one not learnt opens its tip.
	[Fact]
	public void CloakSkillLabelsOpenTheCloakTabOrTheRewardTip()
	{
		SkillPanel panel = Open(1);
		skillPiFengStr crown = Find(panel.page1, "pifeng802").GetComponent<skillPiFengStr>();
		PlayScene.Click(crown.lockLab.gameObject);
		Assert.True(crown.TipPanel.activeSelf);
		Assert.Equal("sk_19", crown.uispriteIcon.spriteName);
		skillPiFengStr first = Find(panel.page1, "pifeng801").GetComponent<skillPiFengStr>();
		Assert.Equal("[00FF00]사용설정[-]", first.lockLab.text);
		PlayScene.Click(first.lockLab.gameObject);
		Assert.Equal(4, panel.curTogID);
		Assert.True(panel.page4.activeSelf);
		Assert.Equal(string.Empty, first.lockLab.text);
	}

	// skillCloakprefab, SkLabelView, setgrey: the cloak tab's slots show the learnt skill in colour
	// and its tip "equipped", the other grey and "not opened" (its preview greyed); the first-charge
	// label opens its tip.
	[Fact]
	public void CloakSlotsShowTheirStateInTheTip()
	{
		SkillPanel panel = Open(4);
		PlayScene.Click(Find(panel.page4, "cloak801/SkillSpite"));
		Assert.Equal("[00ff00]장착", panel.cloakTips.labState.text);
		Assert.Equal("Cloak guard", panel.cloakTips.labName.text);
		skillCloakprefab crown = Find(panel.page4, "cloak802").GetComponent<skillCloakprefab>();
		Assert.True(crown.SkillSpite.isGray);
		Assert.True(Find(panel.page4, "cloak802/preview").GetComponent<setgrey>().a.isGray);
		PlayScene.Click(crown.SkillSpite.gameObject);
		Assert.Equal("[9ca6b1]미개방", panel.cloakTips.labState.text);
		SkLabelView income = Find(panel.page4, "cloak801/income").GetComponent<SkLabelView>();
		PlayScene.Click(income.labInCome.gameObject);
		Assert.True(income.tipPanel.activeSelf);
		Assert.Equal("sk_801", income.uispriteIcon.spriteName);
	}
}
