using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>String, array and list helpers the scripts call as extension methods.</summary>
public static class ExtensionMethods
{
	/// <summary>Splits at every occurrence of the separator text; "" gives one empty part.</summary>
	public static string[] split(this string str, string separator)
	{
		return str.Split(new string[] { separator }, StringSplitOptions.None);
	}

	/// <summary>The number the text holds, or 0 when it holds none.</summary>
	public static uint ToUint(this string str)
	{
		uint v;
		uint.TryParse(str, out v);
		return v;
	}

	public static int ToInt(this string str)
	{
		int v;
		int.TryParse(str, out v);
		return v;
	}

	public static bool IsNullOrEmpty(this string str)
	{
		return string.IsNullOrEmpty(str);
	}

	/// <summary>A table text with its written "\n" marks turned into line breaks.</summary>
	public static string GetCarrString(this string str)
	{
		return str.Replace("\\n", "\n");
	}

	/// <summary>The first element, or null for an empty array.</summary>
	public static string shift(this string[] arr)
	{
		return arr.Length > 0 ? arr[0] : null;
	}

	public static void Push<T>(this List<T> list, T item)
	{
		list.Add(item);
	}

	/// <summary>Removes and returns the last element (default for an empty list).</summary>
	public static T Pop<T>(this List<T> list)
	{
		if (list.Count == 0)
			return default(T);
		T item = list[list.Count - 1];
		list.RemoveAt(list.Count - 1);
		return item;
	}

	/// <summary>
	/// The number in Chinese numerals, as levels are written: 3 "三", 10 "十", 12 "十二", 20 "二十",
	/// 105 "一百零五"; from 10000 on, digits.
	/// </summary>
	public static string ToChinese(this uint n)
	{
		const string digits = "零一二三四五六七八九";
		const string units = "个十百千";
		if (n == 0 || n >= 10000)
			return n == 0 ? "零" : n.ToString();
		string text = n.ToString();
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		bool zero = false;
		for (int i = 0; i < text.Length; i++)
		{
			int d = text[i] - '0';
			int unit = text.Length - 1 - i;
			if (d == 0)
			{
				zero = true;
				continue;
			}
			if (zero)
				sb.Append(digits[0]);
			zero = false;
			// Ten to nineteen are written without the leading one.
			if (!(d == 1 && unit == 1 && i == 0))
				sb.Append(digits[d]);
			if (unit > 0)
				sb.Append(units[unit]);
		}
		return sb.ToString();
	}

	/// <summary>The first object named name under go, at any depth (searched level by level); null if none.</summary>
	public static Transform FindByTrans(this GameObject go, string name)
	{
		List<Transform> level = new List<Transform>();
		level.Add(go.transform);
		while (level.Count > 0)
		{
			List<Transform> next = new List<Transform>();
			for (int i = 0; i < level.Count; i++)
			{
				for (int c = 0; c < level[i].childCount; c++)
				{
					Transform child = level[i].GetChild(c);
					if (child.name == name)
						return child;
					next.Add(child);
				}
			}
			level = next;
		}
		return null;
	}
}
