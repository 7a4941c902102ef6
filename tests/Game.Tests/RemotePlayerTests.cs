using System;
using System.Collections.Generic;
using System.IO;
using NetSocket.Request;
using UnityEngine;
using Xunit;

[FreshGame]
public class RemotePlayerTests
{
	// Another player entering the map stands in the world (its model, its head label) and the
	// newcomer is told of the player; its walk moves it; its leaving the map, while walking, takes it
	// out of view.
	[Fact]
	public void PlayersOnTheMapSeeEachOtherEnterMoveAndLeave()
	{
		using (Online o = new Online("alpha", 10))
		{
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			new GameObject("PlayerManager").AddComponent<PlayerManager>();
			new GameObject("MapManager").AddComponent<MapManager>();
			List<Iclient_requst> got = new List<Iclient_requst>();
			uint bob = o.Peer("bob", 12, got);
			RemotePlayerManager m = RemotePlayerManager.Instance;
			RemotePlayerController rc = null;
			Assert.True(Online.Pump(() => m.get_iid_by_cid(bob) != 0 && (rc = m.RemotePlayerControllers[m.get_iid_by_cid(bob)]).IsValid()));
			Assert.Equal("bob", rc.Name);
			Assert.NotNull(rc.CoreModel);
			Assert.Same(rc, PlayerManager.Instance.Recipients[rc.IID]);
			Assert.EndsWith("bob[-]", GUIManager.headsDisplay.mHeadInfos[rc.mHeadInfoIndex].mLabelName.text);
			// The peer's news comes on its own connection: waited for, not assumed to be there.
			Assert.True(Online.Pump(() => { lock (got) return got.Exists(r => r is s2c_player_enter_zone e && e.players[0].cid == o.cid && e.players[0].name == "alpha"); }));

			// The town's map, as the map change loads it: moves walk over its cells.
			Directory.CreateDirectory(DLManager.LocalAssetsPath);
			File.WriteAllBytes(DLManager.LocalAssetsPath + "map1.cxml", ConfigBuilder.BuildMap(File.ReadAllBytes(Path.Combine(o.srv.DataDir, "maps.xml")), 1));
			LoadConfigManager.svrMapConfig.LoadMapConfig(1);
			MapManager.Instance.OnChangeMap(new s2c_ret_map_change { mapid = 1 });
			c2s_move mv = new c2s_move();
			mv.frm_x = mv.frm_y = 500;
			mv.to_x = 600;
			mv.to_y = 500;
			o.PeerSend(0, mv);
			Assert.True(Online.Pump(() => rc.CacheTrans.position.x == 6f && rc.CacheTrans.position.z == 5f));

			// It leaves while walking on: nothing of it runs after the leave.
			mv.frm_x = 600;
			mv.to_x = 1800;
			o.PeerSend(0, mv);
			Assert.True(Online.Pump(() => rc.CacheTrans.position.x > 6f));
			c2s_goto_map go = new c2s_goto_map();
			go.map_id = 2;
			StringWriter errors = new StringWriter();
			TextWriter stderr = Console.Error;
			Console.SetError(errors);
			try
			{
				o.PeerSend(0, go);
				Assert.True(Online.Pump(() => m.get_iid_by_cid(bob) == 0));
				PlayerLoop.Step(2);
			}
			finally
			{
				Console.SetError(stderr);
			}
			Assert.True(!errors.ToString().Contains("Exception"), errors.ToString());
			Assert.True(rc.IsRemoved);
			Assert.False(PlayerManager.Instance.Recipients.ContainsKey(rc.IID));
		}
	}

	// Another player's name takes its relation's colour (name colour rows 1-3): another player's, a
	// teammate's (not an enemy's red), an enemy's under the PK mode that marks everyone, each as the
	// team or the PK mode changes.
	[Fact]
	public void NamesTakeTheColourOfTheirRelation()
	{
		using (Online o = new Online("gil", 10))
		{
			new GameObject("PlayerManager").AddComponent<PlayerManager>();
			uint bob = o.Peer("bob", 12, new List<Iclient_requst>());
			RemotePlayerManager m = RemotePlayerManager.Instance;
			RemotePlayerController rc = null;
			Assert.True(Online.Pump(() => m.get_iid_by_cid(bob) != 0 && (rc = m.RemotePlayerControllers[m.get_iid_by_cid(bob)]).IsValid()));
			UILabel name = GUIManager.headsDisplay.mHeadInfos[rc.mHeadInfoIndex].mLabelName;
			Assert.Equal("[00ff00]bob[-]", name.text);
			TeamTests.TeamWithMember(o, 101);
			Assert.True(Online.Pump(() => name.text == "[00ccff]bob[-]"));
			GameDataManager.teamData.leave_team();
			Assert.True(Online.Pump(() => name.text == "[00ff00]bob[-]"));
			PlayScene.Receive(new s2c_pk_state { iid = PlayerManager.characterInfo.iid, pk_state = 1 });
			Assert.Equal("[ff0000]bob[-]", name.text);
		}
	}
}
