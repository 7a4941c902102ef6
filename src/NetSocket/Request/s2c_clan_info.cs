namespace NetSocket.Request
{
	/// <summary>
	/// The player's clan (its level and points) and the player's own standing in it.
	/// </summary>
	[MessagePortal(50051)]
	public class s2c_clan_info : Protocol_base
	{
		public const ushort t_msg_type = 50051;
		public clan_base_info info;
		public self_clan_infoC self;

		public s2c_clan_info()
		{
			this.msg_type_ = 50051;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			this.info.writebyte(ms);
			this.self.writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.info = new clan_base_info();
			this.info.readbyte(buff);
			this.self = new self_clan_infoC();
			this.self.readbyte(buff);
			return this;
		}
	}
}
