using System.Collections.Generic;

/// <summary>The monsters in view, by iid (the spawned models register here).</summary>
public class MonsterManager
{
	private static MonsterManager _instance;

	public static MonsterManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new MonsterManager();
			return _instance;
		}
	}

	public Dictionary<uint, MonsterController> MonsterControllers = new Dictionary<uint, MonsterController>();

	/// <summary>A monster entered the view: it can be targeted too.</summary>
	public void AddMonster(MonsterController mc)
	{
		MonsterControllers[mc.IID] = mc;
		if (PlayerManager.Instance != null)
			PlayerManager.Instance.Recipients[mc.IID] = mc;
	}

	public void RemoveMonster(uint iid)
	{
		MonsterControllers.Remove(iid);
		if (PlayerManager.Instance != null)
			PlayerManager.Instance.Recipients.Remove(iid);
	}

	/// <summary>A monster in view of that monster id, null when none is.</summary>
	public MonsterController GetMonsterByMid(uint mid)
	{
		foreach (KeyValuePair<uint, MonsterController> kv in MonsterControllers)
		{
			if (kv.Value != null && kv.Value.mid == mid)
				return kv.Value;
		}
		return null;
	}

	/// <summary>After a map change, the monsters that left while it loaded are dropped.</summary>
	public void OnChangeMapFin()
	{
		List<uint> gone = new List<uint>();
		foreach (KeyValuePair<uint, MonsterController> kv in MonsterControllers)
		{
			if (kv.Value == null || kv.Value.IsLeave())
				gone.Add(kv.Key);
		}
		for (int i = 0; i < gone.Count; i++)
			RemoveMonster(gone[i]);
	}

	/// <summary>Leaving the map: no monster stays in view (their objects go too).</summary>
	public void Dispose()
	{
		List<uint> all = new List<uint>(MonsterControllers.Keys);
		for (int i = 0; i < all.Count; i++)
		{
			MonsterController mc = MonsterControllers[all[i]];
			if (mc != null)
				mc.Leave();
			else
				RemoveMonster(all[i]);
		}
	}
}
