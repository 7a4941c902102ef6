/*
 * Serializes the arena ladder state: counters, an optional own entry, a counted list of challenge
 * entries and two optional flags. Each optional value is preceded by a presence bit and the list
 * by a 16-bit count. Nothing is tagged, so writebyte and readbyte must keep the same order and
 * widths.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Arena ladder.
	/// </summary>
	[MessagePortal(50031)]
	public class s2c_olarena_ladder : Protocol_base
	{
		public const ushort t_msg_type = 50031;
		public int cd;
		public bool? cd_lock;
		public int cawdcnt;
		public int buycnt;
		public msg_olarena_challenge self;
		public List<msg_olarena_challenge> challenge;
		public bool? awdfetched;

		public s2c_olarena_ladder()
		{
			this.msg_type_ = 50031;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_int(this.cd, 32);
			// A nullable bool takes one presence bit, then its value bit only when set, so null
			// costs a single false bit.
			ms.write_bool(this.cd_lock != null);
			if (this.cd_lock != null)
				ms.write_bool((bool)this.cd_lock);
			ms.write_int(this.cawdcnt, 32);
			ms.write_int(this.buycnt, 32);
			ms.write_bool(this.self != null);
			if (this.self != null)
				this.self.writebyte(ms);
			// A null list is sent as count 0, so the reader always rebuilds an empty, non-null
			// list.
			ms.write_uint(this.challenge == null ? 0u : (uint)this.challenge.Count, 16);
			for (int i = 0; this.challenge != null && i < this.challenge.Count; i++)
				this.challenge[i].writebyte(ms);
			ms.write_bool(this.awdfetched != null);
			if (this.awdfetched != null)
				ms.write_bool((bool)this.awdfetched);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cd = buff.read_int(32);
			// Resetting to null first keeps an earlier value from surviving when the presence bit
			// is false.
			this.cd_lock = null;
			if (buff.read_bool())
				this.cd_lock = buff.read_bool();
			this.cawdcnt = buff.read_int(32);
			this.buycnt = buff.read_int(32);
			this.self = null;
			if (buff.read_bool())
			{
				this.self = new msg_olarena_challenge();
				this.self.readbyte(buff);
			}
			this.challenge = new List<msg_olarena_challenge>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_olarena_challenge e = new msg_olarena_challenge();
				e.readbyte(buff);
				this.challenge.Add(e);
			}
			this.awdfetched = null;
			if (buff.read_bool())
				this.awdfetched = buff.read_bool();
			return this;
		}
	}
}
