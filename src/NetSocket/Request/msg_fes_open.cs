using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The festivals' open times (the eight-tab event window's tabs, by id 1..8), sent after the
	/// map entry.
	/// </summary>
	[MessagePortal(52903)]
	public class msg_fes_open : Protocol_base
	{
		public const ushort t_msg_type = 52903;
		public List<msg_app_act> data;

		public msg_fes_open()
		{
			this.msg_type_ = 52903;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.data == null ? 0u : (uint)this.data.Count, 16);
			for (int i = 0; this.data != null && i < this.data.Count; i++)
				this.data[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.data = new List<msg_app_act>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_app_act e = new msg_app_act();
				e.readbyte(buff);
				this.data.Add(e);
			}
			return this;
		}
	}
}
