using Cross;

/// <summary>How many times the player may still enter each level, as the server sent it (s2c_lvl_cnt, kept by levelData).</summary>
public class PlayerEnterData
{
	/// <summary>
	/// The counts of one level: free_cnt the free entries left today, cnt the paid entries that may
	/// still be bought. The server counts per level, so every difficulty reads the same; both are 0
	/// until it has told them.
	/// </summary>
	public Variant GetLevelCntInfo(uint tpid, int diff)
	{
		Variant info = new Variant();
		info["free_cnt"] = GameDataManager.levelData.get_lvl_residue_cnt(tpid);
		info["cnt"] = GameDataManager.levelData.GetCanBuyCnt(tpid);
		return info;
	}
}
