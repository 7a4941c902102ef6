using System.Collections.Generic;
using Cross;

/// <summary>
/// The auto-fight config (DataBase's aiConfig XML): the potions auto fight uses, in the order it
/// tries them, as comma lists in &lt;potion hp="..." mp="..."/&gt;.
/// </summary>
public class ClientAIConf
{
	public List<int> hpRecItms = new List<int>();
	public List<int> mpRecItms = new List<int>();

	public void _loadConifg(byte[] data)
	{
		Variant potion = ConfigBuilder.Xml(data)["potion"];
		hpRecItms = ids(potion == null ? null : potion["hp"]);
		mpRecItms = ids(potion == null ? null : potion["mp"]);
	}

	private static List<int> ids(Variant list)
	{
		List<int> r = new List<int>();
		if (list == null)
			return r;
		foreach (string s in list._str.split(","))
		{
			if (s.Length > 0)
				r.Add(s.ToInt());
		}
		return r;
	}
}
