/*
 * Sends vip_info only when present: a presence flag, then the vip_info encoding; readbyte leaves
 * vip_data null when the flag is false.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// VIP data.
	/// </summary>
	[MessagePortal(50017)]
	public class s2c_get_vip_res : Protocol_base
	{
		public const ushort t_msg_type = 50017;
		public vip_info vip_data;

		public s2c_get_vip_res()
		{
			this.msg_type_ = 50017;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_bool(this.vip_data != null);
			if (this.vip_data != null)
				this.vip_data.writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			// vip_data is cleared before the flag check so a reused instance drops old data.
			this.vip_data = null;
			if (buff.read_bool())
			{
				this.vip_data = new vip_info();
				this.vip_data.readbyte(buff);
			}
			return this;
		}
	}
}
