namespace NetSocket.Request
{
	/// <summary>
	/// Base of every message. A message's bytes are one BitsArray: 16 bits of msg_type_, then the
	/// fields its own writebyte/readbyte write and read, in one order for both.
	/// </summary>
	public class Protocol_base : Iclient_requst
	{
		public ushort msg_type_;

		/// <summary>
		/// The stream writebyte writes into (made new by the base writebyte).
		/// </summary>
		public BitsStream ms;

		public virtual byte[] writebyte()
		{
			ms = new BitsStream();
			ms.write_uint(msg_type_, 16);
			return ms.OutByte();
		}

		public virtual Iclient_requst readbyte(BitsArray buff)
		{
			msg_type_ = (ushort)buff.read_uint(16);
			return this;
		}

		/// <summary>
		/// A BitsArray that gives out the bytes written so far.
		/// </summary>
		public class BitsStream : BitsArray
		{
			public byte[] OutByte()
			{
				byte[] ret = new byte[get_byte_size()];
				System.Buffer.BlockCopy(byte_ary, 0, ret, 0, ret.Length);
				return ret;
			}
		}
	}
}
