namespace NetSocket.Request
{
	/// <summary>
	/// An arena (ladder) request, by op: 1 the player's own standing, 2 the opponents, 3 challenge
	/// the player at rank (sprite id), 4 clear the cooldown, 5 the fight log, 6 the daily rank award,
	/// 7 buy cnt more challenges.
	/// </summary>
	[MessagePortal(10050)]
	public class c2s_olarena_msg : Protocol_base
	{
		public const ushort t_msg_type = 10050;
		public uint op;
		public uint rank;
		public uint id;
		public uint cnt;

		public c2s_olarena_msg()
		{
			this.msg_type_ = 10050;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.op, 8);
			ms.write_uint(this.rank, 32);
			ms.write_uint(this.id, 32);
			ms.write_uint(this.cnt, 16);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.op = buff.read_uint(8);
			this.rank = buff.read_uint(32);
			this.id = buff.read_uint(32);
			this.cnt = buff.read_uint(16);
			return this;
		}
	}
}
