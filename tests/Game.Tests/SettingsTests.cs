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
		bool before = GameDataManager.systemData._autoData["autoRespawn"]._bool;
		PlayScene.Click(settings.autoRespawn.gameObject);
		Assert.Equal(!before, GameDataManager.systemData._autoData["autoRespawn"]._bool);
		Assert.Equal((!before).ToString().ToLower(), PlayerPrefs.GetString("autoRespawn"));

		settings.autoHpValue.value = 0.25f;
		Assert.Equal(0.25f, GameDataManager.systemData.autoHp);
		Assert.Equal("0.25", PlayerPrefs.GetString("autoHpValue"));
		settings.ShowPad(false);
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
}
