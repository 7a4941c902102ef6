using System.Collections.Generic;
using Cross;

/// <summary>
/// The auto-fight config (DataBase's aiConfig XML): the potions auto fight uses, in the order it
/// tries them, as comma lists in &lt;potion hp="..." mp="..."/&gt;.
/// </summary>
public class ClientAIConf
{
	public List<uint> hpRecItms = new List<uint>();
	public List<uint> mpRecItms = new List<uint>();

	public void _loadConifg(byte[] data)
	{
		Variant potion = ConfigBuilder.Xml(data)["potion"];
		hpRecItms = ids(potion == null ? null : potion["hp"]);
		mpRecItms = ids(potion == null ? null : potion["mp"]);
	}

	private static List<uint> ids(Variant list)
	{
		List<uint> r = new List<uint>();
		if (list == null)
			return r;
		foreach (string s in list._str.split(","))
		{
			if (s.Length > 0)
				r.Add(s.ToUint());
		}
		return r;
	}
}
