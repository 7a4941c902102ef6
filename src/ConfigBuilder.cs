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
}
