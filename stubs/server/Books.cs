// Server stand-in, the skill books: a character's books (the <book>s of skils.xml of its class's
// skills, at their newlvl) go with the skill list; raising one a level takes what the next
// <bk_lvl> entry asks (player level, skill exp, gold, items), or is refused when one falls short.
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_BOOK = -120, ERR_NO_ITEM = -121;

		partial class Session
		{
			List<skillbooks> Books()
			{
				if (me.books == null)
				{
					me.books = new List<skillbooks>();
					foreach (XmlElement e in side.Confs("skils", "//book"))
					{
						if (U(e, "skid") / 100 != ch.carr)
							continue;
						skillbooks bk = new skillbooks();
						bk.bkid = U(e, "id");
						bk.bk_lvl = U(e, "newlvl");
						bk.islearn = bk.bk_lvl > 0;
						me.books.Add(bk);
					}
				}
				return me.books;
			}

			/// <summary>
			/// The skill exp the books' upgrades spend, and the books.
			/// </summary>
			void SendBooks()
			{
				s2c_skexp_up_res skexp = new s2c_skexp_up_res();
				skexp.skexp = me.skexp;
				Send(skexp);
				s2c_book_info msg = new s2c_book_info();
				msg.books = Books();
				Send(msg);
			}

			void BookUp(c2s_book_up req)
			{
				skillbooks bk = Books().Find(e => e.bkid == req.bkid);
				XmlElement next = bk == null ? null : side.Conf("skils", "//book[@id='" + bk.bkid + "']/bk_lvl[@lvl='" + (bk.bk_lvl + 1) + "']");
				if (next == null || ch.lvl < U(next, "up_level") || me.skexp < U(next, "up_skexp"))
				{
					Refuse(req, ERR_BOOK);
					return;
				}
				XmlNodeList needs = next.GetElementsByTagName("needItm");
				ItemInfo[] take = new ItemInfo[needs.Count];
				for (int i = 0; i < needs.Count; i++)
				{
					take[i] = Stack(U((XmlElement)needs[i], "upitm"), U((XmlElement)needs[i], "upitmcnt"));
					if (take[i] == null)
					{
						Refuse(req, ERR_NO_ITEM);
						return;
					}
				}
				if (!Pay(req, U(next, "gld_cost"), 0))
					return;
				for (int i = 0; i < needs.Count; i++)
					TakeItem(take[i], U((XmlElement)needs[i], "upitmcnt"));
				me.skexp -= U(next, "up_skexp");
				bk.bk_lvl++;
				bk.islearn = true;
				SendBooks();
			}
		}
	}
}
