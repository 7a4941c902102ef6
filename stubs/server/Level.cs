// Server stand-in, levels (instanced dungeons): entering (every team member within the
// difficulty's level range, else s2c_lvl_err_msg names the one outside; paying its cost item, and
// beyond the day's free entries a bought one) creates the level with the monsters its level.xml
// entry names (hp from mons.xml), target and ground skills take the skill's dmg (skils.xml) off the monster aimed at,
// the last monster's death (or the last thing collected, up to its collect_cnt) finishes the level
// with the rewards of its difficulty's win_awd, score_awd_tm, its fin_awd or awd (tm: minutes);
// a strike's hit and death (and the drops it leaves: Drops.cs), and a win's rewards and result, go to
// every player in the level;
// the player enters at its map's x/y when given; leaving puts the player back where they stood
// before; a collect level tells its count first, a level with tmtrig entries its time triggers
// (s2c_add_npcs) last.
// A win keeps the level's best score (the score_awd_tm times met, 3 without them) and a tower
// floor's next floor; the tower's sweep takes one of the day's resets (general.xml tower), else a
// bought one, and keeps the chapter's reward until it is claimed.
// A level with a time check (tmchk) is refused outside its window.
// Also respawning (in place with a member's free respawn or the revive stone, or in town) and the
// level queries of c2s_ply_msg.
using System;
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_LEVEL = -102, ERR_LEVEL_TIME = -133;

		class Level
		{
			public uint ltpid, llid, diff, endTm, backX, backY;
			public XmlElement conf;
			/// <summary>The living monsters: iid -> (mid, hp, max hp, x, y).</summary>
			public Dictionary<uint, int[]> mons = new Dictionary<uint, int[]>();
		}

		partial class Session
		{
			Level level;
			/// <summary>The player's guide query waits for a change; the last answer sent to it.</summary>
			bool levelAsked;
			string levelInfo;

			static uint Now()
			{
				return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			}

			bool Level(Iclient_requst req)
			{
				switch (req)
				{
					case c2s_create_lvl create:
						Level before = level;
						EnterLevel(req, create.ltpid, create.diff_lvl);
						if (level != before && create.rank >= 0 && level.conf.HasAttribute("ladder"))
							FinishLevel(LadderFight(create.rank));
						return true;
					case c2s_enter_lvl enter:
						EnterLevel(req, enter.llid, enter.diff_lvl);
						return true;
					case c2s_cast_target_skill target:
						CastSkill(target.sid, target.to_iid);
						return true;
					case c2s_cast_self_skill self:
						CastSkill(self.sid, 0);
						return true;
					case c2s_cast_ground_skill ground:
						CastSkill(ground.sid, ground.to_iid);
						return true;
					case c2s_collect_itm col:
						uint got;
						me.collected.TryGetValue(level == null ? 0 : level.ltpid, out got);
						if (level == null || !level.mons.ContainsKey(col.to_iid) || got >= U(level.conf, "collect_cnt", uint.MaxValue))
						{
							Refuse(req, ERR_LEVEL);
							return true;
						}
						level.mons.Remove(col.to_iid);
						me.collected[level.ltpid] = ++got;
						s2c_collect_res cres = new s2c_collect_res();
						cres.ltpid = level.ltpid;
						cres.collect_cnt = got;
						Send(cres);
						LevelInfoToAll(level);
						if (level.mons.Count == 0)
							FinishLevel();
						return true;
					case c2s_tower_sweep sweep:
						TowerSweep(req, sweep);
						return true;
					case c2s_respawn rsp:
						// In place (type 2) with one of a member's free respawns, else only for the respawn
						// item, which it takes; else (type 1) in town.
						bool free = rsp.type == 2 && me.vip.respawn > 0 && me.vip.expire_tm > Now();
						if (rsp.type == 2 && !free && !Take(rsp.itmtp, 1))
						{
							Refuse(req, ERR_NO_ITEM);
							return true;
						}
						if (free)
							me.vip.respawn--;
						Respawn(rsp.type != 2, rsp.type != 2 ? " in town" : free ? " in place, a free respawn (" + me.vip.respawn + " left)" : " in place, taking item " + rsp.itmtp);
						return true;
					case c2s_ply_msg ply when ply.tp == (int)cy_ccmd_tp.cy_ccmd_ply_msg || ply.tp == 28:
						if (level == null)
							return true;
						lock (this)
							levelAsked = true;
						SendLevelInfo();
						return true;
					case c2s_ply_msg ply when ply.tp == XyClientEvtTp.MESSAGETP_CHANGE_LVLOT:
						XmlElement add = level == null ? null : (XmlElement)level.conf.SelectSingleNode("add_time[@id='" + ply.add_time_id + "']");
						if (add == null)
						{
							Refuse(req, ERR_LEVEL);
							return true;
						}
						uint buy = Math.Max(1u, ply.buy_cnt);
						if (!Pay(req, 0, U(add, "costyb") * buy))
							return true;
						level.endTm += U(add, "tm") * buy;
						SendLevel();
						return true;
				}
				return false;
			}

			/// <summary>
			/// Full hp and mp, in town or back on the map where the player stands (the client's
			/// same-map entry brings it back to life).
			/// </summary>
			void Respawn(bool town, string how)
			{
				Console.WriteLine("[server] " + ch.name + " respawns" + how);
				if (deathTimer != null)
					deathTimer.Dispose();
				deathTimer = null;
				hurt = spentMp = 0;
				SendAtt();
				if (town)
				{
					LeaveLevel();
					mapid = START_MAP;
				}
				SendMap();
			}

			/// <summary>
			/// Creates level ltpid for the player (refused when it is unknown, the player's level is
			/// outside the difficulty's attchk, the time outside the level's window or a guild war's
			/// player has no guild) and moves the player
			/// onto its map, with the team's members who were ready at the leader's check.
			/// </summary>
			void EnterLevel(Iclient_requst req, uint ltpid, uint diff)
			{
				XmlElement conf = side.Conf("level", "//lvl[@tpid='" + ltpid + "']");
				XmlElement chk = conf == null ? null : (XmlElement)conf.SelectSingleNode("diff_lvl[@lv='" + Math.Max(1u, diff) + "']/attchk");
				if (conf == null || (chk != null && (ch.lvl < U(chk, "min") || ch.lvl > U(chk, "max", uint.MaxValue))))
				{
					Refuse(req, ERR_LEVEL);
					return;
				}
				// A level with a time check (tmchk: the camp war, the guild war, the world battle) opens within its window only.
				if (conf.SelectSingleNode("tmchk") != null && !InWindow(conf))
				{
					Refuse(req, ERR_LEVEL_TIME);
					return;
				}
				// The guild wars (levels 502, 512) take guild members only.
				if ((ltpid == 502 || ltpid == 512) && me.clanid == 0)
				{
					Refuse(req, ERR_NO_CLAN);
					return;
				}
				TeamState team;
				lock (side)
					side.teams.TryGetValue(me.tid, out team);
				if (team != null && !InRange(team, ltpid, diff))
					return;
				if (!PayEntry(req, conf, diff))
					return;
				Level lvl = new Level();
				lvl.conf = conf;
				lvl.ltpid = ltpid;
				lvl.diff = diff;
				lvl.endTm = Now() + U(conf, "tm", 10) * 60;
				lvl.backX = level != null ? level.backX : x;
				lvl.backY = level != null ? level.backY : y;
				// The level's entrance (its map's x/y, hundredths), else where the player stood.
				x = U(conf["map"], "x", x);
				y = U(conf["map"], "y", y);
				s2c_monster_enter_zone zone = new s2c_monster_enter_zone();
				zone.monsters = new List<monstersC>();
				lock (side)
				{
					lvl.llid = side.nextIid++;
					foreach (XmlElement m in conf.SelectNodes("mon"))
					{
						int hp = (int)U(side.Conf("mons", "//mon[@id='" + m.GetAttribute("mid") + "']"), "hp", 1);
						for (uint i = U(m, "cnt", 1); i > 0; i--)
						{
							monstersC mon = new monstersC();
							mon.mid = U(m, "mid");
							mon.iid = side.nextIid++;
							// Its place: the level's mon x/y (hundredths), else in a row beside the player's.
							mon.x = U(m, "x", x + 100 + 50 * (uint)zone.monsters.Count);
							mon.y = U(m, "y", y);
							lvl.mons[mon.iid] = new int[] { (int)mon.mid, hp, hp, (int)mon.x, (int)mon.y };
							zone.monsters.Add(mon);
						}
					}
				}
				// The leader's entry after a passed ready check takes the members who were ready along,
				// into the same level at the leader's place.
				List<Session> going = new List<Session> { this };
				if (team != null && team.going != null && team.members[0] == (uint)ch.cid)
				{
					going = OnlineOf(team.going);
					team.going = null;
				}
				foreach (Session s in going)
				{
					lock (s.turn)
						s.Arrive(lvl, x, y, zone);
				}
			}

			/// <summary>
			/// Whether one of a level's time windows (tmchk: dtb to dte, in the game's time of day, KST, as
			/// the client's NPC dialog reads them) is open now.
			/// </summary>
			static bool InWindow(XmlElement conf)
			{
				uint now = (Now() + 9 * 3600) % 86400;
				foreach (XmlElement chk in conf.SelectNodes("tmchk"))
				{
					if (now >= DaySecs(chk["dtb"]) && now < DaySecs(chk["dte"]))
						return true;
				}
				return false;
			}

			static uint DaySecs(XmlElement t)
			{
				return U(t, "h") * 3600 + U(t, "min") * 60 + U(t, "s");
			}

			/// <summary>
			/// The player onto level lvl's map at x/y: the level, its collect count, monsters and time triggers.
			/// </summary>
			void Arrive(Level lvl, uint x, uint y, s2c_monster_enter_zone zone)
			{
				XmlElement conf = lvl.conf;
				uint ltpid = lvl.ltpid;
				this.x = x;
				this.y = y;
				level = lvl;
				levelInfo = null;
				mapid = U(conf["map"], "id", START_MAP);
				SendMap();
				if (conf.HasAttribute("collect_cnt"))
				{
					uint got;
					me.collected.TryGetValue(ltpid, out got);
					s2c_collect_res cres = new s2c_collect_res();
					cres.ltpid = ltpid;
					cres.collect_cnt = got;
					Send(cres);
				}
				SendLevel();
				Send(zone);
				// The level's time triggers (tmtrig showid, tm: seconds from its start), its guide's stages.
				XmlNodeList trigs = conf.SelectNodes("tmtrig");
				if (trigs.Count > 0)
				{
					s2c_add_npcs stages = new s2c_add_npcs();
					stages.tmtrigs = new List<tmtrigs>();
					foreach (XmlElement t in trigs)
					{
						tmtrigs trig = new tmtrigs();
						trig.showid = U(t, "showid");
						trig.tm = Now() + U(t, "tm");
						stages.tmtrigs.Add(trig);
					}
					Send(stages);
				}
				LevelInfoToAll(lvl);
			}

			/// <summary>
			/// Takes the entry's cost: the item of the difficulty's cost/expenditm, and once the day's
			/// daycnt free entries are used, one of canbuy_enter_lvl_conf's cnt bought entries at its
			/// costyb. Refuses req (false) when something is missing.
			/// </summary>
			bool PayEntry(Iclient_requst req, XmlElement conf, uint diff)
			{
				uint[] cnt = LevelCnt(U(conf, "tpid"));
				XmlElement buy = (XmlElement)conf.SelectSingleNode("canbuy_enter_lvl_conf");
				XmlElement itm = (XmlElement)conf.SelectSingleNode("diff_lvl[@lv='" + Math.Max(1u, diff) + "']/cost/expenditm");
				ItemInfo have = itm == null ? null : Stack(U(itm, "tpid"), U(itm, "cnt", 1));
				bool free = !conf.HasAttribute("daycnt") || cnt[0] < U(conf, "daycnt");
				if ((itm != null && have == null) || (!free && (buy == null || cnt[1] >= U(buy, "cnt"))))
				{
					Refuse(req, ERR_LEVEL);
					return false;
				}
				if (!free && !Pay(req, 0, U(buy, "costyb")))
					return false;
				if (have != null)
					TakeItem(have, U(itm, "cnt", 1));
				cnt[free ? 0 : 1]++;
				SendLevelCnt(conf);
				return true;
			}

			/// <summary>
			/// Today's free entries used and entries bought of a level.
			/// </summary>
			uint[] LevelCnt(uint ltpid)
			{
				uint[] cnt;
				if (!me.lvlCnt.TryGetValue(ltpid, out cnt) || cnt[2] != Now() / 86400)
					me.lvlCnt[ltpid] = cnt = new uint[] { 0, 0, Now() / 86400 };
				return cnt;
			}

			/// <summary>
			/// The entries left of every level (short.MaxValue: no daily limit).
			/// </summary>
			void SendLevelCnts()
			{
				foreach (XmlElement conf in side.Confs("level", "//lvl"))
					SendLevelCnt(conf);
			}

			void SendLevelCnt(XmlElement conf)
			{
				uint[] cnt = LevelCnt(U(conf, "tpid"));
				s2c_lvl_cnt msg = new s2c_lvl_cnt();
				msg.ltpid = U(conf, "tpid");
				msg.residue = conf.HasAttribute("daycnt") ? (int)U(conf, "daycnt") - (int)cnt[0] : short.MaxValue;
				msg.canbuy = (int)U((XmlElement)conf.SelectSingleNode("canbuy_enter_lvl_conf"), "cnt") - (int)cnt[1];
				me.lvlScore.TryGetValue(msg.ltpid, out msg.score);
				Send(msg);
			}

			/// <summary>
			/// The tower's resets left today and to buy, and its floor played next.
			/// </summary>
			void SendTower()
			{
				XmlElement tower = side.Conf("general", "//tower");
				uint[] cnt = LevelCnt(0);
				s2c_lvlmis_info info = new s2c_lvlmis_info();
				info.reset_cnt = U(tower, "resetcnt") - Math.Min(cnt[0], U(tower, "resetcnt"));
				info.can_buy_reset_cnt = U(tower, "buycnt") - Math.Min(cnt[1], U(tower, "buycnt"));
				info.floor = me.towerFloor;
				Send(info);
			}

			/// <summary>
			/// Op 1 sweeps a chapter that has a floor passed: one of the day's resets, else a bought one
			/// (costyb), for the chapter's reward (its lvlmis awdID_b / awdID_g by sex), which op 2
			/// puts in the bag.
			/// </summary>
			void TowerSweep(Iclient_requst req, c2s_tower_sweep sweep)
			{
				if (sweep.op == 2)
				{
					foreach (msg_itm got in me.towerAwd ?? new List<msg_itm>())
						AddItem(got.id, got.cnt);
					me.towerAwd = null;
					return;
				}
				XmlElement tower = side.Conf("general", "//tower");
				XmlElement passed = side.Conf("level", "//lvlmis[@chapter='" + sweep.chapter + "' and @floor < " + me.towerFloor + "]");
				XmlElement awd = side.Conf("level", "//lvlmis[@chapter='" + sweep.chapter + "' and @awdID_b]");
				uint[] cnt = LevelCnt(0);
				bool free = cnt[0] < U(tower, "resetcnt");
				if (passed == null || awd == null || (!free && cnt[1] >= U(tower, "buycnt")))
				{
					Refuse(req, ERR_LEVEL);
					return;
				}
				if (!free && !Pay(req, 0, U(tower, "costyb")))
					return;
				cnt[free ? 0 : 1]++;
				msg_itm itm = new msg_itm();
				itm.id = U(awd, ch.sex == 0 ? "awdID_b" : "awdID_g");
				itm.cnt = 1;
				me.towerAwd = new List<msg_itm> { itm };
				s2c_tower_sweep_res res = new s2c_tower_sweep_res();
				res.itms = me.towerAwd;
				Send(res);
				SendTower();
			}

			void SendLevel()
			{
				s2c_enter_lvl_res res = new s2c_enter_lvl_res();
				if (level != null)
				{
					res.ltpid = level.ltpid;
					res.llid = level.llid;
					res.diff = level.diff;
					res.end_tm = level.endTm;
				}
				Send(res);
			}

			/// <summary>
			/// Back to the map the player entered the level from (the caller sends the new map).
			/// </summary>
			void LeaveLevel()
			{
				if (level == null)
					return;
				Level left = level;
				x = level.backX;
				y = level.backY;
				level = null;
				SendLevel();
				LevelInfoToAll(left);
			}

			/// <summary>
			/// The players in level lvl: the one who entered it and the team members who entered with them.
			/// </summary>
			List<Session> InLevel(Level lvl)
			{
				List<Session> res = new List<Session>();
				lock (side)
				{
					foreach (Session s in side.online.Values)
					{
						if (lvl != null && s.level == lvl)
							res.Add(s);
					}
				}
				return res;
			}

			/// <summary>
			/// Answers each held guide query in level lvl (after a change of its players or monsters).
			/// </summary>
			void LevelInfoToAll(Level lvl)
			{
				foreach (Session s in InLevel(lvl))
					s.SendLevelInfo();
			}

			/// <summary>
			/// Answers the player's held guide query (it asks again after each answer) once the level's
			/// players or monsters' hp differ from the last answer the player got.
			/// </summary>
			void SendLevelInfo()
			{
				Level lvl = level;
				if (lvl == null || !levelAsked)
					return;
				s2c_lvl_info_res info = new s2c_lvl_info_res();
				// The players in the level: the session's and its team members' who entered with it.
				info.plynum = (uint)InLevel(lvl).Count;
				info.mons = new List<monC>();
				string key = info.plynum.ToString();
				lock (lvl)
				{
					foreach (KeyValuePair<uint, int[]> m in lvl.mons)
					{
						monC mon = new monC();
						mon.mon_id = (uint)m.Value[0];
						mon.hp_per = (uint)(m.Value[1] * 100 / Math.Max(1, m.Value[2]));
						info.mons.Add(mon);
						key += "," + m.Key + ":" + mon.hp_per;
					}
				}
				lock (this)
				{
					if (!levelAsked || key == levelInfo)
						return;
					levelAsked = false;
					levelInfo = key;
					Send(info);
				}
			}

			void CastSkill(uint sid, uint to_iid)
			{
				// The rage skills (skils.xml angryskill) are cast as the others, though no character learns them.
				XmlElement sk = side.Conf("skils", "//skill[@id='" + sid + "'] | //angryskill[@id='" + sid + "']");
				Console.WriteLine("[server] " + ch.name + " casts skill " + sid + (to_iid != 0 ? " at " + to_iid : ""));
				s2c_cast_skill_res res = new s2c_cast_skill_res();
				res.res = sk != null ? 1 : ERR_UNKNOWN;
				res.mp_c = (int)U(sk, "mp");
				Send(res);
				if (sk != null)
				{
					spentMp = Math.Min(MAX_MP, spentMp + res.mp_c);
					MapMonsterStrikes(to_iid);
				}
				int[] mon;
				int dmg;
				if (sk == null)
					return;
				// Outside levels the monsters of the player's map and line.
				Dictionary<uint, int[]> mons;
				lock (side)
					mons = level != null ? level.mons : MapMons();
				// The players in a level (on a map) strike its monsters each from their own session: one at a time.
				lock ((object)level ?? side)
				{
					if (!mons.TryGetValue(to_iid, out mon) || mon[1] <= 0)
						return;
					dmg = Math.Min(mon[1], (int)U(sk, "dmg"));
					mon[1] -= dmg;
				}
				LevelInfoToAll(level);
				s2c_hp_change hit = new s2c_hp_change();
				hit.iid = to_iid;
				hit.hpchange = new msg_hpchange();
				hit.hpchange.frm_iid = iid;
				hit.hpchange.hpadd = -dmg;
				hit.hpchange.die = mon[1] <= 0;
				// A plain hit carries its damage only (a skill id on a plain hit reads as immune); the
				// killing blow also the skill, whose die type the fall plays, as a landed hit (3) so
				// that its damage shows too.
				if (hit.hpchange.die)
				{
					hit.hpchange.sid = sid;
					hit.hpchange.hited = 3;
				}
				// Every player in the level (on the map and line) sees the hit and the death, and each gets the win's rewards and result.
				List<Session> all = InLevel(level);
				if (level == null)
				{
					lock (side)
						all = Seen();
					all.Add(this);
				}
				foreach (Session s in all)
					s.Send(hit);
				if (mon[1] > 0)
					return;
				bool won;
				lock ((object)level ?? side)
				{
					mons.Remove(to_iid);
					won = level != null && mons.Count == 0;
				}
				OnKill((uint)mon[0]);
				Drop((uint)mon[0], (uint)mon[3], (uint)mon[4]);
				if (level == null)
					MapMonDied(mons, mon);
				if (!won)
					return;
				foreach (Session s in all)
				{
					// A player who has left the level since gets none.
					lock (s.turn)
					{
						if (s.level == level)
							s.FinishLevel();
					}
				}
			}

			/// <summary>
			/// The score_awd_tm entry of the quickest time the level was cleared within (seconds
			/// since its start), null when there is none.
			/// </summary>
			XmlElement ScoreAward(XmlElement diff)
			{
				XmlElement best = null;
				long took = Took();
				if (diff != null)
				{
					foreach (XmlElement e in diff.SelectNodes("score_awd_tm"))
					{
						if (took <= U(e, "tm") && (best == null || U(e, "tm") < U(best, "tm")))
							best = e;
					}
				}
				return best;
			}

			/// <summary>Seconds since the level's start.</summary>
			long Took()
			{
				return Now() - (level.endTm - U(level.conf, "tm", 10) * 60);
			}

			/// <summary>Exp gained (it floats over the player), raising the level as it passes the level's.</summary>
			void GainExp(uint exp)
			{
				if (exp == 0)
					return;
				me.exp += exp;
				s2c_mod_exp mod = new s2c_mod_exp();
				mod.exp = (int)exp;
				Send(mod);
				LevelUp();
			}

			/// <summary>
			/// Raises the level while the exp passes the level's (general.xml lvl_exp): what passes it
			/// carries into the next level; each new level tells its hp and max hp, and the team's
			/// members the new level.
			/// </summary>
			void LevelUp()
			{
				XmlElement row;
				while ((row = side.Conf("general", "//lvl_exp[@lvl='" + ch.lvl + "']")) != null && me.exp >= U(row, "exp"))
				{
					me.exp -= U(row, "exp");
					ch.lvl++;
					s2c_lvl_up up = new s2c_lvl_up();
					up.iid = iid;
					up.level = ch.lvl;
					Send(up);
					s2c_mod_exp mod = new s2c_mod_exp();
					mod.exp = -(int)U(row, "exp");
					Send(mod);
					// The max hp grows with the level (MaxHp): the new hp and max hp.
					SendAtt();
					// The team's members (the player too) see the new level on their rows.
					TeamState team;
					lock (side)
						side.teams.TryGetValue(me.tid, out team);
					if (team == null)
						continue;
					s2c_member_att_change mate = new s2c_member_att_change();
					mate.cid = (uint)ch.cid;
					mate.hp = MaxHp(ch) - hurt;
					mate.maxhp = MaxHp(ch);
					mate.level = ch.lvl;
					foreach (Session s in OnlineOf(team.members))
						s.Send(mate);
				}
			}

			/// <summary>
			/// The level is won: the exp, gold, gems and items of its difficulty's win_awd or
			/// score_awd_tm entry, or of a tower floor's fin_awd (as the result screen shows them), or else
			/// of its awd entry; or lost: its difficulty's lose_awd (a ladder fight); then the result.
			/// </summary>
			void FinishLevel(bool win = true)
			{
				XmlElement diff = (XmlElement)level.conf.SelectSingleNode("diff_lvl[@lv='" + Math.Max(1u, level.diff) + "']");
				XmlElement awd = !win ? (XmlElement)(diff == null ? null : diff.SelectSingleNode("lose_awd")) : (XmlElement)(diff == null ? null : diff.SelectSingleNode("win_awd")) ?? ScoreAward(diff) ?? (XmlElement)(level.conf.SelectSingleNode("fin_awd") ?? level.conf.SelectSingleNode("awd"));
				if (awd != null)
				{
					GainExp(U(awd, "exp"));
					me.gold += U(awd, "gld");
					me.yb += U(awd, "yb");
					SendMoney();
					foreach (XmlElement itm in awd.SelectNodes("itm"))
						AddItem(U(itm, itm.HasAttribute("id") ? "id" : "tpid"), U(itm, "cnt", 1));
				}
				// The best score: the score_awd_tm times met (3 for a level without them).
				uint stars = diff == null || diff.SelectSingleNode("score_awd_tm") == null ? 3u : 0u, best;
				if (diff != null)
				{
					foreach (XmlElement e in diff.SelectNodes("score_awd_tm"))
						stars += Took() <= U(e, "tm") ? 1u : 0u;
				}
				me.lvlScore.TryGetValue(level.ltpid, out best);
				if (win && stars > best)
				{
					me.lvlScore[level.ltpid] = stars;
					SendLevelCnt(level.conf);
				}
				XmlElement mis = side.Conf("level", "//lvlmis[@tpid='" + level.ltpid + "']");
				if (win && mis != null && U(mis, "floor") >= me.towerFloor)
				{
					me.towerFloor = U(mis, "floor") + 1;
					SendTower();
				}
				s2c_lvl_fin fin = new s2c_lvl_fin();
				fin.ltpid = level.ltpid;
				fin.win = fin.real_win = win;
				fin.close_tm = Now() + U(level.conf, "close_tm", 30);
				Send(fin);
			}
		}
	}
}
