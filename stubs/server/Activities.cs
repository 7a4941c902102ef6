// Server stand-in, the activity hall's daily acts: worshipping the world battle's first player
// (the stand-in holds no world battle: the arena ladder's first stands in), counted once a day;
// the office reward of a clan territory side, taken once a day by a clan's office holder (the
// leader or an office the leader gave); the festivals of general.xml (festival: id 1..8, from its
// day counted from today, for days), sent after the map entry.
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_WORSHIPPED = -2901, ERR_OFFICE_TAKEN = -2902;

		partial class Session
		{
			bool Activities(Iclient_requst req)
			{
				uint today = Now() / 86400;
				switch (req)
				{
					case c2s_worship _:
						s2c_worship_res lord = new s2c_worship_res();
						lock (side)
							lord.cid = side.ladder.Count > 0 ? side.ladder[0] : 0;
						Send(lord);
						if (me.worshipDay == today)
							Refuse(req, ERR_WORSHIPPED);
						me.worshipDay = today;
						return true;
					case c2s_get_clter_office_awd o:
						ClanState clan = side.ClanOf(me.clanid);
						uint office = 0;
						lock (side)
						{
							if (clan != null && clan.members[0] == (uint)ch.cid)
								office = ClanData.LEADER;
							else if (clan != null)
								clan.offices.TryGetValue((uint)ch.cid, out office);
						}
						if (office == 0 || me.officeAwdDay == today)
						{
							Refuse(req, office == 0 ? ERR_CLAN : ERR_OFFICE_TAKEN);
							return true;
						}
						me.officeAwdDay = today;
						// state 0: taken (the hall hides its "not taken" mark).
						s2c_clter_office_awd_res res = new s2c_clter_office_awd_res();
						res.side = o.side;
						res.awd = new msg_clanter_office_awd();
						res.awd.clanc = office;
						Send(res);
						return true;
				}
				return false;
			}

			void SendFestivals()
			{
				msg_fes_open fes = new msg_fes_open();
				fes.data = new List<msg_app_act>();
				foreach (XmlElement e in side.Confs("general", "//festival"))
				{
					msg_app_act act = new msg_app_act();
					act.id = U(e, "id");
					act.starttm = Now() / 86400 * 86400 + U(e, "day") * 86400;
					act.endtm = act.starttm + U(e, "days") * 86400;
					fes.data.Add(act);
				}
				Send(fes);
			}
		}
	}
}
