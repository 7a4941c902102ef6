namespace NetSocket.Request
{
	/// <summary>
	/// A bundle already bought: its product id and count. Written and read inside the messages that carry it.
	/// </summary>
	public class msg_sell_data
	{
		public string id;
		public uint cnt;

		public void writebyte(BitsArray ms)
		{
			ms.write_str(id == null ? string.Empty : id);
			ms.write_uint(cnt, 32);
		}

		public void readbyte(BitsArray buff)
		{
			id = buff.read_str();
			cnt = buff.read_uint(32);
		}
	}
}
