namespace NetSocket.Request
{
	/// <summary>
	/// The cid of the player named name (0: nobody has that name).
	/// </summary>
	[MessagePortal(50341)]
	public class s2c_query_cid_by_name_res : Protocol_base
	{
		public const ushort t_msg_type = 50341;
		public string name;
		public uint cid;

		public s2c_query_cid_by_name_res()
		{
			this.msg_type_ = 50341;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_str(this.name);
			ms.write_uint(this.cid, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.name = buff.read_str();
			this.cid = buff.read_uint(32);
			return this;
		}
	}
}
