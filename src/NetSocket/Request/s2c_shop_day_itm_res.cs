using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The answer to c2s_get_shop_day_itm (and after each purchase of a limited item): what is left to buy today of each shop item with a daily limit.
	/// </summary>
	[MessagePortal(50301)]
	public class s2c_shop_day_itm_res : Protocol_base
	{
		public const ushort t_msg_type = 50301;
		public List<msg_shop_day_itm> itms;

		public s2c_shop_day_itm_res()
		{
			this.msg_type_ = 50301;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.itms == null ? 0u : (uint)this.itms.Count, 16);
			for (int i = 0; this.itms != null && i < this.itms.Count; i++)
				this.itms[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.itms = new List<msg_shop_day_itm>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_shop_day_itm e = new msg_shop_day_itm();
				e.readbyte(buff);
				this.itms.Add(e);
			}
			return this;
		}
	}
}
