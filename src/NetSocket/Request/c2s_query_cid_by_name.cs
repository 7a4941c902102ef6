namespace NetSocket.Request
{
	/// <summary>
	/// Asks for the cid of the player named name (exact: the name as typed, else letter case aside);
	/// answered by s2c_query_cid_by_name_res.
	/// </summary>
	[MessagePortal(10341)]
	public class c2s_query_cid_by_name : Protocol_base
	{
		public const ushort t_msg_type = 10341;
		public string name;
		public bool exact;

		public c2s_query_cid_by_name()
		{
			this.msg_type_ = 10341;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_str(this.name);
			ms.write_bool(this.exact);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.name = buff.read_str();
			this.exact = buff.read_bool();
			return this;
		}
	}
}
