// Server stand-in, teams: a created team has the player as leader, a joining player (within the
// level range of the team's level) is added for every member (with direct join off once the leader agrees), a leaving one removed (told so, with
// an empty team; the next member leads then, the join requests to the old leader dropped, and the others get the whole team again), as is one whose session ends or who selects a character; the teams are listed, a player online
// without a team can be invited; the leader's ready check (every member within the level's range)
// goes to all, each member's Yes is taken once (and told to all), and once all are ready the leader
// is told to enter (its entry takes the ready members into its level); the leader's No ends it for
// all; a teammate's (or the spouse's) position is given.
using System;
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_TEAM = -105;

		class TeamState
		{
			public uint tid, ltpid, diff;
			/// <summary>The members' cids, the leader first.</summary>
			public List<uint> members = new List<uint>();
			/// <summary>While a ready check runs: the members ready so far (null: none runs).</summary>
			public List<uint> ready;
			/// <summary>The members ready when the check passed, whom the leader's entry takes along.</summary>
			public List<uint> going;
			/// <summary>Joins go in at once (c2s_set_dir_join; a new team's), else each waits for the leader's answer.</summary>
			public bool dirJoin = true;
			/// <summary>The players whose join waits for the leader's answer; the one the leader lets in now.</summary>
			public List<uint> asking = new List<uint>();
			public uint letIn;
		}

		Dictionary<uint, TeamState> teams = new Dictionary<uint, TeamState>();
		uint nextTid = 1;

		partial class Session
		{
			bool Team(Iclient_requst req)
			{
				TeamState team;
				lock (side)
					side.teams.TryGetValue(me.tid, out team);
				switch (req)
				{
					case c2s_create_team create:
						if (team != null)
						{
							Refuse(req, ERR_TEAM);
							return true;
						}
						team = new TeamState();
						team.ltpid = create.ltpid;
						team.diff = create.diff;
						team.members.Add((uint)ch.cid);
						lock (side)
						{
							team.tid = side.nextTid++;
							side.teams[team.tid] = team;
						}
						me.tid = team.tid;
						SendTeam(team);
						return true;
					case c2s_join_team join:
						TeamState to;
						lock (side)
							side.teams.TryGetValue(join.tid, out to);
						XmlElement chk = to == null ? null : side.Conf("level", "//lvl[@tpid='" + to.ltpid + "']/diff_lvl[@lv='" + to.diff + "']/attchk");
						if (team != null || to == null || (chk != null && (ch.lvl < U(chk, "min") || ch.lvl > U(chk, "max", uint.MaxValue))))
						{
							Refuse(req, team == null && to != null ? ERR_LEVEL : ERR_TEAM);
							return true;
						}
						// Direct join off: the leader is asked (once), and its agreement lets the player in.
						if (!to.dirJoin && to.letIn != (uint)ch.cid)
						{
							Session leader;
							lock (side)
							{
								if (to.asking.Contains((uint)ch.cid))
									return true;
								to.asking.Add((uint)ch.cid);
								leader = side.Online(to.members[0]);
							}
							s2c_join_team_req asked = new s2c_join_team_req();
							asked.req = new team_join_reqs();
							asked.req.cid = (uint)ch.cid;
							asked.req.name = ch.name;
							asked.req.level = ch.lvl;
							asked.req.carr = ch.carr;
							asked.req.carrlvl = ch.clvl;
							asked.req.sex = ch.sex;
							asked.req.camp = ch.camp;
							if (leader != null)
								leader.Send(asked);
							return true;
						}
						// The notice and the join in one step: of two joins at once, the later tells the earlier.
						s2c_add_teammate add = new s2c_add_teammate();
						List<Session> told;
						lock (side)
						{
							add.mate = Mate(ch, to.members.Count);
							told = OnlineOf(to.members);
							to.members.Add((uint)ch.cid);
						}
						foreach (Session s in told)
							s.Send(add);
						me.tid = to.tid;
						SendTeam(to);
						return true;
					case c2s_set_dir_join dir:
						if (team == null || team.members[0] != (uint)ch.cid)
						{
							Refuse(req, ERR_TEAM);
							return true;
						}
						team.dirJoin = dir.dir_join;
						return true;
					case c2s_get_pubed_team _:
						s2c_get_pubed_team_res pub = new s2c_get_pubed_team_res();
						pub.teaminfo = new List<team_info>();
						lock (side)
						{
							foreach (TeamState t in side.teams.Values)
							{
								CharInfo lead = side.server.FindChar(t.members[0]);
								if (lead == null)
									continue;
								team_info info = new team_info();
								info.tid = t.tid;
								info.ltpid = t.ltpid;
								info.ldiff = t.diff;
								info.lname = lead.name;
								info.lcarr = lead.carr;
								info.lsex = lead.sex;
								info.llevel = lead.lvl;
								info.camp = lead.camp;
								info.curcnt = (uint)t.members.Count;
								pub.teaminfo.Add(info);
							}
						}
						Send(pub);
						return true;
					case c2s_invite_join_team inv:
						Session to_s = side.Online(inv.cid);
						if (team == null || to_s == null || to_s.me.tid != 0)
						{
							Refuse(req, ERR_TEAM);
							return true;
						}
						s2c_invite_join_team ask = new s2c_invite_join_team();
						ask.cid = (uint)ch.cid;
						ask.name = ch.name;
						ask.tid = team.tid;
						to_s.Send(ask);
						return true;
					case c2s_team_ready rd:
						// The leader's client relays each member's Yes it is told of (Pad_TeamConfirm.SendSvreCentPly):
						// the member's own Yes was taken already, so the relay changes nothing, also after the check ended.
						if (team != null && rd.tp == 2 && rd.cid != 0 && rd.cid != (uint)ch.cid)
							return true;
						if (team == null || (rd.tp == 1 ? team.members[0] != (uint)ch.cid : team.ready == null))
						{
							Refuse(req, ERR_TEAM);
							return true;
						}
						// One member's answer at a time: two Yes at once each count, and the check passes once.
						lock (team)
						{
							s2c_create_team_res check = new s2c_create_team_res();
							check.res = true;
							if (rd.tp == 1)
							{
								if (!InRange(team, rd.ltpid, rd.diff))
									return true;
								team.ltpid = rd.ltpid;
								team.diff = rd.diff;
								team.ready = new List<uint> { (uint)ch.cid };
								check.tp = 1;
								check.cid = (uint)ch.cid;
							}
							else if (rd.tp == 2)
							{
								if (team.ready == null || team.ready.Contains((uint)ch.cid))
									return true;
								check.tp = 2;
								check.cid = (uint)ch.cid;
								team.ready.Add(check.cid);
							}
							else
							{
								check.tp = 3;
								check.res = false;
								check.cid = (uint)ch.cid;
								team.ready = null;
							}
							foreach (Session s in OnlineOf(team.members))
								s.Send(check);
							if (team.ready != null && team.ready.Count == team.members.Count)
							{
								team.going = team.ready;
								team.ready = null;
								s2c_create_team_res go = new s2c_create_team_res();
								go.tp = 3;
								go.res = true;
								go.cid = team.members[0];
								Session leader = side.Online(go.cid);
								if (leader != null)
									leader.Send(go);
							}
						}
						return true;
					case c2s_teammate_pos pos:
						Session mate = side.Online(pos.cid);
						// A teammate's place, or the spouse's (the couple page's teleport); one of them offline is
						// answered as an offline whisper is.
						bool ours = pos.cid == me.spouse || team != null && team.members.Contains(pos.cid);
						if (mate == null || !ours)
						{
							Refuse(req, ours ? ERR_CHAT : ERR_TEAM);
							return true;
						}
						s2c_create_team_res where = new s2c_create_team_res();
						where.tp = 4;
						where.res = true;
						where.cid = pos.cid;
						where.map_id = mate.mapid;
						where.x = mate.x;
						where.y = mate.y;
						Send(where);
						return true;
					case c2s_leave_team _:
						if (team == null)
						{
							Refuse(req, ERR_TEAM);
							return true;
						}
						s2c_rmv_teammate rmv = LeaveTeam(team);
						s2c_team_mates none = new s2c_team_mates();
						none.mates = new List<team_teammate>();
						Send(none);
						// The leaver learns of its own removal too (its team screen is reset).
						Send(rmv);
						return true;
				}
				return false;
			}

			/// <summary>
			/// The player leaves its team (a leave, its session's end, a character select): the others get the removal
			/// and the whole team again; the removal is returned (the leaver's own message).
			/// </summary>
			s2c_rmv_teammate LeaveTeam(TeamState team)
			{
				lock (side)
				{
					// The leader's going takes the join requests to it along.
					if (team.members[0] == (uint)ch.cid)
						team.asking.Clear();
					team.members.Remove((uint)ch.cid);
					if (team.members.Count == 0)
						side.teams.Remove(team.tid);
				}
				me.tid = 0;
				s2c_rmv_teammate rmv = new s2c_rmv_teammate();
				rmv.cid = (uint)ch.cid;
				foreach (Session s in OnlineOf(team.members))
				{
					s.Send(rmv);
					s.SendTeam(team);
				}
				return rmv;
			}

			/// <summary>
			/// Every member within the level range of level ltpid at difficulty diff; else the player is
			/// told which member is not (s2c_lvl_err_msg).
			/// </summary>
			bool InRange(TeamState team, uint ltpid, uint diff)
			{
				XmlElement chk = side.Conf("level", "//lvl[@tpid='" + ltpid + "']/diff_lvl[@lv='" + Math.Max(1u, diff) + "']/attchk");
				foreach (uint cid in team.members)
				{
					CharInfo c = side.server.FindChar(cid);
					if (chk != null && c != null && (c.lvl < U(chk, "min") || c.lvl > U(chk, "max", uint.MaxValue)))
					{
						s2c_lvl_err_msg err = new s2c_lvl_err_msg();
						err.cid = c.cid;
						err.res = ERR_LEVEL;
						Send(err);
						return false;
					}
				}
				return true;
			}

			List<Session> OnlineOf(List<uint> cids)
			{
				List<Session> res = new List<Session>();
				lock (side)
				{
					foreach (uint cid in cids)
					{
						Session s = side.Online(cid);
						if (s != null)
							res.Add(s);
					}
				}
				return res;
			}

			static team_teammate Mate(CharInfo c, int idx)
			{
				team_teammate m = new team_teammate();
				m.cid = (uint)c.cid;
				m.idx = idx;
				m.name = c.name;
				m.level = c.lvl;
				m.carr = c.carr;
				m.carrlvl = c.clvl;
				m.sex = c.sex;
				m.camp = c.camp;
				return m;
			}

			/// <summary>
			/// The whole team to the player (a member far away is one not online).
			/// </summary>
			void SendTeam(TeamState team)
			{
				s2c_team_mates msg = new s2c_team_mates();
				msg.tid = team.tid;
				msg.leader = team.members[0];
				msg.ltpid = team.ltpid;
				msg.mates = new List<team_teammate>();
				lock (side)
				{
					for (int i = 0; i < team.members.Count; i++)
					{
						CharInfo c = side.server.FindChar(team.members[i]);
						if (c == null)
							continue;
						team_teammate m = Mate(c, i);
						m.isFaraway = side.Online(m.cid) == null;
						msg.mates.Add(m);
					}
				}
				Send(msg);
			}
		}
	}
}
