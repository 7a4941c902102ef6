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
	// made and deleted: the creator that opens shows no name of it; of two more, the selected first one
	// deleted leaves no slot text of it) and enter the map with the one left; the main screen then shows it.
	[Fact]
	public void FirstRunEndsOnTheMainScreenWithTheCreatedCharacter()
	{
		// Its own folder for the saved data (under the run's GAME_DATA_DIR where one is given).
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(System.Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.GetTempPath(), "game-data-start"));
		PlayerLoop.Output = new StringWriter();
		PlayerLoop.FrameSleepMs = 10;
		Program.Start(null);
		PlayerLoop.Run(new StringReader(File.ReadAllText(Path.Combine(Application.dataPath, "..", "example", "first-run.txt"))));

		string run = PlayerLoop.Output.ToString();
		Assert.Contains("AnounceMentContent  text=\"Double experience on the weekend.\"", run);
		string relogin = run.Substring(run.IndexOf("> type _password wrong"));
		relogin = relogin.Substring(relogin.IndexOf("> type _password secret"));
		Assert.Contains("LoginPanel/tips  text=\"\"", relogin.Substring(0, relogin.IndexOf("> click enterBtn")));
		string creator = run.Substring(run.IndexOf("> click btn_sure"));
		Assert.DoesNotContain("Hana", creator.Substring(0, creator.IndexOf("> click btn_job3")));
		Assert.DoesNotContain("Archer", run.Substring(run.LastIndexOf("> click btn_sure")));
		Assert.Equal("Hero", PlayerManager.characterInfo.name);
		Pad_MainGUI main = GUIManager.MainGUIPanel;
		Assert.True(main.gameObject.activeInHierarchy);
		Assert.Equal("1", main.Lable_FramLevel.text);
		Assert.StartsWith("1레벨", main.Lable_Name.text);
	}
}
