using System.Collections.Generic;
using NetSocket.Request;

/// <summary>
/// The compose (crafting) screen; other screens craft through its itm_merge.
/// </summary>
public class ComposePanel : PadBase
{
	/// <summary>
	/// Crafts recipe from the items listed (checked counts); the merge request itself is not
	/// among the protocol types the files name, so it is not sent.
	/// </summary>
	public void itm_merge(uint recipe, List<msg_modcnts> eqpChks, List<msg_modcnts> itmChks, List<msg_modcnts> gemChks, int count)
	{
	}
}
