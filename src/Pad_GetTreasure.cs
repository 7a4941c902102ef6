using System.Collections.Generic;
using Cross;
using UnityEngine;

/// <summary>
/// The treasure-hunt (neutral map) screen: the bosses of the map with their respawn state and the
/// drops of the map. OpenType/SmallType choose the page it opens on.
/// </summary>
public class Pad_GetTreasure : PadBase
{
	public int OpenType = 1;
	public int SmallType = 1;
	public UIToggle[] pageToggles = new UIToggle[0];

	/// <summary>
	/// Boss rows of the neutral map (mid, x, y), at most four.
	/// </summary>
	public List<Variant> monsterArr = new List<Variant>();

	/// <summary>
	/// Drops of the neutral map (rows with "id").
	/// </summary>
	public Variant NeutralMapDownData = new Variant();

	protected override void OnEnable()
	{
		base.OnEnable();
		for (int i = 0; i < pageToggles.Length; i++)
		{
			pageToggles[i].Set(i + 1 == OpenType);
		}
	}

	/// <summary>
	/// The world-boss record of a boss (its respawn time), null when none is known.
	/// </summary>
	public WorldBossData.BossInfo GetBossReviveTime(uint mid)
	{
		return GameDataManager.worldboss.GetCurMapBoss(mid);
	}
}
