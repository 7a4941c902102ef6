/*
 * Encodes a result code followed by the character list: a signed 32-bit res, a 16-bit count, then
 * each CharInfo, and readbyte decodes them in the same sequence.
 */
using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Login, create and delete reply: res 1 and the account's characters, or an error code.
	/// </summary>
	[MessagePortal(50006)]
	public class s2c_char_list : Protocol_base
	{
		public const ushort t_msg_type = 50006;
		public int res;
		public List<CharInfo> chars;

		public s2c_char_list()
		{
			this.msg_type_ = 50006;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_int(this.res, 32);
			// A null chars list goes out as count 0, and readbyte always builds a fresh list, so
			// the receiver never sees null here.
			ms.write_uint(this.chars == null ? 0u : (uint)this.chars.Count, 16);
			for (int i = 0; this.chars != null && i < this.chars.Count; i++)
				this.chars[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.res = buff.read_int(32);
			this.chars = new List<CharInfo>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				CharInfo e = new CharInfo();
				e.readbyte(buff);
				this.chars.Add(e);
			}
			return this;
		}
	}
}
