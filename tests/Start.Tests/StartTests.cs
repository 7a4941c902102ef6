using System.IO;
using Mogo.Game;
using UnityEngine;
using Xunit;

// The start loads scenes, which drops every object of the player loop: it runs alone.
[CollectionDefinition("start", DisableParallelization = true)]
public class StartCollection
{
}

[Collection("start")]
public class StartTests
{
	// The start path of example/first-run.txt, headless: patch (the board's second tab shows its
	// notice), log in (a refusal's tip gone once the right password is taken), create a character (one
	// made and deleted: the creator that opens shows no name of it; the archer tapped for the next one is
	// what it is made; of two more, the selected first one deleted leaves no slot text of it) and enter
	// the map with the one left; the main screen then shows it (its chat feed hidden till a line). Then a character made and entered after
	// that one stands first, selected, in the list of the next login.
	[Fact]
	public void FirstRunEndsOnTheMainScreenWithTheCreatedCharacter()
	{
		// Its own folder for the saved data (under the run's GAME_DATA_DIR where one is given).
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(System.Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.GetTempPath(), "game-data-start"));
		PlayerLoop.Output = new StringWriter();
		PlayerLoop.FrameSleepMs = 10;
		// Seeded so that each class the creator draws is a warrior or a mage: Robin's archer is the tap's.
		UnityEngine.Random.InitState(3092);
		Program.Start(null);
		PlayerLoop.Run(new StringReader(File.ReadAllText(Path.Combine(Application.dataPath, "..", "example", "first-run.txt"))));

		string run = PlayerLoop.Output.ToString();
		Assert.Contains("AnounceMentContent  text=\"Double experience on the weekend.\"", run);
		string relogin = run.Substring(run.IndexOf("> type _password wrong"));
		relogin = relogin.Substring(relogin.IndexOf("> type _password secret"));
		Assert.Contains("LoginPanel/tips  text=\"\"", relogin.Substring(0, relogin.IndexOf("> click enterBtn")));
		string creator = run.Substring(run.IndexOf("> click btn_sure"));
		Assert.DoesNotContain("Hana", creator.Substring(0, creator.IndexOf("> click btn_job3")));
		string list = run.Substring(run.IndexOf("> type playerName Hero"));
		Assert.Contains("char_c_0/mChar_c_1_job  text=\"Archer\"", list.Substring(0, list.IndexOf("> click btn_del")));
		Assert.DoesNotContain("Archer", run.Substring(run.LastIndexOf("> click btn_sure")));
		Assert.Equal("Hero", PlayerManager.characterInfo.name);
		Pad_MainGUI main = GUIManager.MainGUIPanel;
		Assert.True(main.gameObject.activeInHierarchy && !main.talkList.activeSelf);
		Assert.Equal("1", main.Lable_FramLevel.text);
		Assert.StartsWith("1레벨", main.Lable_Name.text);

		PlayerLoop.Run(new StringReader(string.Join("\n", "click btn_system", "click BtnSystem", "click btn_changerole", "wait 8",
			"click btn_new", "wait 1", "type playerName Ayla", "click btn_create", "wait 3",
			"click char_c_1", "click btn_enter", "wait 15", "click btn_system", "click BtnSystem", "click btn_logout", "wait 6",
			"type _password secret", "click loginBtn", "wait 2", "click enterBtn", "wait 5")));
		Assert.Equal("Ayla", CharacterBuilder.instance.mCharName.text);

		// A create opens the chooser as the start lays it out, the new mage in the list; after a change
		// role, the row tapped (Hero's) is the one entered.
		PlayerLoop.Run(new StringReader(string.Join("\n", "click btn_new", "wait 1", "click btn_job2", "type playerName Lia",
			"click btn_create", "wait 3")));
		CharacterBuilder cb = CharacterBuilder.instance;
		Assert.True(cb.mCharChoosePanel.activeSelf && !cb.mCharBuilderPanel.activeSelf && !cb.createBox.gameObject.activeSelf);
		Assert.Equal("Mage", cb.mChar_c_3_job.text);
		Assert.NotNull(cb.mJobTop.atlas.replacement);
		PlayerLoop.Run(new StringReader(string.Join("\n", "click btn_enter", "wait 15", "click btn_system", "click BtnSystem",
			"click btn_changerole", "wait 8", "click char_c_1", "click btn_enter", "wait 15")));
		Assert.Equal("Hero", PlayerManager.characterInfo.name);
	}
}
