namespace NetSocket.Request
{
	/// <summary>
	/// A thing was collected in level ltpid: how many the player has collected there.
	/// </summary>
	[MessagePortal(50057)]
	public class s2c_collect_res : Protocol_base
	{
		public const ushort t_msg_type = 50057;
		public uint ltpid;
		public uint collect_cnt;

		public s2c_collect_res()
		{
			this.msg_type_ = 50057;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.ltpid, 32);
			ms.write_uint(this.collect_cnt, 16);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ltpid = buff.read_uint(32);
			this.collect_cnt = buff.read_uint(16);
			return this;
		}
	}
}
