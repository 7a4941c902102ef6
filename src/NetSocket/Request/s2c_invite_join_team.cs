namespace NetSocket.Request
{
	/// <summary>
	/// Team invitation from player cid to team tid (c2s_join_team with tid accepts it).
	/// </summary>
	[MessagePortal(50018)]
	public class s2c_invite_join_team : Protocol_base
	{
		public const ushort t_msg_type = 50018;
		public uint cid;
		public string name;
		public uint tid;

		public s2c_invite_join_team()
		{
			this.msg_type_ = 50018;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			ms.write_str(this.name == null ? string.Empty : this.name);
			ms.write_uint(this.tid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.name = buff.read_str();
			this.tid = buff.read_uint(32);
			return this;
		}
	}
}
