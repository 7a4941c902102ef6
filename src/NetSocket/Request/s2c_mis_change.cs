namespace NetSocket.Request
{
	/// <summary>
	/// A mission was accepted or made progress (its goal count cnt, done when all goals are met),
	/// or was finished (fin).
	/// </summary>
	[MessagePortal(50045)]
	public class s2c_mis_change : Protocol_base
	{
		public const ushort t_msg_type = 50045;
		public uint misid;
		public bool fin;
		public uint cnt;
		public bool done;

		public s2c_mis_change()
		{
			this.msg_type_ = 50045;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.misid, 32);
			ms.write_bool(this.fin);
			ms.write_uint(this.cnt, 16);
			ms.write_bool(this.done);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.misid = buff.read_uint(32);
			this.fin = buff.read_bool();
			this.cnt = buff.read_uint(16);
			this.done = buff.read_bool();
			return this;
		}
	}
}
