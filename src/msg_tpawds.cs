using System.Collections.Generic;

/// <summary>
/// The award items of an activity card type. Written and read inside the messages that carry it.
/// </summary>
public class msg_tpawds
{
	public List<msg_itm> itm;

	public void writebyte(BitsArray ms)
	{
		ms.write_uint(itm == null ? 0u : (uint)itm.Count, 16);
		for (int i = 0; itm != null && i < itm.Count; i++)
			itm[i].writebyte(ms);
	}

	public void readbyte(BitsArray buff)
	{
		itm = new List<msg_itm>();
		for (uint i = buff.read_uint(16); i > 0; i--)
		{
			msg_itm e = new msg_itm();
			e.readbyte(buff);
			itm.Add(e);
		}
	}
}
