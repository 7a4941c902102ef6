/// <summary>
/// One entry of the shop's pages as OnlineShop copies it from the market config (sell, hot or
/// bndsell): the item (item_id, or tpid for bound-gold entries), its page and order, prices in
/// gold (yb) or bound gold (bndyb), the sale windows (stm/estm, dstm/destm, sl_stm/sl_estm in
/// seconds), stock and daily limit, and the badge and text shopItem shows.
/// </summary>
public class ShopItmsInfo
{
	public uint tpid;
	public uint item_id;
	public uint page;
	public uint idx;
	public uint yb;
	public uint bndyb;
	public uint cntleft;
	public uint pcnt;
	public uint stm;
	public uint estm;
	public uint dstm;
	public uint destm;
	public uint sl_stm;
	public uint sl_estm;
	public uint broadcast;
	public uint showeff;
	public uint daycanbuy;
	public string desc;
}
