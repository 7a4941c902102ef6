namespace NetSocket.Request
{
	/// <summary>
	/// An education (trial) equipment piece. Written and read inside the messages that carry it.
	/// </summary>
	public class msg_edu
	{
		public uint id;
		public uint line;
		public bool is_active;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(id, 32);
			ms.write_uint(line, 32);
			ms.write_bool(is_active);
		}

		public void readbyte(BitsArray buff)
		{
			id = buff.read_uint(32);
			line = buff.read_uint(32);
			is_active = buff.read_bool();
		}
	}
}
