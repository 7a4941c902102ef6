/*
 * Plain data records: Nobdata holds levels, points, star and attribute lists, and ArrDescr holds
 * two strings and an index.
 */
using System.Collections.Generic;

public class Nobdata
{
	public int index;
	public int lvl;
	public int needlvl;
	public int nobpt;
	public int star;
	public List<ArrDescr> atts;
	public int Combpt;
	public List<ArrDescr> nextatts;
	public string prestige = string.Empty;
}

public class ArrDescr
{
	public string str;
	public string str2;
	public int index;
}
