// Server stand-in, the service requests added beside the others: team lead (the join requests to the old leader dropped), kicks (of oneself: a leave), join answers,
// level checks (each member out of range named, else the player told all fit: res 0); friends suggested (the players online); clan lead, dismissal, notice, invitations,
// item gifts; items used, bought from the trade shop, bag and warehouse slots paid for (and opened); the clan
// task pool; the PvP boards; leaving a level; drops (the map has none). Each answer is the message
// the client reads, built from the request and the state the other parts keep.
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		/// <summary>The clan each invited player was last invited to.</summary>
		Dictionary<uint, uint> clanInvites = new Dictionary<uint, uint>();

		partial class Session
		{
			/// <summary>
			/// The open slots of the bag, warehouse and personal shop, from general.xml's spaces at first.
			/// </summary>
			uint[] Spaces()
			{
				XmlElement e = side.Conf("general", "//spaces");
				if (me.spaces == null)
					me.spaces = new uint[] { U(e, "pkg"), U(e, "repo"), U(e, "pshop") };
				return me.spaces;
			}

			void SendSpace(int tp)
			{
				s2c_pkg_spc_res res = new s2c_pkg_spc_res();
				res.tp = tp;
				res.cnt = Spaces()[tp];
				Send(res);
			}

			bool More(Iclient_requst req)
			{
				TeamState team;
				lock (side)
					side.teams.TryGetValue(me.tid, out team);
				bool lead = team != null && team.members[0] == (uint)ch.cid;
				ClanState clan = side.ClanOf(me.clanid);
				bool clanLead = clan != null && clan.members[0] == (uint)ch.cid;
				switch (req)
				{
					case c2s_join_ply_team j:
						CharInfo owner = side.server.FindChar(j.cid);
						c2s_join_team join = new c2s_join_team();
						join.tid = owner == null ? 0 : side.PlayerOf(owner).tid;
						return Team(join);
					case c2s_cofirm_join_team_req c:
						Session asker = side.Online(c.cid);
						bool waiting;
						lock (side)
							waiting = lead && team.asking.Remove(c.cid);
						if (!waiting || asker == null)
						{
							Refuse(req, ERR_TEAM);
							return true;
						}
						if (c.agree)
						{
							c2s_join_team to = new c2s_join_team();
							to.tid = team.tid;
							team.letIn = c.cid;
							asker.Team(to);
							team.letIn = 0;
						}
						return true;
					case c2s_change_team_leader c:
						if (!lead || !team.members.Contains(c.cid))
						{
							Refuse(req, ERR_TEAM);
							return true;
						}
						lock (side)
						{
							team.members.Remove(c.cid);
							team.members.Insert(0, c.cid);
							team.asking.Clear();
						}
						foreach (Session s in OnlineOf(team.members))
							s.SendTeam(team);
						return true;
					case c2s_kick_team_member k:
						// A kick of oneself (清理 on one's own row, leader or member) takes the player out as a leave does.
						if (team != null && k.cid == (uint)ch.cid)
							return Team(new c2s_leave_team());
						if (!lead || !team.members.Contains(k.cid))
						{
							Refuse(req, ERR_TEAM);
							return true;
						}
						lock (side)
							team.members.Remove(k.cid);
						side.PlayerOf(side.server.FindChar(k.cid)).tid = 0;
						s2c_rmv_teammate rmv = new s2c_rmv_teammate();
						rmv.cid = k.cid;
						Session out_s = side.Online(k.cid);
						if (out_s != null)
						{
							s2c_team_mates none = new s2c_team_mates();
							none.mates = new List<team_teammate>();
							out_s.Send(none);
							// The kicked player learns of its own removal (its team screen is reset).
							out_s.Send(rmv);
						}
						foreach (Session s in OnlineOf(team.members))
						{
							s.Send(rmv);
							s.SendTeam(team);
						}
						return true;
					case c2s_change_team_type t:
						if (!lead)
						{
							Refuse(req, ERR_TEAM);
							return true;
						}
						team.ltpid = t.ltpid;
						team.diff = t.diff;
						foreach (Session s in OnlineOf(team.members))
							s.SendTeam(team);
						return true;
					case c2s_publish_team p:
						if (!lead)
						{
							Refuse(req, ERR_TEAM);
							return true;
						}
						// tp 3 (the leader left the goal) takes the team off level ltpid's list: the goal stays cleared.
						if (p.tp != 3)
						{
							team.ltpid = p.ltpid;
							team.diff = p.diff;
						}
						return Team(new c2s_get_pubed_team());
					case c2s_ask_lvl_condition a:
						XmlElement chk = side.Conf("level", "//lvl[@tpid='" + a.ltpid + "']/diff_lvl[@lv='" + a.diff + "']/attchk");
						List<uint> who = team != null ? team.members : new List<uint>(new uint[] { (uint)ch.cid });
						bool fit = true;
						foreach (uint cid in who)
						{
							CharInfo c = side.server.FindChar(cid);
							if (chk != null && (c.lvl < U(chk, "min") || c.lvl > U(chk, "max", uint.MaxValue)))
							{
								s2c_lvl_err_msg err = new s2c_lvl_err_msg();
								err.cid = c.cid;
								err.res = ERR_LEVEL;
								Send(err);
								fit = false;
							}
						}
						if (fit)
						{
							s2c_lvl_err_msg ok = new s2c_lvl_err_msg();
							ok.cid = ch.cid;
							Send(ok);
						}
						return true;
					case c2s_get_claninfo g:
						ClanState other = side.ClanOf(g.clanid);
						if (other == null)
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						s2c_claninfo_res info = new s2c_claninfo_res();
						info.clanid = g.clanid;
						info.info = other.info;
						Send(info);
						return true;
					case c2s_get_clan_plys _:
						if (clan == null)
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						SendClan(clan);
						return true;
					case c2s_dismis_clan _:
						if (!clanLead)
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						List<uint> all;
						lock (side)
						{
							all = new List<uint>(clan.members);
							clan.members.Clear();
							side.clans.Remove(me.clanid);
						}
						foreach (uint cid in all)
						{
							side.PlayerOf(side.server.FindChar(cid)).clanid = 0;
							Session s = side.Online(cid);
							if (s != null)
								s.Send(new s2c_clan_info());
						}
						return true;
					case c2s_clan_direct_join _:
					case c2s_change_clan_info _:
					case c2s_change_clan_leader _:
					case c2s_fire_clan_leader _:
						if (clan == null || (!clanLead && !(req is c2s_fire_clan_leader)))
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						if (req is c2s_clan_direct_join)
							clan.info.direct_join = (uint)((c2s_clan_direct_join)req).direct_join;
						else if (req is c2s_change_clan_info)
							clan.info.board = ((c2s_change_clan_info)req).text;
						else
						{
							uint to = req is c2s_change_clan_leader ? ((c2s_change_clan_leader)req).cid : (uint)ch.cid;
							if (!clan.members.Contains(to) || (req is c2s_fire_clan_leader && !Take(((c2s_fire_clan_leader)req).tpid, 1)))
							{
								Refuse(req, ERR_CLAN);
								return true;
							}
							lock (side)
							{
								clan.members.Remove(to);
								clan.members.Insert(0, to);
								clan.offices.Remove(to);
							}
						}
						SendClan(clan);
						return true;
					case c2s_invite_add_clan i:
						Session guest = side.Online(i.cid);
						if (clan == null || guest == null || guest.me.clanid != 0)
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						lock (side)
							side.clanInvites[i.cid] = me.clanid;
						s2c_ply_msg ask = new s2c_ply_msg();
						ask.tp = 60;
						ask.name = ch.name;
						ask.clan_name = clan.info.clname;
						guest.Send(ask);
						return true;
					case c2s_agree_invite_clan _:
						uint invited;
						lock (side)
						{
							side.clanInvites.TryGetValue((uint)ch.cid, out invited);
							side.clanInvites.Remove((uint)ch.cid);
						}
						ClanState inviter = side.ClanOf(invited);
						if (clan != null || inviter == null)
							Refuse(req, ERR_CLAN);
						else
							Enter(inviter, invited, (uint)ch.cid);
						return true;
					case c2s_aprov_join_clan ap:
						CharInfo joiner = side.server.FindChar(ap.cid);
						if (!clanLead || joiner == null || side.PlayerOf(joiner).clanid != 0)
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						if (ap.agree && clan.reqs.Contains(ap.cid))
							Enter(clan, me.clanid, ap.cid);
						return true;
					case c2s_clan_donate_itm don:
						if (clan == null)
						{
							Refuse(req, ERR_CLAN);
							return true;
						}
						foreach (itmsC it in don.itms)
						{
							if (!Take(it.tpid, it.cnt))
							{
								Refuse(req, ERR_CLAN);
								return true;
							}
							me.clana += it.cnt;
							me.clang += it.cnt;
							lock (side)
								clan.info.clan_pt += it.cnt;
						}
						SendClan(clan);
						return true;
					case c2s_use_item u:
						if (!Take(u.tpid, System.Math.Max(1u, u.cnt)))
							Refuse(req, ERR_UNKNOWN);
						else
						{
							UseVipCard(u.tpid);
							UsePetTreat(u.tpid, System.Math.Max(1u, u.cnt));
							UseContents(u.tpid, System.Math.Max(1u, u.cnt));
						}
						return true;
					case c2s_mod_pkg_spc sp:
						if (sp.tp >= 0 && sp.tp < 3 && Pay(req, 0, U(side.Conf("general", "//game"), sp.tp == 0 ? "pkg_space_yb" : "repo_space_yb") * sp.cnt))
						{
							Spaces()[sp.tp] += sp.cnt;
							SendSpace(sp.tp);
						}
						return true;
					case c2s_business_buy_item bb:
						c2s_buy_item buy = new c2s_buy_item();
						buy.tpid = bb.tpid;
						buy.cnt = bb.cnt;
						return Shop(buy);
					case c2s_get_clan_rmis_info r:
						XmlElement pool = side.Conf("mis", "//rmisarr[@id='" + r.rmisarryid + "']");
						if (pool == null)
						{
							Refuse(req, ERR_MISSION);
							return true;
						}
						SendRmis(0, r.rmisarryid, pool);
						return true;
					case c2s_accept_rmis ar:
						c2s_accept_mis acc = new c2s_accept_mis();
						acc.misid = ar.rmis;
						Missions(acc);
						// The pool again, with the task now accepted.
						c2s_get_clan_rmis_info again = new c2s_get_clan_rmis_info();
						again.rmisarryid = U(side.Conf("mis", "//rmisarr"), "id");
						return More(again);
					case c2s_get_pvp_rank pr:
						s2c_award_res rank = new s2c_award_res();
						rank.pt_plys_ary = new List<pt_plys_aryC>();
						rank.side_pt = new List<msg_level_sidept>();
						// The ladder level's rank: the arena ladder's players, best first.
						if (side.Conf("level", "//lvl[@tpid='" + pr.ltpid + "' and @ladder]") != null)
						{
							lock (side)
							{
								foreach (uint cid in side.ladder)
								{
									CharInfo c = side.server.FindChar(cid);
									rank.pt_plys_ary.Add(new pt_plys_aryC { cid = cid, camp = c == null ? 0 : c.camp });
								}
							}
						}
						Send(rank);
						return true;
					case c2s_get_lvl_pvpinfo _:
						s2c_lvl_pvpinfo_board_res board = new s2c_lvl_pvpinfo_board_res();
						board.infos = new List<msg_pvipinfo_board>();
						if (level != null)
						{
							msg_pvipinfo_board self = new msg_pvipinfo_board();
							self.cid = (uint)ch.cid;
							self.idx = 1;
							self.sideid = (uint)ch.camp;
							board.infos.Add(self);
						}
						Send(board);
						return true;
					case c2s_get_recommend_buddy _:
						s2c_recommend_buddy rec = new s2c_recommend_buddy();
						rec.buddys = new List<msg_buddy>();
						List<Session> near;
						lock (side)
							near = new List<Session>(side.online.Values);
						foreach (Session s in near)
						{
							if (s == this || Buddys(1).Contains((uint)s.ch.cid))
								continue;
							msg_buddy b = new msg_buddy();
							b.fcid = (uint)s.ch.cid;
							b.name = s.ch.name;
							b.type = 1;
							b.lvl = s.ch.lvl;
							b.carr = s.ch.carr;
							b.carrlvl = s.ch.clvl;
							b.sex = s.ch.sex;
							b.camp = s.ch.camp;
							b.online = 1;
							rec.buddys.Add(b);
						}
						Send(rec);
						return true;
					case c2s_pick_drop_item pick:
						PickDrop(req, pick.dpid);
						return true;
					case c2s_leave_lvl _:
						if (level == null)
						{
							Refuse(req, ERR_LEVEL);
							return true;
						}
						// The level keeps where the player stood, not the map: back to the start map.
						LeaveLevel();
						mapid = START_MAP;
						SendMap();
						return true;
				}
				return false;
			}

			/// <summary>
			/// Takes cnt of tpid out of the bag and sends the change; false when the bag holds fewer.
			/// </summary>
			bool Take(uint tpid, uint cnt)
			{
				ItemInfo it = Stack(tpid, cnt);
				if (it != null)
					TakeItem(it, cnt);
				return it != null;
			}

			/// <summary>
			/// A bag stack of tpid holding at least cnt, or null.
			/// </summary>
			ItemInfo Stack(uint tpid, uint cnt)
			{
				foreach (ItemInfo it in me.bag.Values)
				{
					if (it.tpid == tpid && it.cnt >= cnt)
						return it;
				}
				return null;
			}
		}
	}
}
