using System;
using System.Collections.Generic;
using Cross;

/// <summary>
/// The game's application object: one instance (APP.Instance) holding the shared services, and
/// static helpers the screens use to build config-shaped data.
/// </summary>
public class APP
{
	private static APP _instance;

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
}
