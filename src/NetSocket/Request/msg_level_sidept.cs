namespace NetSocket.Request
{
	/// <summary>
	/// Points of a level side. Written and read inside the messages that carry it.
	/// </summary>
	public class msg_level_sidept
	{
		public uint sideid;
		public uint pt;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(sideid, 8);
			ms.write_uint(pt, 32);
		}

		public void readbyte(BitsArray buff)
		{
			sideid = buff.read_uint(8);
			pt = buff.read_uint(32);
		}
	}
}
