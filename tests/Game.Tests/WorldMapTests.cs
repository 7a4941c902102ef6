using System.Collections.Generic;
using System.IO;
using System.Reflection;
using NetSocket.Request;
using ServerStandIn;
using UnityEngine;
using Xunit;

[FreshGame]
[Collection("play")]
public class WorldMapTests
{
	// The world map lists the camp's regions (the evil side's too, the town and the forest); the line button
	// asks for the lines, the answer lists them, the chosen line is asked for and shown once the server moves the player to it.
	[Fact]
	public void TheChosenLineIsAskedFor()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		PlayerManager.characterInfo.camp = 2;
		mapPanel map = GUIManager.MapPanel;
		map.ShowPad(true);
		mapLine[] rows = map.lineparent.GetComponentsInChildren<mapLine>();
		Assert.Equal(2, rows.Length);
		Assert.Equal(new[] { "마을", "숲" }, new[] { rows[0].name.text, rows[1].name.text });
		PlayScene.Click(map.line.gameObject);
		Assert.IsType<c2s_get_line_info>(PlayScene.Last<c2s_get_line_info>());

		PlayScene.Receive(new s2c_line_info_res { nor_line = 3, line_busy = new System.Collections.Generic.List<uint> { 90, 60, 1 } });
		template_choseline[] lines = map.ChoselineParent.GetComponentsInChildren<template_choseline>();
		Assert.Equal(3, lines.Length);
		UnityEngine.PlayerLoop.Step(1);
		Assert.Equal("火爆", lines[0].point.spriteName);
		Assert.Equal("流畅", lines[2].point.spriteName);
		PlayScene.Click(lines[2].gameObject);
		PlayScene.Click(map.nChoseLine.transform.Find("btn_sureline").gameObject);
		c2s_change_line change = Assert.IsType<c2s_change_line>(PlayScene.Last<c2s_change_line>());
		Assert.Equal(2u, change.idx);
		// The server moves the player onto that line (the map load after it needs the whole start):
		// the label shows it.
		Record.Exception(() => PlayScene.Receive(new s2c_ret_map_change { mapid = 1, gpid = 2 }));
		Assert.Equal("현재:3선", map.line.text);
		map.ShowPad(false);
	}

	// A region row shows its level (no blank slot template shown); tapped, the region's minimap shows its
	// hunting points (the auto-game's random positions).
	[Fact]
	public void ATappedRegionRowShowsItsHuntingPoints()
	{
		PlayScene.Build();
		// The main scene's minimap, whose icons the map screen clones.
		new GameObject("MiniMap").AddComponent<MiniMap>();
		PlayerManager.characterInfo.camp = 1;
		mapPanel map = GUIManager.MapPanel;
		map.ShowPad(true);
		Assert.False(map.templateBg.gameObject.activeInHierarchy);
		mapLine forest = map.lineparent.GetComponentsInChildren<mapLine>()[1];
		Assert.Equal("5레벨", forest.level.text);
		PlayScene.Click(forest.gameObject);
		int points = 0;
		foreach (UISprite icon in map.minimapPanel.GetComponentsInChildren<UISprite>())
			points += icon.name == "MonsterIcon(Clone)" ? 1 : 0;
		Assert.Equal(2, points);
		map.ShowPad(false);
	}

	// While the world map is open, a monster's and another player's markers stand where they are
	// and follow them; its arrows scroll its bar; its auto-hunt hunts in the region shown (the
	// forest's: the route there).
	[Fact]
	public void TheWorldMapFollowsTheUnitsAndHuntsInTheRegionShown()
	{
		PlayScene.Build();
		new GameObject("MiniMap").AddComponent<MiniMap>();
		PlayerManager.characterInfo.camp = 1;
		MapManager.Instance.currentId = 1;
		MapManager.Instance._mapInfo = new mapInfo();
		MapManager.Instance._mapInfo.Link.Add(new LinkInfo { goto_pos = 2, x = 3, y = 3 });
		BaseController wolf = Unit(ObjectType.Monster, 901, new Vector3(10, 0, 20));
		BaseController bob = Unit(ObjectType.RemoteCharacter, 902, new Vector3(30, 0, 40));
		float scale = 450f / SystemManager.database.GetMapInfo(1).Width;
		mapPanel map = GUIManager.MapPanel;
		map.ShowPad(true);
		try
		{
			PlayerLoop.Step(1);
			Transform wolfIcon = Marker(map, "MonsterIcon(Clone)", new Vector3(10, 20, 0) * scale);
			Assert.NotNull(Marker(map, "RemoteIcon(Clone)", new Vector3(30, 40, 0) * scale));
			wolf.CoreModel.transform.position = new Vector3(12, 0, 20);
			bob.CoreModel.transform.position = new Vector3(31, 0, 42);
			PlayerLoop.Step(1);
			Assert.Equal(new Vector3(12, 20, 0) * scale, wolfIcon.localPosition);
			Assert.NotNull(Marker(map, "RemoteIcon(Clone)", new Vector3(31, 42, 0) * scale));

			PlayScene.Click(map, "btn_right");
			Assert.Equal(0.2f, map.scrollBar.value, 3);
			PlayScene.Click(map, "btn_left");
			Assert.Equal(0f, map.scrollBar.value, 3);
			PlayScene.Click(map.lineparent.GetComponentsInChildren<mapLine>()[1].gameObject);
			PlayScene.Click(map, "btn_autogame");
			Assert.True(PlayController.Instance.components.aiMgr.HasRoute());
			// Arrived in the region shown, the map reopened is that region's (its preview had been).
			map.ShowPad(false);
			MapManager.Instance.currentId = 2;
			map.ShowPad(true);
			Assert.Equal("현재：숲", map._mapName.text);
		}
		finally
		{
			PlayController.Instance.components.aiMgr.stop();
			map.ShowPad(false);
			MapManager.Instance.currentId = 1;
		}
	}

	static BaseController Unit(ObjectType type, uint iid, Vector3 at)
	{
		BaseController unit = new GameObject("unit" + iid).AddComponent<BaseController>();
		unit.ObType = type;
		unit.IID = iid;
		unit.CoreModel = unit.gameObject;
		unit.transform.position = at;
		PlayerManager.Instance.Recipients[iid] = unit;
		return unit;
	}

	static Transform Marker(mapPanel map, string name, Vector3 at)
	{
		foreach (UISprite icon in map.minimapPanel.GetComponentsInChildren<UISprite>())
		{
			if (icon.name == name && icon.transform.localPosition == at)
				return icon.transform;
		}
		return null;
	}

	// Travel from the region list is refused inside a level (only the tip shows); outside one
	// the player sets off.
	[Fact]
	public void TravelInsideALevelOnlyShowsTheTip()
	{
		PlayScene.Build();
		PlayerManager.characterInfo.camp = 1;
		mapPanel map = GUIManager.MapPanel;
		map.ShowPad(true);
		GameDataManager.levelData.on_enter_level(101, 1, 1, 0);
		try
		{
			UIToolTipManager.Instance.ToolPopTip.labMsg.text = "";
			mapLine row = map.lineparent.GetComponentsInChildren<mapLine>()[1];
			PlayScene.Click(row.transform.Find("btn_go").gameObject);
			Assert.Equal("던전 안에서는 이동할 수 없습니다", UIToolTipManager.Instance.ToolPopTip.labMsg.text);
			Assert.False(PlayController.Instance.components.aiMgr.HasRoute());
			GameDataManager.levelData.on_leave_level();
			PlayScene.Click(row.transform.Find("btn_go").gameObject);
			Assert.True(PlayController.Instance.components.aiMgr.HasRoute());
		}
		finally
		{
			GameDataManager.levelData.on_leave_level();
			PlayController.Instance.components.aiMgr.stop();
			map.ShowPad(false);
		}
	}

	// A portal refuses a player below its map's entry level (general.xml entermaplvl); the level
	// the server raises reaches the player's unit, and the portal then asks for the map change.
	// The forest's portal back to the town has its entry row too.
	[Fact]
	public void APortalRefusesBelowItsLevelAndTakesThePlayerAtIt()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayScene.Sent();
		string server = Path.Combine(Application.streamingAssetsPath, "..", "server");
		// The config manager checks the map's files before a map change is asked for.
		new GameObject("LoadConfigManager").AddComponent<LoadConfigManager>();
		LoadConfigManager.svrGeneralConfig.LoadGeneralConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(server, "general.xml"))));
		PlayerManager.characterInfo.iid = 7;
		PlayScene.Receive(new s2c_lvl_up { iid = 7, level = 1 });
		PlayController player = SpawnedPlayer();
		Locomotor walk = player.components.locomotor;
		// The town's portal to the forest (level 5), where the player stands.
		mapInfo town = new mapInfo();
		town.Link.Add(new LinkInfo { goto_pos = 2, x = 3, y = 3 });
		MapManager.Instance._mapInfo = town;
		player.CacheTrans.position = new Vector3(3, 0, 3);
		walk._onReachPos(true);
		Assert.DoesNotContain(PlayScene.Sent(), r => r is c2s_begin_change_map);

		PlayScene.Receive(new s2c_lvl_up { iid = 7, level = 5 });
		walk._onReachPos(true);
		Assert.Equal(2u, PlayScene.Last<c2s_begin_change_map>().gto);

		mapInfo forest = new mapInfo();
		forest.Link.Add(new LinkInfo { goto_pos = 1, x = 0, y = 0 });
		MapManager.Instance._mapInfo = forest;
		player.CacheTrans.position = Vector3.zero;
		walk._onReachPos(true);
		Assert.Equal(1u, PlayScene.Last<c2s_begin_change_map>().gto);
	}

	// A route to the forest whose portal is taken on the way: the walk to the portal goes on once
	// the forest is in, and its end there is no arrival; the route goes on from the landing, where
	// the map change puts the player after telling the route, to its point.
	[Fact]
	public void ARouteGoesOnFromTheLandingWhenItsPortalIsTakenOnTheWay()
	{
		PlayScene.Build();
		PlayScene.Connect();
		// The maps' overview the route's way is found in (its map files' queue is not started).
		new GameObject("DLManager").AddComponent<DLManager>();
		LoadConfigManager.svrMapConfig.LoadMapsConfig(ConfigBuilder.BuildMaps(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "..", "server", "maps.xml"))));
		PlayController player = SpawnedPlayer();
		MapManager map = MapManagerPathTests.NewMap(8, 8);
		map.currentId = 1;
		map._mapInfo.Link.Add(new LinkInfo { goto_pos = 2, x = 3, y = 3 });
		player.CacheTrans.position = new Vector3(6, 0, 6);
		AImgr ai = player.components.aiMgr;
		ai.SetRoute(2, 3, 3, false, null);
		// The forest's map change is in (no portal at hand there) while the walk goes on to 3,3.
		map.currentId = 2;
		map._mapInfo.Link.Clear();
		Assert.True(Online.Pump(() => player.ObState == ObjectState.Idel && player.CacheTrans.position == new Vector3(3, 0, 3)));
		Assert.True(ai.HasRoute());
		// The map change's end (SystemManager): the route told, then the player put at the landing.
		ai.onMapChangeFin();
		player.CacheTrans.position = new Vector3(1, 0, 1);
		Assert.True(Online.Pump(() => !ai.HasRoute()));
		Assert.Equal(new Vector2(3, 3), new Vector2(player.CacheTrans.position.x, player.CacheTrans.position.z));
	}

	// The spawned player (PlayController._Spawn, the map entry's): its unit, attributes and walk.
	internal static PlayController SpawnedPlayer()
	{
		PlayController player = PlayController.Instance;
		player.CacheTrans = player.transform;
		player.MainObject = player.gameObject;
		player.IsInitial = player.isModelSpawnedOver = true;
		player.components.aiMgr.SetInst(player);
		player.components.attr = new Nordarix.AttributeInfo(player);
		player.components.attr.SetPlayerAttribValue(PlayerManager.characterInfo);
		player.components.locomotor = player.gameObject.AddComponent<Locomotor>();
		player.components.locomotor.SetEntityScript(player);
		player.AnimState = player.gameObject.AddComponent<Nordarix.AnimStateHelper>();
		return player;
	}

	// The map opens on its region rows alone: the line chooser and its rows show once the line
	// label is tapped and go with its confirm.
	[Fact]
	public void TheLineChooserShowsOnlyFromTheLineLabel()
	{
		PlayScene.Build();
		PlayScene.Connect();
		PlayerManager.characterInfo.camp = 1;
		mapPanel map = GUIManager.MapPanel;
		map.ShowPad(true);
		Assert.False(map.ChoselineParent.activeInHierarchy);
		Assert.Equal(2, map.GetComponentsInChildren<mapLine>().Length);
		PlayScene.Click(map.line.gameObject);
		PlayScene.Receive(new s2c_line_info_res { nor_line = 2, line_busy = new List<uint> { 1, 1 } });
		Assert.Equal(2, map.ChoselineParent.GetComponentsInChildren<template_choseline>().Length);
		PlayScene.Click(map.nChoseLine.transform.Find("btn_sureline").gameObject);
		Assert.False(map.ChoselineParent.activeInHierarchy);
		map.ShowPad(false);
	}
}

[FreshGame]
[Collection("online")]
public class MapChangeTests
{
	// A portal's map change (the link's request) lands the player at the link's to_x, to_y
	// (maps.xml, in cells): town -> forest at 2,2, forest -> town at 5,5.
	[Fact]
	public void AMapChangeLandsAtTheLinksSpot()
	{
		using (Online o = new Online("traveller", 46))
		{
			s2c_ret_map_change map = null;
			NetSocket.MessageHandler.handlers[new s2c_ret_map_change().msg_type_] = m => map = (s2c_ret_map_change)m;
			MsgManager.instance.reqChangeMap(2);
			Assert.True(Online.Pump(() => map != null && map.mapid == 2));
			Assert.Equal(new[] { 200u, 200u }, new[] { map.x, map.y });
			MsgManager.instance.reqChangeMap(1);
			Assert.True(Online.Pump(() => map.mapid == 1));
			Assert.Equal(new[] { 500u, 500u }, new[] { map.x, map.y });
		}
	}

	// Standing on the town's portal the client asks for the forest again and walks on before the
	// change reaches it (the move stamped before it): neither is taken (a line change then puts the
	// player where it landed, with no other map change before it); a move made on the forest is,
	// wherever the client has walked since the landing.
	[Fact]
	public void TheOldMapsRequestsAfterALandingAreNotTaken()
	{
		using (Online o = new Online("wanderer", 46))
		{
			List<s2c_ret_map_change> maps = new List<s2c_ret_map_change>();
			NetSocket.MessageHandler.handlers[new s2c_ret_map_change().msg_type_] = m => maps.Add((s2c_ret_map_change)m);
			uint onTheTown = (uint)NetSocket.Connection.cur_server_ms_tm - 1000;
			MsgManager.instance.reqChangeMap(2);
			Assert.True(Online.Pump(() => maps.Count == 1));
			MsgManager.instance.reqChangeMap(2);
			NetworkManager.ClientHandle.Send(new c2s_move { frm_x = 300, frm_y = 300, to_x = 400, to_y = 400, start_tm = onTheTown });
			NetworkManager.ClientHandle.Send(new c2s_change_line { idx = 1 });
			Assert.True(Online.Pump(() => maps.Count >= 2));
			Assert.Equal(new[] { 2u, 1u, 200u, 200u }, new[] { maps[1].mapid, maps[1].gpid, maps[1].x, maps[1].y });
			Online.Pump(() => false, 200);
			NetworkManager.ClientHandle.Send(new c2s_move { frm_x = 250, frm_y = 200, to_x = 300, to_y = 200, start_tm = (uint)NetSocket.Connection.cur_server_ms_tm });
			NetworkManager.ClientHandle.Send(new c2s_change_line { idx = 0 });
			Assert.True(Online.Pump(() => maps.Count == 3));
			Assert.Equal(new[] { 300u, 200u }, new[] { maps[2].x, maps[2].y });
		}
	}

	// The forest's wolf (maps.xml) is in view for each player entering the forest; the player's two
	// slashes hit and fell it on both screens, its exp and drops go to the killer, and after its
	// respawn time (1 s here) it is back for both.
	[Fact]
	public void AMapsMonstersAreInViewFoughtAndBack()
	{
		using (Online o = new Online("ranger", 5))
		{
			new GameObject("PlayerManager").AddComponent<PlayerManager>();
			new GameObject("MapManager").AddComponent<MapManager>();
			new GameObject("DropItemManager").AddComponent<DropItemManager>();
			LoadConfigManager.svrMonsterConfig.LoadMonsterConfig(ConfigBuilder.BuildCxml(File.ReadAllBytes(Path.Combine(o.srv.DataDir, "mons.xml"))));
			GameSide game = (GameSide)typeof(StandInServer).GetField("game", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o.srv);
			game.Conf("maps", "//map[@id='2']/mon").SetAttribute("respawn", "1");
			List<Iclient_requst> got = new List<Iclient_requst>();
			o.Peer("scout", 5, got);
			o.PeerSend(0, new c2s_goto_map { map_id = 2 });
			MsgManager.instance.reqChangeMap(2);
			Dictionary<uint, MonsterController> inView = MonsterManager.Instance.MonsterControllers;
			Assert.True(Online.Pump(() => inView.Count == 1));
			MonsterController wolf = new List<MonsterController>(inView.Values)[0];
			Assert.Equal(new Vector2(2, 2), new Vector2(wolf.CacheTrans.position.x, wolf.CacheTrans.position.z));
			Assert.True(Online.Pump(() => { lock (got) return got.Exists(m => m is s2c_monster_enter_zone z && z.monsters[0].iid == wolf.IID); }));
			c2s_cast_target_skill cast = new c2s_cast_target_skill { sid = 101, to_iid = wolf.IID };
			NetworkManager.ClientHandle.Send(cast);
			NetworkManager.ClientHandle.Send(cast);
			Assert.True(Online.Pump(() => wolf.isDead() && DropItemManager.Instance._dropItems.Count == 2));
			Assert.Equal(20u, PlayerManager.characterInfo.exp);
			Assert.True(Online.Pump(() => { lock (got) return got.Exists(m => m is s2c_hp_change h && h.iid == wolf.IID && h.hpchange.die) && got.Exists(m => m is s2c_add_dpitms); }));
			uint back = 0;
			Assert.True(Online.Pump(() => (back = new List<uint>(inView.Keys).Find(k => k != wolf.IID)) != 0));
			Assert.True(Online.Pump(() => { lock (got) return got.Exists(m => m is s2c_monster_enter_zone z && z.monsters[0].iid == back); }));
		}
	}
}
