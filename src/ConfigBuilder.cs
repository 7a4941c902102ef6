using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Cross;
using Ionic.Zlib;
using NetSocket;

/// <summary>
/// Reads the configs' plain-text form (XML) into a Variant tree and builds the server configs'
/// .cxml layout from it: the tree written by MsgStream.WriteVariant, then zlib-compressed.
/// The client configs read their XML through Xml; the Svr*Config classes read a .cxml through
/// Cxml; the server stand-in serves what BuildCxml makes from data/server/.
/// XML to Variant: an element is a dictionary of its attributes (whole numbers read as numbers,
/// the rest as text); its child elements go under their name, one child as itself and repeated
/// ones as an array in document order; an element with neither attributes nor children is its
/// text.
/// </summary>
public static class ConfigBuilder
{
	public static Variant Xml(byte[] xml)
	{
		XmlDocument doc = new XmlDocument();
		using (MemoryStream ms = new MemoryStream(xml))
		{
			doc.Load(ms);
		}
		return Element(doc.DocumentElement);
	}

	private static Variant Element(XmlElement e)
	{
		bool hasChildren = false;
		foreach (XmlNode n in e.ChildNodes)
		{
			if (n is XmlElement)
				hasChildren = true;
		}
		if (e.Attributes.Count == 0 && !hasChildren)
			return Scalar(e.InnerText);
		Variant v = new Variant();
		v.setToDct();
		foreach (XmlAttribute a in e.Attributes)
			v[a.Name] = Scalar(a.Value);
		foreach (XmlNode n in e.ChildNodes)
		{
			XmlElement c = n as XmlElement;
			if (c == null)
				continue;
			Variant child = Element(c);
			Variant had = v[c.Name];
			if (had == null)
				v[c.Name] = child;
			else if (had.isArr)
				had.pushBack(child);
			else
			{
				Variant arr = new Variant();
				arr.pushBack(had);
				arr.pushBack(child);
				v[c.Name] = arr;
			}
		}
		return v;
	}

	private static Variant Scalar(string s)
	{
		long l;
		if (long.TryParse(s, out l) && l.ToString() == s)
			return l;
		return s;
	}

	/// <summary>The .cxml bytes of a config given in XML.</summary>
	public static byte[] BuildCxml(byte[] xml)
	{
		MsgStream ms = new MsgStream();
		ms.WriteVariant(Xml(xml));
		return ZlibStream.CompressBuffer(ms.ToArray());
	}

	/// <summary>The config tree a .cxml holds.</summary>
	public static Variant Cxml(byte[] data)
	{
		byte[] raw = ZlibStream.UncompressBuffer(data);
		MsgStream ms = new MsgStream();
		Variant v = null;
		ms.ReadVariant(raw, ref v);
		ms.Dispose();
		return v;
	}

	/// <summary>The entries of a list (or single entry) keyed by an attribute: an int-keyed dictionary, the first entry of a key kept.</summary>
	public static Variant Index(Variant list, string key)
	{
		Variant r = new Variant();
		r.setToIntkeyDct();
		if (list == null)
			return r;
		foreach (Variant e in list._arr)
		{
			if (e != null && e.ContainsKey(key) && !r.ContainsKey(e[key]._int))
				r[e[key]._int] = e;
		}
		return r;
	}

	/// <summary>
	/// The map list (config/maps.cxml) SvrMapConfig.LoadMapsConfig reads, from the maps source
	/// (&lt;map id name&gt; with &lt;link goto&gt; and &lt;npc id x y&gt; children): the map count,
	/// then per map its id, name, linked map ids and NPCs.
	/// </summary>
	public static byte[] BuildMaps(byte[] xml)
	{
		List<Variant> maps = Xml(xml)["map"]._arr;
		MsgStream ms = new MsgStream();
		ms.Write((ushort)maps.Count);
		foreach (Variant m in maps)
		{
			ms.Write((ushort)m["id"]._int);
			ms.WriteStr(m["name"]._str);
			List<Variant> links = children(m, "link");
			ms.Write((ushort)links.Count);
			foreach (Variant l in links)
				ms.Write((ushort)l["goto"]._int);
			List<Variant> npcs = children(m, "npc");
			ms.Write((ushort)npcs.Count);
			foreach (Variant n in npcs)
			{
				ms.Write((ushort)n["id"]._int);
				ms.Write((short)n["x"]._int);
				ms.Write((short)n["y"]._int);
			}
		}
		return ZlibStream.CompressBuffer(ms.ToArray());
	}

	/// <summary>
	/// One map's file (mapN.cxml) SvrMapConfig.LoadMapConfig reads, from its &lt;map&gt; in the maps
	/// source: the header (id, tile_size, width, height, tile_set, pk, name), the links, NPCs,
	/// items, effects and monsters, each a count and its records, then the grid cells (the
	/// comma list of &lt;grid&gt;). Null for a map the source does not have.
	/// </summary>
	public static byte[] BuildMap(byte[] xml, int id)
	{
		Variant m = Find(Xml(xml)["map"], "id", id);
		if (m == null)
			return null;
		MsgStream ms = new MsgStream();
		ms.Write((ushort)id);
		ms.Write((ushort)m["tile_size"]._int);
		ms.Write((ushort)m["width"]._int);
		ms.Write((ushort)m["height"]._int);
		ms.Write((ushort)m["tile_set"]._int);
		ms.Write((byte)m["pk"]._int);
		ms.WriteStr(m["name"]._str);
		List<Variant> list = children(m, "link");
		ms.Write((ushort)list.Count);
		foreach (Variant l in list)
		{
			ms.Write((ushort)l["goto"]._int);
			ms.Write((ushort)l["x"]._int);
			ms.Write((ushort)l["y"]._int);
			ms.Write((ushort)l["to_x"]._int);
			ms.Write((ushort)l["to_y"]._int);
		}
		list = children(m, "npc");
		ms.Write((ushort)list.Count);
		foreach (Variant n in list)
		{
			ms.Write((ushort)n["id"]._int);
			ms.Write((ushort)n["x"]._int);
			ms.Write((ushort)n["y"]._int);
			ms.Write((ushort)n["nr"]._int);
		}
		list = children(m, "item");
		ms.Write((ushort)list.Count);
		foreach (Variant it in list)
		{
			ms.Write((ushort)it["iid"]._int);
			ms.Write((short)it["x"]._int);
			ms.Write((short)it["y"]._int);
			ms.Write((byte)it["r"]._int);
			ms.Write((byte)it["order"]._int);
			ms.Write((short)it["zorder"]._int);
			ms.Write((byte)it["blendMode"]._int);
		}
		list = children(m, "effect");
		ms.Write((ushort)list.Count);
		foreach (Variant e in list)
		{
			ms.Write((short)e["x"]._int);
			ms.Write((short)e["y"]._int);
			ms.Write((byte)e["r"]._int);
			ms.Write((byte)e["order"]._int);
			ms.Write((short)e["zorder"]._int);
			ms.Write((byte)e["blendMode"]._int);
			ms.WriteStr(e["obj"]._str);
		}
		list = children(m, "mon");
		ms.Write((ushort)list.Count);
		foreach (Variant mon in list)
		{
			ms.Write((ushort)mon["mid"]._int);
			ms.Write((short)mon["x"]._int);
			ms.Write((short)mon["y"]._int);
		}
		if (m["grid"] != null)
		{
			foreach (string cell in m["grid"]._str.Split(','))
				ms.Write((ushort)cell.Trim().ToInt());
		}
		return ZlibStream.CompressBuffer(ms.ToArray());
	}

	private static List<Variant> children(Variant e, string name)
	{
		return e[name] == null ? new List<Variant>() : e[name]._arr;
	}

	/// <summary>The first entry of a list whose attribute has this value, or null.</summary>
	public static Variant Find(Variant list, string key, long value)
	{
		if (list == null)
			return null;
		foreach (Variant e in list._arr)
		{
			if (e != null && e.ContainsKey(key) && e[key]._long == value)
				return e;
		}
		return null;
	}
}
