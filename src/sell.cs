/// <summary>
/// One item of a market channel (item_can_buy): the item, its page and order, its price in gold
/// or bound gold, and the daily limit, as the market config writes them.
/// </summary>
public class sell
{
	public uint item_id;
	public uint tpid;
	public uint page;
	public uint idx;
	public uint yb;
	public uint bndyb;
	public uint daycanbuy;
}
