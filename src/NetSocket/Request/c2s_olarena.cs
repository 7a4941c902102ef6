namespace NetSocket.Request
{
	/// <summary>
	/// Arena (ladder) request tp: the player's place, the players to challenge, a challenge (rank, id), the cool-down cleared, the log, the award, cnt more challenges bought; places come back as s2c_olarena_ladder.
	/// </summary>
	[MessagePortal(10234)]
	public class c2s_olarena : Protocol_base
	{
		public const ushort t_msg_type = 10234;
		public const uint TP_SELF = 1;
		public const uint TP_PLAYERS = 2;
		public const uint TP_CHALLENGE = 3;
		public const uint TP_CLEAR_CD = 4;
		public const uint TP_LOG = 5;
		public const uint TP_AWARD = 6;
		public const uint TP_BUY_CNT = 7;
		public uint tp;
		public uint rank;
		public uint id;
		public uint cnt;

		public c2s_olarena()
		{
			this.msg_type_ = 10234;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.tp, 32);
			ms.write_uint(this.rank, 32);
			ms.write_uint(this.id, 32);
			ms.write_uint(this.cnt, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.tp = buff.read_uint(32);
			this.rank = buff.read_uint(32);
			this.id = buff.read_uint(32);
			this.cnt = buff.read_uint(32);
			return this;
		}
	}
}
