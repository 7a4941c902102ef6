using System.Collections.Generic;
using Cross;

/// <summary>How many times the player may still enter each level (by level and difficulty), as the server sent it.</summary>
public class PlayerEnterData
{
	private Dictionary<string, Variant> _cnts = new Dictionary<string, Variant>();

	/// <summary>The counts of one level and difficulty; free_cnt is 0 until the server has told them.</summary>
	public Variant GetLevelCntInfo(uint tpid, int diff)
	{
		Variant info;
		if (!_cnts.TryGetValue(tpid + "_" + diff, out info))
		{
			info = new Variant();
			info["free_cnt"] = 0;
		}
		return info;
	}

	public void set_level_cnt(uint tpid, int diff, Variant info)
	{
		_cnts[tpid + "_" + diff] = info;
	}
}
