namespace NetSocket.Request
{
	/// <summary>
	/// Chat text msg on channel tp.
	/// </summary>
	[MessagePortal(10011)]
	public class c2s_chat_msg : Protocol_base
	{
		public const ushort t_msg_type = 10011;
		public uint tp;
		public string msg;
		/// <summary>A private line's target (tp 5): its cid, else 0 and its name.</summary>
		public uint to;
		public string name;

		public c2s_chat_msg()
		{
			this.msg_type_ = 10011;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 8);
			ms.write_str(this.msg == null ? string.Empty : this.msg);
			ms.write_uint(this.to, 32);
			ms.write_str(this.name == null ? string.Empty : this.name);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(8);
			this.msg = buff.read_str();
			this.to = buff.read_uint(32);
			this.name = buff.read_str();
			return this;
		}
	}
}
