namespace NetSocket.Request
{
	/// <summary>
	/// Team ready check and teleport reply, by tp: 1 the leader started a ready check, 2 member cid
	/// is ready, 3 the check ended (res: all ready, the leader enters; else cancelled), 4 where
	/// teammate cid is (map_id, x, y).
	/// </summary>
	[MessagePortal(50009)]
	public class s2c_create_team_res : Protocol_base
	{
		public const ushort t_msg_type = 50009;
		public uint tp;
		public bool res;
		public uint cid;
		public uint map_id;
		public uint x;
		public uint y;

		public s2c_create_team_res()
		{
			this.msg_type_ = 50009;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 8);
			ms.write_bool(this.res);
			ms.write_uint(this.cid, 32);
			ms.write_uint(this.map_id, 32);
			ms.write_uint(this.x, 32);
			ms.write_uint(this.y, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(8);
			this.res = buff.read_bool();
			this.cid = buff.read_uint(32);
			this.map_id = buff.read_uint(32);
			this.x = buff.read_uint(32);
			this.y = buff.read_uint(32);
			return this;
		}
	}
}
