namespace NetSocket.Request
{
	/// <summary>
	/// A sprite (iid) was hit or healed: its hp change, for the Health of that sprite.
	/// </summary>
	[MessagePortal(50043)]
	public class s2c_hp_change : Protocol_base
	{
		public const ushort t_msg_type = 50043;
		public uint iid;
		public msg_hpchange hpchange;

		public s2c_hp_change()
		{
			this.msg_type_ = 50043;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.iid, 32);
			this.hpchange.writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.iid = buff.read_uint(32);
			this.hpchange = new msg_hpchange();
			this.hpchange.readbyte(buff);
			return this;
		}
	}
}
