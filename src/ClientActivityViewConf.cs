using System.Collections.Generic;
using Cross;

/// <summary>
/// The activity list config (DataBase's activityConfig XML): &lt;act&gt; entries, each with an id,
/// a display position (pos), and either the day of the week it runs (day, 0 = Sunday) or the
/// world level from which it shows (worldlvl).
/// </summary>
public class ClientActivityViewConf
{
	private List<Variant> _acts = new List<Variant>();

	public void _loadConifg(byte[] data)
	{
		Variant conf = ConfigBuilder.Xml(data);
		_acts = conf["act"] == null ? new List<Variant>() : conf["act"]._arr;
	}

	public Variant GetActInfoById(int id)
	{
		for (int i = 0; i < _acts.Count; i++)
		{
			if (_acts[i]["id"]._int == id)
				return _acts[i];
		}
		return null;
	}

	/// <summary>The activities of a day of the week.</summary>
	public List<Variant> get_day_data(int day)
	{
		List<Variant> r = new List<Variant>();
		for (int i = 0; i < _acts.Count; i++)
		{
			if (_acts[i].ContainsKey("day") && _acts[i]["day"]._int == day)
				r.Add(_acts[i]);
		}
		return r;
	}

	/// <summary>The activities shown from a world level, for a world level at or above it.</summary>
	public List<Variant> get_worldlvl_data(int worldlvl)
	{
		List<Variant> r = new List<Variant>();
		for (int i = 0; i < _acts.Count; i++)
		{
			if (_acts[i].ContainsKey("worldlvl") && _acts[i]["worldlvl"]._int <= worldlvl)
				r.Add(_acts[i]);
		}
		return r;
	}

	/// <summary>Whether a is listed before b (a smaller pos).</summary>
	public bool compare_pos(Variant a, Variant b)
	{
		return a["pos"]._int < b["pos"]._int;
	}
}
