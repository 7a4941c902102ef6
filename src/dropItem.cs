using NetSocket.Request;

/// <summary>
/// One dropped item on the map. Written and read inside the messages that carry it.
/// </summary>
public class dropItem
{
	public uint dpid;
	public uint x;
	public uint y;
	public goldC gold;
	public msg_itm itm;
	public EquipInfo eqp;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(dpid, 32);
		ms.write_uint(x, 32);
		ms.write_uint(y, 32);
		ms.write_bool(gold != null);
		if (gold != null)
			gold.writebyte(ms);
		ms.write_bool(itm != null);
		if (itm != null)
			itm.writebyte(ms);
		Item.writeOne(ms, eqp);
	}

	public void readbyte(BitsArray buff)
	{
		dpid = buff.read_uint(32);
		x = buff.read_uint(32);
		y = buff.read_uint(32);
		gold = null;
		if (buff.read_bool())
		{
			gold = new goldC();
			gold.readbyte(buff);
		}
		itm = null;
		if (buff.read_bool())
		{
			itm = new msg_itm();
			itm.readbyte(buff);
		}
		eqp = Item.readOne<EquipInfo>(buff);
	}
}
