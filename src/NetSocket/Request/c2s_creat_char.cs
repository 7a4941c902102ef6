/*
 * Sends the new character's name, then carr, sex and camp. A null name goes out as an empty
 * string.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Creates a character.
	/// </summary>
	[MessagePortal(10015)]
	public class c2s_creat_char : Protocol_base
	{
		public const ushort t_msg_type = 10015;
		public string name;
		public uint carr;
		public uint sex;
		public uint camp;

		public c2s_creat_char()
		{
			this.msg_type_ = 10015;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_str(this.name == null ? string.Empty : this.name);
			// These three go out in 8 bits each, the same widths CharInfo uses for the same
			// fields.
			ms.write_uint(this.carr, 8);
			ms.write_uint(this.sex, 8);
			ms.write_uint(this.camp, 8);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.name = buff.read_str();
			this.carr = buff.read_uint(8);
			this.sex = buff.read_uint(8);
			this.camp = buff.read_uint(8);
			return this;
		}
	}
}
