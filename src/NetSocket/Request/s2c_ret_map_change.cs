/*
 * Tells the client the map, position, unit and gpid after a map change, followed by the dropped
 * items as a counted list. Five 32-bit fields come first, then a 16-bit count and each dropItem's
 * own encoding.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Enters map mapid at x,y as unit iid.
	/// </summary>
	[MessagePortal(50035)]
	public class s2c_ret_map_change : Protocol_base
	{
		public const ushort t_msg_type = 50035;
		public uint mapid;
		public uint x;
		public uint y;
		public uint iid;
		public uint gpid;
		public List<dropItem> dpitms;

		public s2c_ret_map_change()
		{
			this.msg_type_ = 50035;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.mapid, 32);
			ms.write_uint(this.x, 32);
			ms.write_uint(this.y, 32);
			ms.write_uint(this.iid, 32);
			ms.write_uint(this.gpid, 32);
			// A null dpitms is sent as count 0, and readbyte always creates a new list, so dpitms
			// is empty rather than null after reading.
			ms.write_uint(this.dpitms == null ? 0u : (uint)this.dpitms.Count, 16);
			for (int i = 0; this.dpitms != null && i < this.dpitms.Count; i++)
				this.dpitms[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.mapid = buff.read_uint(32);
			this.x = buff.read_uint(32);
			this.y = buff.read_uint(32);
			this.iid = buff.read_uint(32);
			this.gpid = buff.read_uint(32);
			this.dpitms = new List<dropItem>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				dropItem e = new dropItem();
				e.readbyte(buff);
				this.dpitms.Add(e);
			}
			return this;
		}
	}
}
