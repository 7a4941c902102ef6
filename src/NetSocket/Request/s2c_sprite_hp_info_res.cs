
/*
 * Decodes a server reply, registered as message 50053, that carries one sprite's hp and max_hp
 * plus optional dp and max_dp from a bit-packed buffer.
 */
namespace NetSocket.Request
{
	[MessagePortal(50053)]
	public class s2c_sprite_hp_info_res: Protocol_base 
	{
		public const ushort t_msg_type = 50053;
		public class infoC
        {
			public uint iid;

			public uint hp;

			public uint max_hp;

			public uint dp;

			public uint max_dp;

		}
		public s2c_sprite_hp_info_res.infoC info;
		/// <summary>
		/// Holds this sentinel until readbyte sets it.
		/// </summary>
		public int res = -9999999;
		public s2c_sprite_hp_info_res()
		{
			this.msg_type_ = 50053;
		}
		public override byte[] writebyte() 
		{
			base.writebyte();
			return ms.OutByte(); 
		}
		public override Iclient_requst readbyte( BitsArray buff)
		{
			base.readbyte(buff);
			this.res = buff.read_int( 4); 
			// Any result other than 1 leaves info null.
			if(this.res== 1)
            {
				this.info = new s2c_sprite_hp_info_res.infoC();
				// A 12-bit field, so iid spans 0 to 4095.
				this.info.iid = buff.read_uint( 12); 
				this.info.hp = buff.read_uint( 32); 
				this.info.max_hp = buff.read_uint( 32); 
                // Each optional field is read only if a bit remains and its flag is set; otherwise
                // it stays 0.
                if (buff.read_bits_available() >= 1)
                {
                    if (buff.read_bool())
                    {
						this.info.dp = buff.read_uint( 32); 
					}
				}
                if (buff.read_bits_available() >= 1)
                {
                    if (buff.read_bool())
                    {
						this.info.max_dp = buff.read_uint( 32); 
					}
				}
			}
			return this;
		}
	}


}
