using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The level investment (the answer to c2s_invest, and after the map entry): the amounts it
	/// takes (numarr), the gems invested (invest, 0: none), whether it can be bought (caninvest),
	/// and the return steps (the bound gems of each level still to take).
	/// </summary>
	[MessagePortal(52905)]
	public class s2c_invest_res : Protocol_base
	{
		public const ushort t_msg_type = 52905;
		public uint invest;
		public uint caninvest;
		public List<int> numarr;
		public List<msg_noretbndyb> infos;

		public s2c_invest_res()
		{
			this.msg_type_ = 52905;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.invest, 32);
			ms.write_uint(this.caninvest, 8);
			ms.write_uint(this.numarr == null ? 0u : (uint)this.numarr.Count, 16);
			for (int i = 0; this.numarr != null && i < this.numarr.Count; i++)
				ms.write_int(this.numarr[i], 32);
			ms.write_uint(this.infos == null ? 0u : (uint)this.infos.Count, 16);
			for (int i = 0; this.infos != null && i < this.infos.Count; i++)
				this.infos[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.invest = buff.read_uint(32);
			this.caninvest = buff.read_uint(8);
			this.numarr = new List<int>();
			for (uint i = buff.read_uint(16); i > 0; i--)
				this.numarr.Add(buff.read_int(32));
			this.infos = new List<msg_noretbndyb>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_noretbndyb e = new msg_noretbndyb();
				e.readbyte(buff);
				this.infos.Add(e);
			}
			return this;
		}
	}
}
