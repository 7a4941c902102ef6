namespace NetSocket.Request
{
	/// <summary>
	/// One arena log line. Written and read inside the messages that carry it.
	/// </summary>
	public class msg_olarena_logs
	{
		public uint enemy;
		public bool is_attack;
		public bool is_win;
		public uint rank_new;
		public uint tm;

		public void writebyte(BitsArray ms)
		{
			ms.write_uint(enemy, 32);
			ms.write_bool(is_attack);
			ms.write_bool(is_win);
			ms.write_uint(rank_new, 32);
			ms.write_uint(tm, 32);
		}

		public void readbyte(BitsArray buff)
		{
			enemy = buff.read_uint(32);
			is_attack = buff.read_bool();
			is_win = buff.read_bool();
			rank_new = buff.read_uint(32);
			tm = buff.read_uint(32);
		}
	}
}
