// Server stand-in, mail: each new character finds the mails of general.xml's newmail entries; a mail
// opened is marked read (flag 1, taken as PostItmFlag.POST_READ), its attachments go to the bag and
// the currencies once, a deleted mail is gone from the box.
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_MAIL = -109;
		const uint POST_READ = 1;

		/// <summary>
		/// The mails a new character starts with.
		/// </summary>
		List<mails> NewMails()
		{
			List<mails> box = new List<mails>();
			foreach (XmlElement e in Confs("general", "//newmail"))
			{
				mails m = new mails();
				m.id = (uint)box.Count + 1;
				m.title = e.GetAttribute("title");
				m.msg = e.GetAttribute("msg");
				m.tm = (uint)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				m.itm = new mails_itm();
				m.itm.gld = U(e, "gld");
				m.itm.bndyb = U(e, "bndyb");
				m.itm.itm = new List<msg_itm>();
				m.itm.eqp = new List<msg_eqp>();
				foreach (XmlElement i in e.SelectNodes("itm"))
				{
					msg_itm it = new msg_itm();
					it.id = U(i, "tpid");
					it.cnt = U(i, "cnt", 1);
					m.itm.itm.Add(it);
				}
				m.itms_cnt = (uint)m.itm.itm.Count;
				if (m.itms_cnt == 0 && m.itm.gld == 0 && m.itm.bndyb == 0)
					m.itm = null;
				box.Add(m);
			}
			return box;
		}

		partial class Session
		{
			bool Mail(Iclient_requst req)
			{
				switch (req)
				{
					case c2s_get_mail get:
						mails m = me.mails.Find(e => e.id == get.id);
						if (m == null)
						{
							Refuse(req, ERR_MAIL);
							return true;
						}
						m.flag |= POST_READ;
						s2c_get_mail res = new s2c_get_mail();
						res.id = m.id;
						res.flag = m.flag;
						res.frmcid = m.frmcid;
						res.glbmail = m.glbmail;
						res.title = m.title;
						res.msg = m.msg;
						res.tm = m.tm;
						if (m.itm != null)
						{
							res.itm = new s2c_get_mail.itmC();
							res.itm.gld = m.itm.gld;
							res.itm.bndyb = m.itm.bndyb;
							res.itm.itm = new List<s2c_get_mail.itmCC>();
							foreach (msg_itm i in m.itm.itm)
							{
								s2c_get_mail.itmCC c = new s2c_get_mail.itmCC();
								c.id = i.id;
								c.cnt = i.cnt;
								res.itm.itm.Add(c);
							}
						}
						Send(res);
						return true;
					case c2s_get_mail_item take:
						mails t = me.mails.Find(e => e.id == take.id);
						if (t == null || t.itm == null)
						{
							Refuse(req, ERR_MAIL);
							return true;
						}
						me.gold += t.itm.gld;
						me.bndyb += t.itm.bndyb;
						SendMoney();
						foreach (msg_itm i in t.itm.itm)
							AddItem(i.id, i.cnt);
						t.itm = null;
						t.itms_cnt = 0;
						SendMailChange(2, t.id);
						return true;
					case c2s_del_mail del:
						if (me.mails.RemoveAll(e => e.id == del.id) == 0)
						{
							Refuse(req, ERR_MAIL);
							return true;
						}
						SendMailChange(1, del.id);
						return true;
				}
				return false;
			}

			void SendMailChange(uint tp, uint id)
			{
				s2c_mail_change msg = new s2c_mail_change();
				msg.tp = tp;
				msg.id = id;
				Send(msg);
			}

			void SendMails()
			{
				s2c_mail_list list = new s2c_mail_list();
				list.mails = me.mails;
				Send(list);
			}
		}
	}
}
