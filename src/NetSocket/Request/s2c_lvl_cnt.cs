namespace NetSocket.Request
{
	/// <summary>
	/// The entries of level ltpid the player has left today, how many more may be bought, and the
	/// player's best score (stars) in it.
	/// </summary>
	[MessagePortal(50063)]
	public class s2c_lvl_cnt : Protocol_base
	{
		public const ushort t_msg_type = 50063;
		public uint ltpid;
		public int residue;
		public int canbuy;
		public uint score;

		public s2c_lvl_cnt()
		{
			this.msg_type_ = 50063;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.ltpid, 32);
			ms.write_int(this.residue, 16);
			ms.write_int(this.canbuy, 16);
			ms.write_uint(this.score, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ltpid = buff.read_uint(32);
			this.residue = buff.read_int(16);
			this.canbuy = buff.read_int(16);
			this.score = buff.read_uint(8);
			return this;
		}
	}
}
