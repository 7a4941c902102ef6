namespace NetSocket.Request
{
	/// <summary>
	/// An equipment piece and its forge level. Written and read inside the messages that carry it.
	/// </summary>
	public class msg_eqp
	{
		public uint id;
		public uint flvl;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(id, 32);
			ms.write_uint(flvl, 32);
		}

		public void readbyte(BitsArray buff)
		{
			id = buff.read_uint(32);
			flvl = buff.read_uint(32);
		}
	}
}
