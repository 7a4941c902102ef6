/*
 * Tests pathfinding, hp bookkeeping, a monster's speech bubble and the camp effect's timeline.
 * NewMap builds a MapManager from a bare mapInfo and then runs its non-public collision setup
 * through reflection, so every path test depends on that order. The Health tests wrap a monster
 * BaseController whose hp cap comes out as 200. The speech and effect tests build the whole
 * PlayScene and share the "play" collection.
 */
using System.Collections.Generic;
using System.Reflection;
using Nordarix;
using UnityEngine;
using Xunit;

[FreshGame]
public class MapManagerPathTests
{
	// A w x h map whose listed cells (x, y pairs) carry the terrain block bit (bit 12).
	internal static MapManager NewMap(int w, int h, params int[] blocked)
	{
		MapManager mm = new GameObject("map").AddComponent<MapManager>();
		mapInfo info = new mapInfo();
		info.param = new mapParam();
		info.param.width = (ushort)w;
		info.param.height = (ushort)h;
		info.param.tile_size = 1;
		// The grid is filled with w*h zeros first, so the blocked cells below can be set by index;
		// on a width of 10, cell (5,3) is index 3*10+5 = 35.
		for (int i = 0; i < w * h; i++)
			info.gridData.Add(0);
		for (int i = 0; i < blocked.Length; i += 2)
			info.gridData[blocked[i + 1] * w + blocked[i]] = 1 << 12;
		mm._mapInfo = info;
		// Runs only after _mapInfo is assigned, since it is invoked with no arguments; reflection
		// is needed because the method is non-public.
		typeof(MapManager).GetMethod("_initCollide", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mm, null);
		return mm;
	}

	// A wall at x = 5 over rows 0..rows-1.
	static int[] Wall(int rows)
	{
		// Flat x,y pairs in the format NewMap reads. On a 10-row map, Wall(9) leaves (5,9) open as
		// the only gap, and Wall(10) closes column 5.
		List<int> cells = new List<int>();
		for (int y = 0; y < rows; y++)
		{
			cells.Add(5);
			cells.Add(y);
		}
		return cells.ToArray();
	}

	[Fact]
	public void FindsAWalkableStepByStepRouteAroundAWall()
	{
		MapManager mm = NewMap(10, 10, Wall(9));
		// The route comes back goal first: path[0] is (8,1) and the last node is the start (1,1).
		List<MapNode> path = mm.findPath(new Point(1, 1), new Point(8, 1));

		Assert.NotNull(path);
		Assert.Equal(8, path[0].x);
		Assert.Equal(1, path[0].y);
		Assert.Equal(1, path[path.Count - 1].x);
		Assert.Equal(1, path[path.Count - 1].y);
		bool throughGap = false;
		for (int i = 0; i < path.Count; i++)
		{
			Assert.True(mm.IsWalkAble(path[i].x, path[i].y));
			if (i > 0)
			{
				Assert.True(System.Math.Abs(path[i].x - path[i - 1].x) <= 1 && System.Math.Abs(path[i].y - path[i - 1].y) <= 1);
			}
			// Keeps the y of the last column-5 node, so the check requires that node to be the gap
			// at row 9.
			if (path[i].x == 5)
				throughGap = path[i].y == 9;
		}
		Assert.True(throughGap);
	}

	[Fact]
	public void ABlockedGoalBecomesTheLastWalkableCellTowardTheStart()
	{
		MapManager mm = NewMap(10, 10, Wall(9));
		// (5,3) lies on the wall, so the route ends at (4,3), the free cell beside it on the start
		// side.
		List<MapNode> path = mm.findPath(new Point(1, 3), new Point(5, 3));

		Assert.NotNull(path);
		Assert.Equal(4, path[0].x);
		Assert.Equal(3, path[0].y);
	}

	[Fact]
	public void NoRouteGivesNullAndTheSameCellGivesAnEmptyPath()
	{
		MapManager mm = NewMap(10, 10, Wall(10));

		Assert.Null(mm.findPath(new Point(1, 1), new Point(8, 1)));
		// A start equal to the goal gives an empty list, while an unreachable goal gives null.
		Assert.Empty(mm.findPath(new Point(2, 2), new Point(2, 2)));
	}
}

[FreshGame]
public class HealthTests
{
	static Health NewMonsterHealth()
	{
		BaseController bc = new GameObject("monster").AddComponent<BaseController>();
		bc.ObType = ObjectType.Monster;
		bc.IID = 7;
		bc.GUID = BaseController.GetGUID();
		return new Health(bc);
	}

	[Fact]
	public void SetValCapsAtMaxAndFloorsAtMinHpOrZero()
	{
		Health h = NewMonsterHealth();
		int changes = 0;
		h.OnChange = () => changes++;

		h.SetVal(500, "");
		Assert.Equal(200, h.currenthp);

		h.SetVal(-50, "");
		Assert.Equal(0, h.currenthp);
		// -50/200: the percent follows the raw value, even though hp itself is floored at 0.
		Assert.Equal(-0.25f, h.currHpPercent);
		Assert.True(h.IsDead());

		h.minHp = 10;
		h.SetVal(3, "");
		Assert.Equal(10, h.currenthp);
		Assert.False(h.IsDead());
		// Each of the three SetVal calls raised OnChange once.
		Assert.Equal(3, changes);
	}

	[Fact]
	public void ConsumeHpLowersHpAndRanksAttackersByDamage()
	{
		Health h = NewMonsterHealth();
		BaseController a = new GameObject("a").AddComponent<BaseController>();
		a.IID = 1;
		BaseController b = new GameObject("b").AddComponent<BaseController>();
		b.IID = 2;

		h.ConsumeHp(30, a, "");
		h.ConsumeHp(50, b, "");
		h.ConsumeHp(40, a, "");

		// 200-30-50-40 = 80. A's hits total 70 against b's 50, so a ranks first, and a also struck
		// last.
		Assert.Equal(80, h.currenthp);
		Assert.Equal(new List<uint> { 1, 2 }, h.GetEnemyCIDList());
		Assert.Equal(1u, h.LastAttackEnemy);
	}

	[Fact]
	public void AnHpChangeUpdatesTheUnitsHeadBar()
	{
		GameObject prefab = new GameObject("hudtext");
		HeadTextDisplay shown = prefab.AddComponent<HeadTextDisplay>();
		GameObject host = new GameObject("HeadTextEffectManager");
		// The manager is added while its host is inactive, so its Awake waits until activation,
		// when HudTextPrefab is already set.
		host.SetActive(false);
		host.AddComponent<HeadTextEffectManager>().HudTextPrefab = prefab;
		host.SetActive(true);

		Health h = NewMonsterHealth();
		HeadTextEffectManager.Instance.AddParticipant(h.inst.GUID);
		HeadTextDisplay bar = HeadTextEffectManager.GetHeadTextDisplayByPlayerId(h.inst.GUID);
		bar.hpSlider = bar.gameObject.AddComponent<UISlider>();

		h.SetVal(50, "");

		Assert.Equal(50, bar.hp);
		// 50 of the 200 cap.
		Assert.Equal(0.25f, bar.hpSlider.value);
		// The player's hit that the server marks as the invincible notice (hit type 5) floats it.
		bar.target = h.inst.transform;
		h.OnHpChange(new msg_hpchange { frm_iid = PlayerManager.characterInfo.iid, hited = 5, criatk = new List<uint>() });
		Assert.Equal("[name_18]", Assert.Single(bar.hudText.entries).text);
	}
}

[FreshGame]
[Collection("play")]
public class MonsterSpeechTests
{
	// A speaking monster taken off the map at a map change (MonsterManager's clear) takes its
	// speech bubble with it.
	[Fact]
	public void LeavingTheMapTakesAMonstersSpeechBubble()
	{
		PlayScene.Build();
		PlayerManager.characterInfo.level_ = 1;
		MonsterController wolf = new GameObject("monster_1").AddComponent<MonsterController>();
		wolf.IID = 1;
		wolf.mid = 2001;
		wolf.Cantalk = true;
		wolf.CacheTrans = wolf.transform;
		MonsterManager.Instance.AddMonster(wolf);
		GUIManager.headsDisplay.MonsterSpeak(wolf, true);
		GameObject bubble = GUIManager.headsDisplay.monsterSpeak.transform.parent.gameObject;
		Assert.True(bubble.activeInHierarchy);
		MonsterManager.Instance.Dispose();
		Assert.False(bubble.activeInHierarchy);
	}
}

[FreshGame]
[Collection("play")]
public class EffectOverlayTests
{
	// The camp choice's effect runs its timeline to the end: the camp's sprite, the burst at 1.7 s,
	// and the camp part closed after 2.2 s, its burst with it.
	[Fact]
	public void TheCampEffectRunsToItsClose()
	{
		// Forces the module initializer of Program's assembly to run before the scene is built.
		System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(typeof(Program).Module.ModuleHandle);
		PlayScene.Build();
		EffectManager fx = GUIManager.effectManager;
		fx.ShowCampEffect(2);
		Assert.Equal("邪", fx.CampSprite.spriteName);
		PlayerLoop.Step(55);
		Assert.True(fx.BombObj.activeSelf);
		Assert.True(fx.CampParent.activeSelf);
		PlayerLoop.Step(15);
		Assert.False(fx.CampParent.activeSelf);
		Assert.False(fx.BombObj.activeInHierarchy);
	}
}
