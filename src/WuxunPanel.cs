using System.Collections.Generic;

/// <summary>
/// The martial-rank (wuxun) screen; it also turns attribute tables into the rows its lists show.
/// </summary>
public class WuxunPanel : PadBase
{
	/// <summary>
	/// One row an attribute: its name (the att_name text of its key: atk_in_add...) and value.
	/// </summary>
	public List<ArrDescr> getAtt(Dictionary<string, int> atts)
	{
		List<ArrDescr> rows = new List<ArrDescr>();
		int index = 0;
		foreach (KeyValuePair<string, int> pair in atts)
		{
			ArrDescr row = new ArrDescr();
			row.str = SystemManager.database.GetLanguagePark("att_name", pair.Key);
			row.str2 = pair.Value.ToString();
			row.index = index++;
			rows.Add(row);
		}
		return rows;
	}
}
