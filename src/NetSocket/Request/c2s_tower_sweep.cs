namespace NetSocket.Request
{
	/// <summary>
	/// The tower's sweep: op 1 sweeps the floors passed of a chapter (a reset, bought when none is
	/// left), op 2 claims the reward of the last sweep.
	/// </summary>
	[MessagePortal(10091)]
	public class c2s_tower_sweep : Protocol_base
	{
		public const ushort t_msg_type = 10091;
		public uint op;
		public uint chapter;

		public c2s_tower_sweep()
		{
			this.msg_type_ = 10091;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.op, 8);
			ms.write_uint(this.chapter, 16);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.op = buff.read_uint(8);
			this.chapter = buff.read_uint(16);
			return this;
		}
	}
}
