using System;
using System.Collections.Generic;
using Cross;
using UnityEngine;

/// <summary>
/// The game's application object: one instance (APP.Instance) holding the shared services, and
/// static helpers the screens use to build config-shaped data.
/// </summary>
public class APP
{
	private static APP _instance;

	/// <summary>Millisecond and frame timers of the screens; ticked every frame with the TimerHeap.</summary>
	public TimerManager timer = new TimerManager();

	private APP()
	{
		Mogo.Util.TimerHeap.StartDriver();
	}

	public static APP Instance
	{
		get
		{
			if (_instance == null)
				_instance = new APP();
			return _instance;
		}
	}

	/// <summary>
	/// Builds a dictionary Variant from key/value pairs: createGroup("tpid", 12, "cnt", 3).
	/// A value that is already a Variant is kept as it is (not copied).
	/// </summary>
	public static Variant createGroup(params object[] args)
	{
		Variant group = new Variant();
		group.setToDct();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			group[args[i].ToString()] = toVariant(args[i + 1]);
		}
		return group;
	}

	private static Variant toVariant(object o)
	{
		if (o == null)
			return null;
		if (o is Variant)
			return (Variant)o;
		if (o is int)
			return (int)o;
		if (o is uint)
			return (uint)o;
		if (o is long)
			return (long)o;
		if (o is bool)
			return (bool)o;
		if (o is float)
			return (float)o;
		if (o is double)
			return (double)o;
		if (o is string)
			return (string)o;
		if (o is List<Variant>)
			return (List<Variant>)o;
		if (o is Enum || o is IConvertible)
			return Convert.ToInt64(o);
		return o.ToString();
	}

	/// <summary>
	/// A server position (x, z in centimetres, as the move messages carry them) in scene units:
	/// x and z divided by 100, y kept.
	/// </summary>
	public static Vector3 GetGamePos(Vector3 serverPos)
	{
		return new Vector3(serverPos.x / 100f, serverPos.y, serverPos.z / 100f);
	}

	/// <summary>Gives an object and every object under it the tag.</summary>
	public static void SetChildTag(Transform root, string tag)
	{
		root.gameObject.tag = tag;
		for (int i = 0; i < root.childCount; i++)
			SetChildTag(root.GetChild(i), tag);
	}

	/// <summary>
	/// A config's time checks as ConfigUtility.check_tm reads them: always a list of entries
	/// (a single entry read from one XML element becomes a list of one).
	/// </summary>
	public Variant TransTmchks(Variant tmchks)
	{
		Variant list = new Variant();
		list.setToArr();
		List<Variant> entries = tmchks._arr;
		for (int i = 0; i < entries.Count; i++)
			list.pushBack(entries[i]);
		return list;
	}
}
