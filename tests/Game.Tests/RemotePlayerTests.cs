using System.Collections.Generic;
using NetSocket.Request;
using UnityEngine;
using Xunit;

[FreshGame]
public class RemotePlayerTests
{
	// Another player entering the map stands in the world (its model, its head label) and the
	// newcomer is told of the player; its walk moves it; its leaving the map takes it out of view.
	[Fact]
	public void PlayersOnTheMapSeeEachOtherEnterMoveAndLeave()
	{
		using (Online o = new Online("alpha", 10))
		{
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

			c2s_move mv = new c2s_move();
			mv.frm_x = mv.frm_y = 5000;
			mv.to_x = 5600;
			mv.to_y = 5200;
			o.PeerSend(0, mv);
			Assert.True(Online.Pump(() => rc.CacheTrans.position.x == 56f && rc.CacheTrans.position.z == 52f));

			c2s_goto_map go = new c2s_goto_map();
			go.map_id = 2;
			o.PeerSend(0, go);
			Assert.True(Online.Pump(() => m.get_iid_by_cid(bob) == 0));
			Assert.True(rc.IsRemoved);
			Assert.False(PlayerManager.Instance.Recipients.ContainsKey(rc.IID));
		}
	}
}
