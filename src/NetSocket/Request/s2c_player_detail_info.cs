/*
 * Serializes the own character's id, name, level and hit points in a fixed order that readbyte
 * mirrors field for field.
 */
namespace NetSocket.Request
{
	/// <summary>
	/// Full info of the own character.
	/// </summary>
	[MessagePortal(50032)]
	public class s2c_player_detail_info : Protocol_base
	{
		public const ushort t_msg_type = 50032;
		public uint cid;
		public string name;
		public uint level;
		public int hp;
		public int max_hp;

		public s2c_player_detail_info()
		{
			this.msg_type_ = 50032;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.cid, 32);
			// A null name is sent as string.Empty, so writing never passes null to write_str.
			ms.write_str(this.name == null ? string.Empty : this.name);
			ms.write_uint(this.level, 32);
			ms.write_int(this.hp, 32);
			ms.write_int(this.max_hp, 32);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.cid = buff.read_uint(32);
			this.name = buff.read_str();
			this.level = buff.read_uint(32);
			this.hp = buff.read_int(32);
			this.max_hp = buff.read_int(32);
			return this;
		}
	}
}
