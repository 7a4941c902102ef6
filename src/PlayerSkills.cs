using System.Collections.Generic;

/// <summary>The skill side of the player: what raising a skill or a skill book one level needs.</summary>
public class PlayerSkills
{
	/// <summary>One item a level-up takes, and how many.</summary>
	public class NeedItem
	{
		public uint upitm;
		public uint upitmcnt;
	}

	/// <summary>
	/// What the next level needs: player level (plv) and skill points (qexp) for a skill; level
	/// (up_level), skill exp (up_skexp), gold and items (none: null) for a book.
	/// </summary>
	public class MultiNeed
	{
		public uint plv;
		public uint qexp;
		public uint up_level;
		public uint up_skexp;
		public uint gld_cost;
		public List<NeedItem> needItm;
	}
}
