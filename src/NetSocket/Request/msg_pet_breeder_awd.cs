namespace NetSocket.Request
{
	/// <summary>
	/// A pet breeder award and its state. Written and read inside the messages that carry it.
	/// </summary>
	public class msg_pet_breeder_awd
	{
		public uint level;
		public uint awd;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(level, 32);
			ms.write_uint(awd, 8);
		}

		public void readbyte(BitsArray buff)
		{
			level = buff.read_uint(32);
			awd = buff.read_uint(8);
		}
	}
}
