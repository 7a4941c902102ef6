using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// Other players entering view (on the player's entry to a map: those already there; later: each newcomer).
	/// </summary>
	[MessagePortal(50701)]
	public class s2c_player_enter_zone : Protocol_base
	{
		public const ushort t_msg_type = 50701;
		public List<playersC> players;

		public s2c_player_enter_zone()
		{
			this.msg_type_ = 50701;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.players == null ? 0u : (uint)this.players.Count, 16);
			for (int i = 0; this.players != null && i < this.players.Count; i++)
				this.players[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.players = new List<playersC>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				playersC e = new playersC();
				e.readbyte(buff);
				this.players.Add(e);
			}
			return this;
		}
	}
}
