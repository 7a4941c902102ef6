using System.Collections.Generic;

namespace NetSocket.Request
{
	/// <summary>
	/// The player's skill books and their levels: sent with the skills and after each book upgrade.
	/// </summary>
	[MessagePortal(50801)]
	public class s2c_book_info : Protocol_base
	{
		public const ushort t_msg_type = 50801;
		public List<skillbooks> books;

		public s2c_book_info()
		{
			this.msg_type_ = 50801;
		}

		public override byte[] writebyte()
		{
			base.writebyte();
			ms.write_uint(this.books == null ? 0u : (uint)this.books.Count, 16);
			for (int i = 0; this.books != null && i < this.books.Count; i++)
				this.books[i].writebyte(ms);
			return ms.OutByte();
		}

		public override Iclient_requst readbyte(BitsArray buff)
		{
			base.readbyte(buff);
			this.books = new List<skillbooks>();
			for (uint i = buff.read_uint(16); i > 0; i--)
			{
				skillbooks e = new skillbooks();
				e.readbyte(buff);
				this.books.Add(e);
			}
			return this;
		}
	}
}
