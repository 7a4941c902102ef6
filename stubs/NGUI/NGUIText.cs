// Stands in for NGUI's NGUIText: the text printer's settings, reduced to an approximate layout
// (half a font size per ASCII character, a full one for others, a line per font size), with
// NGUI's [RRGGBB]/[-]/[b]... colour and style symbols taking no room.
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUIText
{
	public static int fontSize = 16;
	public static float rectWidth = 1000000f;

	static Regex mSymbol = new Regex(@"\G\[(?:[0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?|-|/?[bius]|/?su[bp]|/?c|url=[^\]]*|/url)\]");

	static int SymbolLength(string text, int i)
	{
		if (text[i] != '[') return 0;
		Match m = mSymbol.Match(text, i);
		return m.Success ? m.Length : 0;
	}

	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int i = 0; i < text.Length; i++)
		{
			int n = SymbolLength(text, i);
			if (n > 0) i += n - 1;
			else sb.Append(text[i]);
		}
		return sb.ToString();
	}

	// Lays the text out line by line, adding each printed character's left/middle point and index
	// when lists are given; returns the printed size.
	static Vector2 Layout(string text, BetterList<Vector3> verts, BetterList<int> indices)
	{
		float x = 0f, y = 0f, maxX = 0f;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '\n') { x = 0f; y += fontSize; continue; }
			int n = SymbolLength(text, i);
			if (n > 0) { i += n - 1; continue; }
			float w = (c < 128 ? 0.5f : 1f) * fontSize;
			if (x > 0f && x + w > rectWidth) { x = 0f; y += fontSize; }
			if (verts != null) { verts.Add(new Vector3(x, -y - fontSize * 0.5f, 0f)); indices.Add(i); }
			x += w;
			if (x > maxX) maxX = x;
		}
		return new Vector2(maxX, text.Length == 0 ? 0f : y + fontSize);
	}

	public static Vector2 CalculatePrintedSize(string text) { return Layout(text, null, null); }

	public static void PrintApproximateCharacterPositions(string text, BetterList<Vector3> verts, BetterList<int> indices)
	{
		Layout(text, verts, indices);
	}
}
