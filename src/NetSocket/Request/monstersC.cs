namespace NetSocket.Request
{
	/// <summary>
	/// A monster entering view. Written and read inside the messages that carry it.
	/// </summary>
	public class monstersC
	{
		public uint mid;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(mid, 32);
		}

		public void readbyte(BitsArray buff)
		{
			mid = buff.read_uint(32);
		}
	}
}
