/*
 * Encodes the discount market: an optional ybmktC behind a presence flag, then a 16-bit count of
 * ShopItmsInfo records. Each record is written inline as seventeen 32-bit unsigned fields followed
 * by its desc string, and readbyte fills new records in exactly that field order.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Discount market.
	/// </summary>
	[MessagePortal(50014)]
	public class s2c_get_dbmkt_itm_res : Protocol_base
	{
		public const ushort t_msg_type = 50014;
		public ybmktC ybmkt;
		public List<ShopItmsInfo> itms;

		public s2c_get_dbmkt_itm_res()
		{
			this.msg_type_ = 50014;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			// The flag tells the reader whether a ybmktC follows; readbyte sets ybmkt to null
			// first, so a missing block clears an old value.
			ms.write_bool(this.ybmkt != null);
			if (this.ybmkt != null)
				this.ybmkt.writebyte(ms);
			ms.write_uint(this.itms == null ? 0u : (uint)this.itms.Count, 16);
			for (int i = 0; this.itms != null && i < this.itms.Count; i++)
			{
				// Fields go out one by one here, so any field added to ShopItmsInfo must be added
				// to both loops in the same position.
				ms.write_uint(this.itms[i].tpid, 32);
				ms.write_uint(this.itms[i].item_id, 32);
				ms.write_uint(this.itms[i].page, 32);
				ms.write_uint(this.itms[i].idx, 32);
				ms.write_uint(this.itms[i].yb, 32);
				ms.write_uint(this.itms[i].bndyb, 32);
				ms.write_uint(this.itms[i].cntleft, 32);
				ms.write_uint(this.itms[i].pcnt, 32);
				ms.write_uint(this.itms[i].stm, 32);
				ms.write_uint(this.itms[i].estm, 32);
				ms.write_uint(this.itms[i].dstm, 32);
				ms.write_uint(this.itms[i].destm, 32);
				ms.write_uint(this.itms[i].sl_stm, 32);
				ms.write_uint(this.itms[i].sl_estm, 32);
				ms.write_uint(this.itms[i].broadcast, 32);
				ms.write_uint(this.itms[i].showeff, 32);
				ms.write_uint(this.itms[i].daycanbuy, 32);
				// A null desc is sent as an empty string and comes back empty.
				ms.write_str(this.itms[i].desc == null ? string.Empty : this.itms[i].desc);
			}
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.ybmkt = null;
			if (buff.read_bool())
			{
				this.ybmkt = new ybmktC();
				this.ybmkt.readbyte(buff);
			}
			this.itms = new List<ShopItmsInfo>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				ShopItmsInfo e = new ShopItmsInfo();
				e.tpid = buff.read_uint(32);
				e.item_id = buff.read_uint(32);
				e.page = buff.read_uint(32);
				e.idx = buff.read_uint(32);
				e.yb = buff.read_uint(32);
				e.bndyb = buff.read_uint(32);
				e.cntleft = buff.read_uint(32);
				e.pcnt = buff.read_uint(32);
				e.stm = buff.read_uint(32);
				e.estm = buff.read_uint(32);
				e.dstm = buff.read_uint(32);
				e.destm = buff.read_uint(32);
				e.sl_stm = buff.read_uint(32);
				e.sl_estm = buff.read_uint(32);
				e.broadcast = buff.read_uint(32);
				e.showeff = buff.read_uint(32);
				e.daycanbuy = buff.read_uint(32);
				e.desc = buff.read_str();
				this.itms.Add(e);
			}
			return this;
		}
	}
}
