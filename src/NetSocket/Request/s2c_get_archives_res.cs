/*
 * Serializes a 16-bit count of msg_achives entries, each encoded by itself, followed by a 32-bit
 * rmv_achive; readbyte decodes the list first, then that field.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Title list or one removed title.
	/// </summary>
	[MessagePortal(50013)]
	public class s2c_get_archives_res : Protocol_base
	{
		public const ushort t_msg_type = 50013;
		public List<msg_achives> achives;
		public uint rmv_achive;

		public s2c_get_archives_res()
		{
			this.msg_type_ = 50013;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.achives == null ? 0u : (uint)this.achives.Count, 16);
			for (int i = 0; this.achives != null && i < this.achives.Count; i++)
				this.achives[i].writebyte(ms);
			// rmv_achive is written after the list even when the list is empty or null.
			ms.write_uint(this.rmv_achive, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.achives = new List<msg_achives>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				msg_achives e = new msg_achives();
				e.readbyte(buff);
				this.achives.Add(e);
			}
			// Its position depends on every list entry above being decoded in full.
			this.rmv_achive = buff.read_uint(32);
			return this;
		}
	}
}
