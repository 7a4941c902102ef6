namespace NetSocket.Request
{
	/// <summary>
	/// An arena opponent. Written and read inside the messages that carry it.
	/// </summary>
	public class msg_olarena_challenge
	{
		public uint id;
		public uint rank;
		public int combpt;
		public bool ismon;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(id, 32);
			ms.write_uint(rank, 32);
			ms.write_int(combpt, 32);
			ms.write_bool(ismon);
		}

		public void readbyte(BitsArray buff)
		{
			id = buff.read_uint(32);
			rank = buff.read_uint(32);
			combpt = buff.read_int(32);
			ismon = buff.read_bool();
		}
	}
}
