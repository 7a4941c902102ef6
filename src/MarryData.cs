using System.Collections.Generic;

/// <summary>The player's marriage: the rings worn (marryeqp) and the couple's requests.</summary>
public class MarryData
{
	public List<EquipInfo> marryeqp = new List<EquipInfo>();

	public void set_marryeqp(List<EquipInfo> eqp)
	{
		marryeqp = eqp != null ? eqp : new List<EquipInfo>();
	}

	public void ChangeRing(uint id)
	{
	}

	public void LoversInteract(uint id)
	{
	}
}
