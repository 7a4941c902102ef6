using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Cross;
using NetSocket;
using NetSocket.Request;
using UnityEngine;
using Xunit;

// The game's statics (the Lua state, the screens, the handlers) are one per process: the tests
// take turns.

// The activity jobs through the screens as the start builds them (GUIManager with the example's
// prefab wiring, the game's own tables and the stand-in's config), fed the server's replies
// through the registered handlers.
public class EventsTests
{
	static SystemManager sm;
	static readonly FieldInfo smInstance = typeof(SystemManager).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic);

	/// <summary>
	/// Builds the screens once; the SystemManager holding the tables stands for the game's while a
	/// test runs (End takes it away: other tests run with none).
	/// </summary>
	static void Build()
	{
		if (sm != null)
		{
			smInstance.SetValue(null, sm);
			return;
		}
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		GameObject game = new GameObject("GameManager");
		game.AddComponent<GameManager>();
		game.AddComponent<LuaPanelManager>();
		// SystemManager (asleep) holds the game's tables, read from data/StreamingAssets/DataBase.
		GameObject managers = new GameObject("ManagerControl");
		managers.SetActive(false);
		sm = managers.AddComponent<SystemManager>();
		smInstance.SetValue(null, sm);
		typeof(Program).GetMethod("FillDataBase", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { sm.m_database });
		sm.m_database.languageDatas = new LanguageData[0];
		sm.m_database.Initial(true);
		LoadConfigManager.LoadClientConfig();
		string server = Path.Combine(Application.streamingAssetsPath, "..", "server");
		LoadConfigManager.svrGeneralConfig.LoadGeneralConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "general.xml"))));
		LoadConfigManager.svrMonsterConfig.LoadMonsterConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "mons.xml"))));
		LoadConfigManager.svrNpcConfig.LoadNPCConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "npcs.xml"))));
		new GameObject("MapManager").AddComponent<MapManager>();
		new GameObject("GUIManager").AddComponent<GUIManager>();
		// MsgManager's joins, kept here: other tests read replies with no game behind them.
		Dictionary<uint, Action<Iclient_requst>> before = new Dictionary<uint, Action<Iclient_requst>>(MessageHandler.handlers);
		MsgManager m = MsgManager.instance;
		joins = new Dictionary<uint, Action<Iclient_requst>>(MessageHandler.handlers);
		MessageHandler.handlers.Clear();
		foreach (KeyValuePair<uint, Action<Iclient_requst>> h in before)
			MessageHandler.handlers[h.Key] = h.Value;
	}

	static Dictionary<uint, Action<Iclient_requst>> joins;

	static void End()
	{
		smInstance.SetValue(null, null);
	}

	static void Receive(Protocol_base msg)
	{
		joins[msg.msg_type_](msg);
	}

	static msg_olarena_challenge Mon(uint id, uint rank)
	{
		msg_olarena_challenge c = new msg_olarena_challenge();
		c.id = id;
		c.rank = rank;
		c.ismon = true;
		return c;
	}

	// The ladder reply fills the arena tab: rank (sent 0-based, shown from 1), challenges left of
	// the day's, the rank's award and the three opponent cards; the log reply fills a row a fight.
	[Fact]
	public void ArenaLadderAndLogsFillTheArenaTab()
	{
		Build();
		try
		{
			Arena(GUIManager.ActivityHallPanel);
		}
		finally
		{
			End();
		}
	}

	static void Arena(ActivityHall hall)
	{
		s2c_olarena_ladder ladder = new s2c_olarena_ladder();
		ladder.cawdcnt = 4;
		ladder.cd_lock = false;
		ladder.awdfetched = false;
		ladder.self = new msg_olarena_challenge();
		ladder.self.rank = 0;
		ladder.challenge = new List<msg_olarena_challenge> { Mon(2001, 1), Mon(2001, 2), Mon(2001, 3) };
		Receive(ladder);
		Assert.Equal("1", hall.pvpRank.text);
		Assert.Equal("[00ff00]4/5", hall.pvpCount.text);
		Assert.Equal(" x3", hall.pvpWward[0].text);
		Assert.True(hall.RedPoint.activeSelf);

		s2c_olarena_logs logs = new s2c_olarena_logs();
		logs.logs = new List<msg_olarena_logs>();
		for (uint i = 0; i < 2; i++)
		{
			msg_olarena_logs log = new msg_olarena_logs();
			log.enemy = 2001;
			log.is_attack = true;
			log.is_win = i == 1;
			log.rank_new = i;
			logs.logs.Add(log);
		}
		Receive(logs);
		Assert.Equal(2, hall.logPvpParent.transform.childCount);
	}

	// The daily events tab lists today's events, one row each; joining one below its level gets the
	// level check's tip instead of the entry.
	[Fact]
	public void DailyEventsListTodaysEventsAndCheckTheLevel()
	{
		Build();
		try
		{
			PlayerLoop.Step(1);
			ActivityHall hall = GUIManager.ActivityHallPanel;
			hall.ShowPad(true, 1);
			PlayerLoop.Step(5);
			Assert.Equal(hall._actDatas.Count, hall.OnlineList.childCount);
			ActivityPrefab gems = null;
			List<string> names = new List<string>();
			for (int i = 0; i < hall.OnlineList.childCount; i++)
			{
				ActivityPrefab row = hall.OnlineList.GetChild(i).GetChild(0).GetComponent<ActivityPrefab>();
				names.Add(row.actName.text);
				if (row.actName.text == "유적시험")
					gems = row;
			}
			Assert.Contains("마룡의 금굴", names);
			Assert.NotNull(gems);

			gems.OnClickAct();
			hall.EnterLVL();
			Assert.Equal("Needs level 10", UIToolTipManager.Instance.ToolPopTip.labMsg.text);
		}
		finally
		{
			End();
		}
	}
}
