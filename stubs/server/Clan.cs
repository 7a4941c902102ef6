// Server stand-in, clans: the clans of general.xml's clan entries, joined, left, a member put out
// by the leader (the list every member gets leaves them out), given to (their points
// grow by what was given, within the daily limits of general.xml), upgraded with their points
// (clanlvl up_pt), paying their salary (clan_salary's awd), inviting players; the territory news. A clan
// with members that takes no direct joins keeps requests for its leader to approve; the clan list.
using System;
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_CLAN = -104;

		class ClanState
		{
			public clan_base_info info = new clan_base_info();
			/// <summary>The members' cids, the leader first.</summary>
			public List<uint> members = new List<uint>();
			/// <summary>The offices given by the leader (clan_plysC.clanc: 3, 2, 1).</summary>
			public Dictionary<uint, uint> offices = new Dictionary<uint, uint>();
			/// <summary>The cids asking to join.</summary>
			public List<uint> reqs = new List<uint>();
		}

		Dictionary<uint, ClanState> clans;

		ClanState ClanOf(uint clanid)
		{
			lock (this)
			{
				if (clans == null)
				{
					clans = new Dictionary<uint, ClanState>();
					foreach (XmlElement e in Confs("general", "//clan"))
					{
						ClanState c = new ClanState();
						c.info.clname = e.GetAttribute("name");
						c.info.name = string.Empty;
						c.info.lvl = U(e, "lvl", 1);
						c.info.board = string.Empty;
						clans[U(e, "id")] = c;
					}
				}
				ClanState res;
				return clans.TryGetValue(clanid, out res) ? res : null;
			}
		}

		partial class Session
		{
			bool Clan(Iclient_requst req)
			{
				ClanState clan = side.ClanOf(me.clanid);
				switch (req)
				{
					case c2s_join_clan join:
						ClanState to = side.ClanOf(join.clanid);
						if (clan != null || to == null)
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						if (to.members.Count > 0 && to.info.direct_join == 0)
						{
							lock (side)
								if (!to.reqs.Contains((uint)ch.cid))
									to.reqs.Add((uint)ch.cid);
							SendReqs(to);
							return true;
						}
						Enter(to, join.clanid, (uint)ch.cid);
						return true;
					case c2s_clan_donate don:
						if (me.donateDay != Now() / 86400)
						{
							me.donateDay = Now() / 86400;
							me.clanGold = me.clanYb = 0;
						}
						XmlElement game = side.Conf("general", "//game");
						if (clan == null || me.clanGold + don.gold > U(game, "clan_day_donate_maxgold", uint.MaxValue)
							|| me.clanYb + don.yb > U(game, "clan_day_donate_maxyb", uint.MaxValue))
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						if (!Pay(req, don.gold, don.yb))
							return true;
						me.clanGold += don.gold;
						me.clanYb += don.yb;
						me.clana += don.gold + don.yb;
						me.clang += don.gold + don.yb;
						lock (side)
							clan.info.clan_pt += don.gold + don.yb;
						SendClan(clan);
						return true;
					case c2s_spend_clan_money spend when spend.tartp == (uint)SpendClandMoneyType.TYPE_UPGRADE:
						XmlElement lvl = clan == null ? null : side.Conf("general", "//clanlvl[@lvl='" + clan.info.lvl + "']");
						if (lvl == null || clan.members[0] != (uint)ch.cid || clan.info.clan_pt < U(lvl, "up_pt")
							|| side.Conf("general", "//clanlvl[@lvl='" + (clan.info.lvl + 1) + "']") == null)
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						lock (side)
						{
							clan.info.clan_pt -= U(lvl, "up_pt");
							clan.info.lvl++;
						}
						SendClan(clan);
						return true;
					case c2s_spend_clan_money _:
						uint today = Now() / 86400;
						XmlElement salary = clan == null ? null : side.Conf("general", "//clan_salary[@lvl='" + clan.info.lvl + "']");
						if (salary == null || me.salaryDay == today)
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						me.salaryDay = today;
						me.bndyb += U((XmlElement)salary.SelectSingleNode("awd"), "bndyb");
						SendMoney();
						SendClan(clan);
						return true;
					case c2s_leave_clan _:
					case c2s_kick_clan_ply _:
						uint out_cid = req is c2s_kick_clan_ply ? ((c2s_kick_clan_ply)req).cid : (uint)ch.cid;
						if (clan == null || !clan.members.Contains(out_cid) || (out_cid != (uint)ch.cid && clan.members[0] != (uint)ch.cid))
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						lock (side)
						{
							clan.members.Remove(out_cid);
							clan.offices.Remove(out_cid);
						}
						CharInfo out_ch = side.server.FindChar(out_cid);
						if (out_ch != null)
							side.PlayerOf(out_ch).clanid = 0;
						Session gone = side.Online(out_cid);
						if (gone != null)
							gone.Send(new s2c_clan_info());
						SendClan(clan);
						return true;
					case c2s_ply_msg invite when invite.tp == 60:
						Session other = side.Online(invite.id);
						if (clan == null || other == null)
							return true;
						s2c_ply_msg msg = new s2c_ply_msg();
						msg.tp = 60;
						msg.name = ch.name;
						msg.clan_name = clan.info.clname;
						other.Send(msg);
						return true;
					case c2s_get_clan_list _:
						s2c_clan_list list = new s2c_clan_list();
						list.clans = new List<clan_listC>();
						lock (side)
							foreach (KeyValuePair<uint, ClanState> c in side.clans)
							{
								clan_listC row = new clan_listC();
								row.id = c.Key;
								row.clname = c.Value.info.clname;
								CharInfo leader = c.Value.members.Count > 0 ? side.server.FindChar(c.Value.members[0]) : null;
								row.name = leader == null ? string.Empty : leader.name;
								row.camp = leader == null ? 1u : (uint)leader.camp;
								row.lvl = c.Value.info.lvl;
								row.plycnt = (uint)c.Value.members.Count;
								list.clans.Add(row);
							}
						Send(list);
						return true;
					case c2s_get_clan_reqs _:
						if (clan != null && clan.members[0] == (uint)ch.cid)
							SendReqs(clan);
						return true;
					case c2s_remove_clan_req rr:
						if (clan == null || clan.members[0] != (uint)ch.cid)
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						lock (side)
							clan.reqs.Remove(rr.cid);
						SendReqs(clan);
						return true;
					case c2s_change_ply_clanc cc:
						if (clan == null || clan.members[0] != (uint)ch.cid || cc.cid == (uint)ch.cid || !clan.members.Contains(cc.cid) || cc.clanc >= ClanData.LEADER)
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						lock (side)
							clan.offices[cc.cid] = cc.clanc;
						SendClan(clan);
						return true;
					case c2s_clanter _:
						s2c_clanter_res ter = new s2c_clanter_res();
						ter.show_ply_list = new List<msg_clanter_show_ply>();
						Send(ter);
						return true;
				}
				return false;
			}

			/// <summary>
			/// cid enters clan clanid (the first one in leads it): off the clan's requests, and the
			/// clan's news to its members.
			/// </summary>
			void Enter(ClanState clan, uint clanid, uint cid)
			{
				lock (side)
				{
					clan.reqs.Remove(cid);
					if (!clan.members.Contains(cid))
						clan.members.Add(cid);
				}
				CharInfo c = side.server.FindChar(cid);
				if (c != null)
					side.PlayerOf(c).clanid = clanid;
				SendClan(clan);
			}

			/// <summary>
			/// The requests to join, to the clan's leader if online.
			/// </summary>
			void SendReqs(ClanState clan)
			{
				s2c_clan_reqs msg = new s2c_clan_reqs();
				msg.reqs = new List<clan_reqsC>();
				Session leader;
				lock (side)
				{
					leader = clan.members.Count > 0 ? side.Online(clan.members[0]) : null;
					foreach (uint cid in clan.reqs)
					{
						CharInfo c = side.server.FindChar(cid);
						if (c == null)
							continue;
						clan_reqsC r = new clan_reqsC();
						r.cid = cid;
						r.name = c.name;
						r.lvl = c.lvl;
						r.carr = c.carr;
						r.carrlvl = c.clvl;
						msg.reqs.Add(r);
					}
				}
				if (leader != null)
					leader.Send(msg);
			}

			/// <summary>
			/// The clan's news to each member online, with that member's own giving.
			/// </summary>
			void SendClan(ClanState clan)
			{
				List<uint> members;
				List<clan_plysC> plys = new List<clan_plysC>();
				lock (side)
					members = new List<uint>(clan.members);
				foreach (uint cid in members)
				{
					CharInfo c = side.server.FindChar(cid);
					if (c == null)
						continue;
					clan_plysC p = new clan_plysC();
					p.cid = cid;
					p.name = c.name;
					p.lvl = c.lvl;
					p.carr = c.carr;
					p.carrlvl = c.clvl;
					p.clana = side.PlayerOf(c).clana;
					uint office;
					lock (side)
						p.clanc = cid == members[0] ? ClanData.LEADER : clan.offices.TryGetValue(cid, out office) ? office : 0u;
					p.lastlogoff = side.Online(cid) != null ? 0u : Math.Max(1u, side.PlayerOf(c).logoff);
					plys.Add(p);
				}
				CharInfo lead = members.Count > 0 ? side.server.FindChar(members[0]) : null;
				clan.info.name = lead == null ? string.Empty : lead.name;
				foreach (uint cid in members)
				{
					Session s = side.Online(cid);
					if (s == null)
						continue;
					s2c_clan_info info = new s2c_clan_info();
					info.clanid = s.me.clanid;
					info.info = clan.info;
					info.plys = plys;
					info.self = new self_clan_infoC();
					info.self.clana = s.me.clana;
					info.self.clang = s.me.clang;
					info.self.cur_clanagld = s.me.clanGold;
					info.self.cur_clanayb = s.me.clanYb;
					info.self.get_salary = s.me.salaryDay == Now() / 86400 ? 1u : 0u;
					s.Send(info);
				}
			}
		}
	}
}
