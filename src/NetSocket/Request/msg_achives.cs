namespace NetSocket.Request
{
	/// <summary>
	/// One title with its gain time. Written and read inside the messages that carry it.
	/// </summary>
	public class msg_achives
	{
		public uint id;
		public uint tm;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(id, 32);
			ms.write_uint(tm, 32);
		}

		public void readbyte(BitsArray buff)
		{
			id = buff.read_uint(32);
			tm = buff.read_uint(32);
		}
	}
}
