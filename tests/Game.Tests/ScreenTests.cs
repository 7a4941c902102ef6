using System.Collections.Generic;
using System.Runtime.CompilerServices;
using NetSocket.Request;
using UnityEngine;
using Xunit;

[FreshGame]
[Collection("online")]
public class ScreenTests
{
	// Each HUD button opens its screen (the head: the player's own info, asked of the server) and
	// the screen's close button closes it.
	[Fact]
	public void HudButtonsOpenTheirScreens()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online on = new Online("viewer", 5))
		{
			Mogo.Game.Pad_MainGUI hud = GUIManager.MainGUIPanel;
			string[] buttons = { "btn_bag", "btn_skill", "btn_rank", "btn_system", "btn_marry", "btn_forge", "btn_compose", "btn_pet", "btn_firstpay", "btn_quiz", "btn_team" };
			PadBase[] screens = { GUIManager.BagPanel, GUIManager.SkillPanel, GUIManager.PadRank, GUIManager.SystemPanel, GUIManager.MarryPanel, GUIManager.ForgePanel, GUIManager.ComposePanel, GUIManager.padXunshou, GUIManager.FirstRechargePanel, GUIManager.QAPanel, GUIManager.Teampanel };
			for (int i = 0; i < buttons.Length; i++)
			{
				PlayScene.Click(hud, buttons[i]);
				Assert.True(screens[i].IsShow(), buttons[i]);
				PlayScene.Click(screens[i], "btn_close");
				Assert.False(screens[i].IsShow(), buttons[i]);
			}
			PlayScene.Click(hud, "btn_role");
			Assert.True(Online.Pump(() => GUIManager.RoleInfoPanel.IsShow()));
			Assert.Equal("viewer", GUIManager.RoleInfoPanel.RoleName.text);
		}
	}

	// With no pet yet, the pet screen lists each attribute at 0 with the first pet level's value as
	// the next gain; the team screen shows the level each dungeon list asks for (the gem cave's 10
	// in red at level 5).
	[Fact]
	public void PetAndTeamScreensShowTheirConfig()
	{
		RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		using (Online on = new Online("viewer", 5))
		{
			XunshouScript pet = GUIManager.padXunshou;
			pet.ShowPad(true);
			Transform row = pet.attrlist.GetChild(0);
			Assert.Equal("공격력", row.GetChild(0).GetComponent<UILabel>().text);
			Assert.Equal("0", row.GetChild(1).GetComponent<UILabel>().text);
			Assert.Equal("[00ff00]（다음단계：10)", row.GetChild(2).GetComponent<UILabel>().text);

			GUIManager.Teampanel.ShowPad(true, 1);
			Assert.Equal("[00ff00](1레벨)[-]", GUIManager.Teampanel.lableName1.text);
			Assert.Equal("[FF0000](10레벨)[-]", GUIManager.Teampanel.lableName2.text);
		}
	}
}

[FreshGame]
[Collection("play")]
public class SkillScreenTests
{
	// A new skill's effect (after a class transfer) opens the skill screen with a row a skill.
	[Fact]
	public void NewSkillEffectOpensTheSkillScreenWithItsRows()
	{
		PlayScene.Build();
		PlayScene.Receive(new s2c_skill_info { skills = new List<skillsInfo> { new skillsInfo { skid = 101, sklvl = 1 } } });
		GUIManager.effectManager.ShowNewSkillEffect();
		PlayerLoop.Step(20);
		Assert.True(GUIManager.SkillPanel.IsShow());
		Assert.NotNull(GUIManager.SkillPanel.page1.transform.Find("skill101"));
		GUIManager.SkillPanel.ShowPad(false);
	}

	// Once a level-up's banner is over, the effect overlay (left open) shows none of its tweens.
	[Fact]
	public void TheEffectOverlaysTweensGoWithTheirSprites()
	{
		PlayScene.Build();
		EffectManager e = GUIManager.effectManager;
		e.ShowLevelUp();
		PlayerLoop.Step(90);
		Assert.True(e.gameObject.activeInHierarchy);
		foreach (Behaviour tween in new Behaviour[] { e.tsSprite, e.sucSprite, e.tsLevelUp, e.tpLevelUp })
			Assert.False(tween.gameObject.activeInHierarchy, tween.name);
	}
}
