using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads the client's tables (UTF-8 text, comma separated, the first line naming the columns)
/// into rows: each field marked [ColumnMapping("name")] takes the cell of that column.
/// A cell may be quoted ("a, b", with "" for a quote); an empty cell leaves the field's default;
/// columns no field maps are ignored, and fields whose column is missing keep their default.
/// Blank lines are skipped; a row whose cell does not read as its field's type is malformed:
/// it is logged and left out. Numbers use the invariant culture, a bool is 1/0 or true/false,
/// a Vector2 is "x|y".
/// </summary>
public static class CsvImporter
{
    public static T[] Parser<T>(byte[] bytes) where T : new()
    {
        List<T> rows = new List<T>();
        List<string[]> lines = ReadLines(bytes);
        if (lines.Count == 0)
            return rows.ToArray();

        string[] header = lines[0];
        FieldInfo[] columns = new FieldInfo[header.Length];
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            ColumnMappingAttribute mapping = (ColumnMappingAttribute)Attribute.GetCustomAttribute(field, typeof(ColumnMappingAttribute));
            if (mapping == null)
                continue;
            for (int c = 0; c < header.Length; c++)
            {
                if (header[c].Trim() == mapping.ColumnName)
                    columns[c] = field;
            }
        }

        for (int i = 1; i < lines.Count; i++)
        {
            string[] cells = lines[i];
            T row = new T();
            bool ok = true;
            for (int c = 0; c < cells.Length && c < columns.Length; c++)
            {
                if (columns[c] == null || cells[c].Length == 0)
                    continue;
                object value;
                if (!TryConvert(cells[c], columns[c].FieldType, out value))
                {
                    Debug.LogError("CsvImporter: " + typeof(T).Name + " row " + i + ": column " + header[c] + " cannot read \"" + cells[c] + "\"");
                    ok = false;
                    break;
                }
                columns[c].SetValue(row, value);
            }
            if (ok)
                rows.Add(row);
        }
        return rows.ToArray();
    }

    /// <summary>The shielded words: one a line, blank lines left out.</summary>
    public static string[] ParserShieldStrings(byte[] bytes)
    {
        List<string> words = new List<string>();
        foreach (string line in Decode(bytes).Split('\n'))
        {
            string word = line.Trim();
            if (word.Length > 0)
                words.Add(word);
        }
        return words.ToArray();
    }

    private static string Decode(byte[] bytes)
    {
        string text = Encoding.UTF8.GetString(bytes);
        if (text.Length > 0 && text[0] == '\uFEFF')
            text = text.Substring(1);
        return text;
    }

    // The non-blank lines, each split into its cells.
    private static List<string[]> ReadLines(byte[] bytes)
    {
        List<string[]> lines = new List<string[]>();
        foreach (string raw in Decode(bytes).Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            if (line.Trim().Length == 0)
                continue;
            List<string> cells = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else if (ch == '"')
                        quoted = false;
                    else
                        cell.Append(ch);
                }
                else if (ch == '"')
                    quoted = true;
                else if (ch == ',')
                {
                    cells.Add(cell.ToString());
                    cell.Length = 0;
                }
                else
                    cell.Append(ch);
            }
            cells.Add(cell.ToString());
            lines.Add(cells.ToArray());
        }
        return lines;
    }

    private static bool TryConvert(string cell, Type type, out object value)
    {
        value = null;
        CultureInfo inv = CultureInfo.InvariantCulture;
        if (type == typeof(string))
        {
            value = cell;
            return true;
        }
        string s = cell.Trim();
        if (type == typeof(bool))
        {
            if (s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase))
                value = true;
            else if (s == "0" || string.Equals(s, "false", StringComparison.OrdinalIgnoreCase))
                value = false;
            return value != null;
        }
        if (type == typeof(Vector2))
        {
            string[] xy = s.Split('|');
            float x, y;
            if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, inv, out x) || !float.TryParse(xy[1], NumberStyles.Float, inv, out y))
                return false;
            value = new Vector2(x, y);
            return true;
        }
        try
        {
            value = Convert.ChangeType(s, type, inv);
            return true;
        }
        catch (FormatException)
        {
            return false;
        }
        catch (OverflowException)
        {
            return false;
        }
    }
}
