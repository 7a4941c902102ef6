using System;
using System.IO;
using UnityEngine;
using Xunit;


public class WorldRunTests
{
	// example/world-run.txt, headless: after entering the map the joystick walks the player over
	// the map's walkable cells and each step reaches the server stand-in as a c2s_move; the skill
	// casts reach it too, its hp changes reach the player's bars, and the player's head label
	// shows.
	[Fact]
	public void JoystickWalksThePlayerSkillsCastAndHpChangesShow()
	{
		// Its own folder for the saved data: the test projects run side by side.
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-data-world"));
		TextWriter console = Console.Out;
		StringWriter server = new StringWriter();
		Console.SetOut(TextWriter.Synchronized(server));
		try
		{
			PlayerLoop.Output = new StringWriter();
			PlayerLoop.FrameSleepMs = 10;
			Program.Start(null);
			PlayerLoop.Run(new StringReader(File.ReadAllText(Path.Combine(Application.dataPath, "..", "example", "world-run.txt"))));
		}
		finally
		{
			Console.SetOut(console);
		}
		// The animation state follows the model's own Animator.
		Assert.Same(PlayController.Instance.CoreModel.GetComponent<Animator>(), PlayController.Instance.AnimState.animator);
		Vector3 pos = PlayController.Instance.CacheTrans.position;
		Assert.True(pos.x > 55 && pos.z > 50, "player at " + pos);
		Assert.Contains("[server] Walker moves to " + (int)pos.x + "," + (int)pos.z, server.ToString());
		// The skill bar's two casts reach the server; the town's monster strikes back each time and
		// the hp changes reach the HUD's hp bar through the player's Health.
		Assert.Contains("[server] Walker casts skill 100", server.ToString());
		Assert.Contains("[server] Walker casts skill 101", server.ToString());
		Assert.Equal("90/100", GUIManager.MainGUIPanel.Lable_HpShow.text);
		// The player's head label shows its name, over the model's "name" bone.
		HeadsDisplay.HeadInfo head = GUIManager.headsDisplay.mHeadInfos[PlayController.Instance.mHeadInfoIndex];
		Assert.True(head.mSubObj.activeInHierarchy);
		Assert.Equal("[ffffff]Walker[-]", head.mLabelName.text);
	}
}
