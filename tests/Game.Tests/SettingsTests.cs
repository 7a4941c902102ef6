using UnityEngine;
using Xunit;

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
}
