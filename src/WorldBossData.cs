using System.Collections.Generic;

/// <summary>The world bosses of the maps: when each comes back (from the server's boss list).</summary>
public class WorldBossData
{
	public class BossInfo
	{
		public uint mid;
		/// <summary>When the boss is back (server seconds); in the past: it is up.</summary>
		public uint respawntm;
	}

	private Dictionary<uint, BossInfo> _bosses = new Dictionary<uint, BossInfo>();

	public BossInfo GetCurMapBoss(uint mid)
	{
		BossInfo boss;
		_bosses.TryGetValue(mid, out boss);
		return boss;
	}

	public void set_boss(uint mid, uint respawntm)
	{
		BossInfo boss = new BossInfo();
		boss.mid = mid;
		boss.respawntm = respawntm;
		_bosses[mid] = boss;
	}
}
