// Server stand-in, the arena ladder (ranks sent 0-based, 0 the best, as the client shows rank + 1):
// players take the last rank at their first look; the opponents are the (up to three) players
// ranked nearest above, else below, filled up with monsters of mons.xml (again and again when it
// has fewer; ranked past the ladder's players, a monster's fight moves no one); a challenge uses
// one of the day's olarena_day_plunder_cnt (plus those bought at olarena_buy_cnt_cost_yb), the
// challenger wins when their combat power is not below the other's (a monster's: its combpt) and
// then takes the better rank; the items of the rank's rank_awd are given once a day; both players
// log the fight (a monster's, the challenger alone, naming it by its mid). A challenge naming no
// opponent (id 0) only asks for the ladder.
using System;
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_ARENA = -110;
		const int OPPONENTS = 3;

		/// <summary>The ladder: cids, best rank first.</summary>
		List<uint> ladder = new List<uint>();

		partial class Session
		{
			bool Arena(Iclient_requst req)
			{
				if (!(req is c2s_olarena_msg))
					return false;
				c2s_olarena_msg msg = (c2s_olarena_msg)req;
				uint today = Now() / 86400;
				if (me.arenaDay != today)
				{
					me.arenaDay = today;
					me.arenaUsed = me.arenaBought = 0;
				}
				XmlElement game = side.Conf("general", "//game");
				int left = (int)U(game, "olarena_day_plunder_cnt") + (int)me.arenaBought - (int)me.arenaUsed;
				int rank = RankOf((uint)ch.cid);
				switch (msg.op)
				{
					case 3:
						if (msg.id == 0)
							break;
						int at = (int)msg.rank;
						bool fight, mon;
						lock (side)
						{
							mon = at >= side.ladder.Count;
							fight = mon || at >= 0 && side.ladder[at] == msg.id && msg.id != (uint)ch.cid;
						}
						CharInfo enemy = mon ? null : side.server.FindChar(msg.id);
						if (!fight || !mon && enemy == null || left <= 0 || me.arenaCd > Now())
						{
							Refuse(req, ERR_ARENA);
							return true;
						}
						me.arenaUsed++;
						me.arenaCd = Now() + U(game, "olarena_cd_tm");
						if (mon)
						{
							// Won when the challenger's combat power is not below the monster's; the log
							// names it by its mid, as the client's monName rows are keyed.
							XmlElement m = side.Conf("mons", "//mon[@id='" + msg.id + "']");
							Log(me, U(m, "mid"), true, me.combpt >= U(m, "combpt"), (uint)rank - 1);
							break;
						}
						Player other = side.PlayerOf(enemy);
						bool win = me.combpt >= other.combpt;
						if (win && at < rank - 1)
						{
							lock (side)
							{
								side.ladder[at] = (uint)ch.cid;
								side.ladder[rank - 1] = msg.id;
							}
						}
						Log(me, msg.id, true, win, (uint)RankOf((uint)ch.cid) - 1);
						Log(other, (uint)ch.cid, false, !win, (uint)RankOf(msg.id) - 1);
						break;
					case 4:
						// Clearing the cooldown costs a gem a whole minute left (as the client prices it).
						if (me.arenaCd > Now() && !Pay(req, 0, (me.arenaCd - Now()) / 60))
							return true;
						me.arenaCd = 0;
						break;
					case 5:
						s2c_olarena_logs logs = new s2c_olarena_logs();
						logs.logs = me.arenaLogs;
						Send(logs);
						return true;
					case 6:
						XmlElement awd = side.Conf("general", "//rank_awd[@rank='" + rank + "']");
						if (awd == null || me.arenaAwdDay == today)
						{
							Refuse(req, ERR_ARENA);
							return true;
						}
						me.arenaAwdDay = today;
						foreach (XmlElement itm in awd.GetElementsByTagName("itm"))
							AddItem(U(itm, "id"), U(itm, "cnt"));
						break;
					case 7:
						uint cnt = Math.Max(1u, msg.cnt);
						if (me.arenaBought + cnt > U(game, "today_ladder_buy_cnt"))
						{
							Refuse(req, ERR_ARENA);
							return true;
						}
						if (!Pay(req, 0, U(game, "olarena_buy_cnt_cost_yb") * cnt))
							return true;
						me.arenaBought += cnt;
						break;
				}
				SendLadder();
				return true;
			}

			/// <summary>
			/// The player's rank (1 the best), putting them last on the ladder at their first look.
			/// </summary>
			int RankOf(uint cid)
			{
				lock (side)
				{
					if (!side.ladder.Contains(cid))
						side.ladder.Add(cid);
					return side.ladder.IndexOf(cid) + 1;
				}
			}

			/// <summary>
			/// The ladder level's fight with whoever holds 0-based rank at (the arena's challenge,
			/// op 3, a monster's card's a rank past the ladder's players): won when the challenge
			/// counted and was won; lost when it was refused.
			/// </summary>
			bool LadderFight(int at)
			{
				c2s_olarena_msg fight = new c2s_olarena_msg();
				fight.op = 3;
				fight.rank = (uint)at;
				List<XmlElement> mons = side.Confs("mons", "//mon");
				lock (side)
					fight.id = at < side.ladder.Count ? side.ladder[at] : U(mons[(at - side.ladder.Count) % mons.Count], "id");
				if (fight.id == (uint)ch.cid)
					return true;
				uint used = me.arenaUsed;
				int logs = me.arenaLogs.Count;
				Arena(fight);
				return me.arenaUsed > used && me.arenaLogs[logs].is_win;
			}

			static void Log(Player p, uint enemy, bool attack, bool win, uint rank)
			{
				msg_olarena_logs log = new msg_olarena_logs();
				log.enemy = enemy;
				log.is_attack = attack;
				log.is_win = win;
				log.rank_new = rank;
				log.tm = Now();
				p.arenaLogs.Add(log);
			}

			void SendLadder()
			{
				XmlElement game = side.Conf("general", "//game");
				int rank = RankOf((uint)ch.cid);
				s2c_olarena_ladder res = new s2c_olarena_ladder();
				// cd: when the cooldown ends (server seconds), as the hall counts it down; locked until then.
				res.cd = (int)me.arenaCd;
				res.cd_lock = me.arenaCd > Now();
				res.cawdcnt = (int)U(game, "olarena_day_plunder_cnt") + (int)me.arenaBought - (int)me.arenaUsed;
				res.buycnt = (int)me.arenaBought;
				res.awdfetched = me.arenaAwdDay == Now() / 86400;
				res.self = new msg_olarena_challenge();
				res.self.id = (uint)ch.cid;
				res.self.rank = (uint)rank - 1;
				res.self.combpt = (int)me.combpt;
				res.challenge = new List<msg_olarena_challenge>();
				int players;
				lock (side)
				{
					players = side.ladder.Count;
					int from = Math.Max(0, rank - 1 - OPPONENTS);
					for (int i = from; i < side.ladder.Count && res.challenge.Count < OPPONENTS; i++)
					{
						if (i == rank - 1)
							continue;
						msg_olarena_challenge c = new msg_olarena_challenge();
						c.id = side.ladder[i];
						c.rank = (uint)i;
						res.challenge.Add(c);
					}
				}
				List<XmlElement> mons = side.Confs("mons", "//mon");
				for (int i = 0; res.challenge.Count < OPPONENTS && i < mons.Count * OPPONENTS; i++)
				{
					msg_olarena_challenge c = new msg_olarena_challenge();
					c.id = U(mons[i % mons.Count], "id");
					c.combpt = (int)U(mons[i % mons.Count], "combpt");
					c.rank = (uint)(players + i);
					c.ismon = true;
					res.challenge.Add(c);
				}
				Send(res);
			}
		}
	}
}
