using System;
using System.Collections.Generic;
using System.Text;
using Cross;
using LitJson;
using UnityEngine;

/// <summary>
/// Helpers the screens share to turn data into text: times, art-font numbers, quality colours,
/// award lists, JSON.
/// </summary>
public static partial class UIUtility
{
	/// <summary>
	/// Set when the player starts auto-play; the default AI state clears it, and with it its flags of
	/// potions being bought.
	/// </summary>
	public static bool beginAutoGame = false;

	/// <summary>
	/// A count of seconds as a clock: "01:02:03"; without withHour the hours are left out while
	/// they are 0 ("02:03").
	/// </summary>
	public static string get_time(uint sec, bool withHour = false)
	{
		uint h = sec / 3600;
		uint m = sec % 3600 / 60;
		uint s = sec % 60;
		if (withHour || h > 0)
			return h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
		return m.ToString("00") + ":" + s.ToString("00");
	}

	/// <summary>A date as "yyyy-MM-dd HH:mm".</summary>
	public static string strGetFormatTime(DateTime time)
	{
		return time.ToString("yyyy-MM-dd HH:mm");
	}

	/// <summary>The length of a text counting a character outside ASCII as 2, as the server limits board texts.</summary>
	public static int mbcs_length(string str)
	{
		int n = 0;
		for (int i = 0; i < str.Length; i++)
			n += str[i] < 128 ? 1 : 2;
		return n;
	}

	public static string ConvertToJSON(Dictionary<string, string> data)
	{
		return JsonMapper.ToJson(data);
	}

	/// <summary>Each character of a text written through an art-font tag: ("12", "[h{0}]") gives "[h1][h2]".</summary>
	public static string transToArtword(string str, string format = "[n{0}]")
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < str.Length; i++)
			sb.Append(string.Format(format, str[i]));
		return sb.ToString();
	}

	/// <summary>A number in an art font whose glyphs are named by a prefix: ("12", "z") gives "z1z2".</summary>
	public static string ConvertToSpecNum(string num, string prefix)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < num.Length; i++)
			sb.Append(prefix).Append(num[i]);
		return sb.ToString();
	}

	private static readonly string[] qualColors = { "[ffffff]", "[ffffff]", "[00ff00]", "[00a0ff]", "[c000ff]", "[ff8000]", "[ff0000]" };

	/// <summary>The colour tag of an item quality (1 white, 2 green, 3 blue, 4 purple, 5 orange, 6 red).</summary>
	public static string GetItemColorbyQual(int qual, bool forName = true)
	{
		if (qual < 0 || qual >= qualColors.Length)
			return qualColors[0];
		return qualColors[qual];
	}

	public static string GetItemColorbyQual(uint qual, bool forName = true)
	{
		return GetItemColorbyQual((int)qual, forName);
	}

	public static void SetActive(GameObject go, bool active)
	{
		if (go != null)
			go.SetActive(active);
	}

	/// <summary>
	/// An award (exp, gld, bndyb... amounts, and itm/eqp lists of items or item ids) as the list of
	/// single awards a bag slot shows: {"exp": n}, {"gld": n}, {"tpid": id, "cnt": n}...; zero amounts
	/// are left out.
	/// </summary>
	public static Variant GetAwardItems(Variant award)
	{
		Variant items = new Variant();
		items.setToArr();
		if (award == null)
			return items;
		foreach (string key in award.StrKeys)
		{
			Variant v = award[key];
			if (v == null)
				continue;
			if (key == "itm" || key == "eqp")
			{
				foreach (Variant it in v._arr)
				{
					if (it == null)
						continue;
					items.pushBack(it.isDct ? it : APP.createGroup("tpid", it._uint, "cnt", 1));
				}
			}
			else if (v.isInteger && v._long != 0)
			{
				items.pushBack(APP.createGroup(key, v));
			}
		}
		return items;
	}

	/// <summary>
	/// The combat points of a set of attributes: the sum of their values, each times its rate in
	/// rates when one is given there (a null rates counts every attribute once).
	/// </summary>
	public static int GetAttToCombpt(Dictionary<string, int> atts, Dictionary<string, float> rates)
	{
		float sum = 0;
		foreach (KeyValuePair<string, int> att in atts)
		{
			float rate = 1f;
			if (rates != null && rates.ContainsKey(att.Key))
				rate = rates[att.Key];
			sum += att.Value * rate;
		}
		return (int)sum;
	}

	/// <summary>
	/// The sprite that marks a chat channel: 2 horn, 3 nearby, 4 guild, 5 whisper, 6 system,
	/// 7 team, 10 world; null for another channel (the row keeps its sprite).
	/// </summary>
	public static string GetnamebyType(int tp)
	{
		switch (tp)
		{
			case 2: return "喇叭";
			case 3: return "附近";
			case 4: return "门派";
			case 5: return "私聊";
			case 6: return "系统";
			case 7: return "队伍";
			case 10: return "世界";
		}
		return null;
	}
}
