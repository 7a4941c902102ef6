using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;


public class WorldRunTests
{
	// example/world-run.txt, headless: after entering the map the joystick walks the player over
	// the map's walkable cells and each step reaches the server stand-in as a c2s_move; the skill
	// casts reach it too, its hp changes reach the player's bars, and the player's head label
	// shows; the player falls and respawns in place. The head texts' template and the combo count (no combo) stay hidden.
	[Fact]
	public void JoystickWalksThePlayerSkillsCastAndHpChangesShow()
	{
		// Its own folder for the saved data (under the run's GAME_DATA_DIR where one is given).
		System.Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(System.Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.GetTempPath(), "game-data-world"));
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
		// The skill bar's casts reach the server; the town's monster strikes back each time, the hp
		// changes reach the HUD's hp bar through the player's Health and float over the player. The
		// second slash a frame after the first is refused by its cooldown, which its slot counts down.
		string shown = PlayerLoop.Output.ToString();
		Assert.Contains("[server] Walker casts skill 100", server.ToString());
		Assert.Single(Regex.Matches(server.ToString(), "Walker casts skill 101"));
		Assert.Contains("/hudText/text  text=\"-5\"", shown);
		Assert.False(HeadTextEffectManager.Instance.HudTextPrefab.activeSelf || HeadTextEffectManager.Instance.comboHud.comboLabel.gameObject.activeSelf);
		Assert.Matches("skillbutton1/cdLabel  text=\"0\\.[1-9]\"", shown);
		// The map reopened after the walk shows where the player stands.
		Assert.Equal("(" + pos.x.ToString("F1") + "," + pos.z.ToString("F1") + ")", GUIManager.MapPanel._mapPos.text);
		// Below half hp the auto potion's checks pass the potions' level check and buy them; each
		// purchase is reported by its kind. The potion drunk gives hp back, which floats too.
		Assert.Contains("Adbrix retention: item_type2_potion", server.ToString());
		Assert.Contains("/hudText/text  text=\"생명+30\"", shown);
		// The player fell; the in-place respawn took the revive stone bought at the prompt and
		// filled the hp and mp bars.
		Assert.Contains("[server] Walker respawns in place, taking item 10005", server.ToString());
		Assert.Equal("100/100", GUIManager.MainGUIPanel.Lable_HpShow.text);
		Assert.Equal(1f, GUIManager.MainGUIPanel.MpSlider.value);
		// The player's head label shows its name, over the model's "name" bone.
		HeadsDisplay.HeadInfo head = GUIManager.headsDisplay.mHeadInfos[PlayController.Instance.mHeadInfoIndex];
		Assert.True(head.mSubObj.activeInHierarchy);
		Assert.Equal("[ffffff]Walker[-]", head.mLabelName.text);
	}
}
