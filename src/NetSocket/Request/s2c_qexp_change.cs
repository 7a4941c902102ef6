namespace NetSocket.Request
{
	/// <summary>
	/// Skill points (qexp) gained or spent; the skill rows read them (RoleInfo.on_qexp_change).
	/// </summary>
	[MessagePortal(50401)]
	public class s2c_qexp_change : Protocol_base
	{
		public const ushort t_msg_type = 50401;
		public int add;

		public s2c_qexp_change()
		{
			this.msg_type_ = 50401;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_int(this.add, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.add = buff.read_int(32);
			return this;
		}
	}
}
