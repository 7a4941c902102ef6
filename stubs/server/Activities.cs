// Server stand-in, the activity hall's daily acts: worshipping the world battle's first player
// (the stand-in holds no world battle: the arena ladder's first stands in), counted once a day;
// the office reward of a clan territory side, taken once a day by a clan's office holder (the
// leader or an office the leader gave); the festivals of general.xml (festival: id 1..8, from its
// day counted from today, for days), sent after the map entry; the server's open time (when the
// stand-in started), sent then too with the bag's open slots (MoreRequests'); the level
// investment of general.xml (uplvl_invest: the amounts it takes, the return steps' levels and
// their bound gems as a share of the amount in percent), bought once and each step's return taken
// once its level is reached.
using System;
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_WORSHIPPED = -2901, ERR_OFFICE_TAKEN = -2902, ERR_INVEST = -2903;

		/// <summary>When the stand-in started: the server's open time (Unix seconds).</summary>
		readonly uint opened = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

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
					case c2s_invest inv:
						XmlElement plan = side.Conf("general", "//uplvl_invest");
						List<XmlElement> rets = side.Confs("general", "//uplvl_invest/ret");
						if (inv.tp == c2s_invest.TP_UPLVL && me.invest == 0 && plan != null && Array.IndexOf(plan.GetAttribute("yb").Split(','), inv.lvl.ToString()) >= 0)
						{
							if (!Pay(req, 0, inv.lvl))
								return true;
							me.invest = inv.lvl;
						}
						else if (inv.tp == c2s_invest.TP_UPLVL_AWARD && me.invest > 0 && inv.lvl < rets.Count && (me.investTaken & 1u << (int)inv.lvl) == 0 && ch.lvl >= U(rets[(int)inv.lvl], "level"))
						{
							me.investTaken |= 1u << (int)inv.lvl;
							me.bndyb += me.invest * U(rets[(int)inv.lvl], "pct") / 100;
							SendMoney();
						}
						else
						{
							Refuse(req, ERR_INVEST);
							return true;
						}
						SendInvest();
						return true;
				}
				return false;
			}

			void SendInvest()
			{
				XmlElement plan = side.Conf("general", "//uplvl_invest");
				if (plan == null)
					return;
				s2c_invest_res res = new s2c_invest_res();
				res.invest = me.invest;
				res.caninvest = me.invest == 0 ? 1u : 0u;
				res.numarr = new List<int>(Array.ConvertAll(plan.GetAttribute("yb").Split(','), int.Parse));
				res.infos = new List<msg_noretbndyb>();
				List<XmlElement> rets = side.Confs("general", "//uplvl_invest/ret");
				for (int i = 0; i < rets.Count; i++)
				{
					msg_noretbndyb step = new msg_noretbndyb();
					step.level = U(rets[i], "level");
					step.bndyb = (me.investTaken & 1u << i) != 0 ? 0 : me.invest * U(rets[i], "pct") / 100;
					res.infos.Add(step);
				}
				Send(res);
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
				s2c_svr_act_tm tm = new s2c_svr_act_tm();
				tm.firstracttm = side.opened;
				Send(tm);
				SendInvest();
				for (int tp = 0; tp < 3; tp++)
					SendSpace(tp);
			}
		}
	}
}
