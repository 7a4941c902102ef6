namespace NetSocket.Request
{
	/// <summary>
	/// Deposes the absent clan leader cid, paid with item tpid (the leader order).
	/// </summary>
	[MessagePortal(10217)]
	public class c2s_fire_clan_leader : Protocol_base
	{
		public const ushort t_msg_type = 10217;
		public uint cid;
		public uint tpid;

		public c2s_fire_clan_leader()
		{
			this.msg_type_ = 10217;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_uint(this.tpid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.tpid = buff.read_uint(32);
			return this;
		}
	}
}
