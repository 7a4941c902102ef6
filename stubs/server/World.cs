// Server stand-in, world: map travel, lines (the busy mark of a line is how many players are on it),
// the PK mode (told to everyone online), the camp (chosen once), movement, and the map's monsters
// (maps.xml mon, each map and line its own; hit and killed as a level's, with the row's exp to the killer,
// back after its respawn seconds) striking back at a player who casts a skill on their map outside
// levels; the view: players on one map, line and level run see each other enter, move and leave, and
// outside levels the map's monsters. A portal's map
// change lands the player at its link's to_x, to_y; the moves the client stamped before the change was
// sent (on the old map) are not taken, and a change to the map the player is on changes nothing.
using System;
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		const uint LINES = 2;
		/// <summary>A character's mp (it does not grow with the level).</summary>
		const int MAX_MP = 100;
		/// <summary>Seconds the death prompt counts down (Health.cs) before the player respawns in town.</summary>
		const int RESPAWN_WAIT = 30;

		/// <summary>The living monsters of each map and line outside levels ("map/line"): iid -> (mid, hp,
		/// max hp, x, y, the index of its maps.xml mon row).</summary>
		Dictionary<string, Dictionary<uint, int[]>> mapMons = new Dictionary<string, Dictionary<uint, int[]>>();

		/// <summary>Map mon row i (cells; hp from mons.xml) among a map and line's monsters (call under lock (this)).</summary>
		monstersC MapMonEnters(Dictionary<uint, int[]> mons, XmlElement row, int i)
		{
			monstersC mon = new monstersC();
			mon.mid = U(row, "mid");
			mon.iid = nextIid++;
			mon.x = U(row, "x") * 100;
			mon.y = U(row, "y") * 100;
			int hp = (int)U(Conf("mons", "//mon[@id='" + mon.mid + "']"), "hp", 1);
			mons[mon.iid] = new int[] { (int)mon.mid, hp, hp, (int)mon.x, (int)mon.y, i };
			return mon;
		}

		partial class Session
		{
			uint line;
			/// <summary>The hp lost and the mp spent since entering the world or respawning.</summary>
			int hurt, spentMp;
			/// <summary>Set at a death: the respawn in town once the prompt's time runs out.</summary>
			System.Threading.Timer deathTimer;
			/// <summary>Set at a portal's landing (landingTm: when it was sent, the server's clock in ms as moves
			/// stamp it) until a move stamped after it shows the client on the new map.</summary>
			bool landing;
			uint landingTm;

			/// <summary>
			/// A cast outside levels on a map with living monsters draws a strike from the one aimed at,
			/// else the first: its atk (mons.xml) off the caster's hp, told as an hp change (die at 0; the
			/// dead are left alone, and respawn in town when the death prompt's time runs out).
			/// </summary>
			void MapMonsterStrikes(uint to_iid)
			{
				if (level != null || hurt >= MaxHp(ch))
					return;
				int[] mon = null;
				lock (side)
				{
					if (!MapMons().TryGetValue(to_iid, out mon))
						foreach (int[] m in MapMons().Values)
							mon = mon ?? m;
				}
				if (mon == null)
					return;
				int dmg = Math.Min(MaxHp(ch) - hurt, (int)U(side.Conf("mons", "//mon[@id='" + mon[0] + "']"), "atk"));
				hurt += dmg;
				Console.WriteLine("[server] monster " + mon[0] + " strikes " + ch.name + ": hp " + (MaxHp(ch) - hurt));
				s2c_hp_change hit = new s2c_hp_change();
				hit.iid = iid;
				hit.hpchange = new msg_hpchange();
				hit.hpchange.hpadd = -dmg;
				hit.hpchange.die = hurt >= MaxHp(ch);
				Send(hit);
				if (hit.hpchange.die)
					deathTimer = new System.Threading.Timer(_ => TimedRespawn(), null, RESPAWN_WAIT * 1000, System.Threading.Timeout.Infinite);
			}

			void TimedRespawn()
			{
				lock (turn)
				{
					if (hurt >= MaxHp(ch) && side.Online((uint)ch.cid) == this)
						Respawn(true, " in town, the prompt's time out");
				}
			}

			/// <summary>Where the player was last shown to others (inView: somewhere).</summary>
			bool inView;
			uint viewMap, viewLine;
			Level viewLevel;

			/// <summary>The others shown where this player is shown (call under lock (side)).</summary>
			List<Session> Seen()
			{
				List<Session> res = new List<Session>();
				foreach (Session s in side.online.Values)
				{
					if (s != this && inView && s.inView && s.viewMap == viewMap && s.viewLine == viewLine && s.viewLevel == viewLevel)
						res.Add(s);
				}
				return res;
			}

			playersC Shown()
			{
				playersC p = new playersC();
				p.iid = iid;
				p.cid = (uint)ch.cid;
				p.name = ch.name;
				p.carr = ch.carr;
				p.sex = ch.sex;
				p.level = ch.lvl;
				p.camp = ch.camp;
				p.clanid = me.clanid;
				p.x = x;
				p.y = y;
				return p;
			}

			/// <summary>
			/// After a map entry: the players of the old place are told this one left; this one is
			/// told of those at the new place, and they of it.
			/// </summary>
			void EnterView()
			{
				lock (side)
				{
					LeaveView();
					inView = true;
					viewMap = mapid;
					viewLine = line;
					viewLevel = level;
					s2c_player_enter_zone them = new s2c_player_enter_zone();
					them.players = new List<playersC>();
					s2c_player_enter_zone mine = new s2c_player_enter_zone();
					mine.players = new List<playersC> { Shown() };
					foreach (Session s in Seen())
					{
						them.players.Add(s.Shown());
						s.Send(mine);
					}
					if (them.players.Count > 0)
						Send(them);
					// Outside levels the map's living monsters (a level's come with its entry).
					s2c_monster_enter_zone zone = new s2c_monster_enter_zone();
					zone.monsters = new List<monstersC>();
					foreach (KeyValuePair<uint, int[]> m in level == null ? MapMons() : new Dictionary<uint, int[]>())
						zone.monsters.Add(new monstersC { mid = (uint)m.Value[0], iid = m.Key, x = (uint)m.Value[3], y = (uint)m.Value[4] });
					if (zone.monsters.Count > 0)
						Send(zone);
				}
			}

			/// <summary>
			/// The living monsters of the player's map and line outside levels, those of its maps.xml mon
			/// rows at the first look (call under lock (side)).
			/// </summary>
			Dictionary<uint, int[]> MapMons()
			{
				Dictionary<uint, int[]> mons;
				if (!side.mapMons.TryGetValue(mapid + "/" + line, out mons))
				{
					side.mapMons[mapid + "/" + line] = mons = new Dictionary<uint, int[]>();
					List<XmlElement> rows = side.Confs("maps", "//map[@id='" + mapid + "']/mon");
					for (int i = 0; i < rows.Count; i++)
						side.MapMonEnters(mons, rows[i], i);
				}
				return mons;
			}

			/// <summary>
			/// A map monster killed by this player: its exp (maps.xml mon exp) to the killer; it comes back
			/// after its respawn seconds.
			/// </summary>
			void MapMonDied(Dictionary<uint, int[]> mons, int[] mon)
			{
				XmlElement row = side.Confs("maps", "//map[@id='" + mapid + "']/mon")[mon[5]];
				uint map = mapid, ln = line;
				GainExp(U(row, "exp"));
				System.Threading.Tasks.Task.Delay((int)U(row, "respawn", 30) * 1000).ContinueWith(_ => MapMonBack(map, ln, mons, row, mon[5]));
			}

			/// <summary>A killed map monster back where it stood, told to the players of its map and line.</summary>
			void MapMonBack(uint map, uint ln, Dictionary<uint, int[]> mons, XmlElement row, int i)
			{
				s2c_monster_enter_zone zone = new s2c_monster_enter_zone();
				lock (side)
				{
					zone.monsters = new List<monstersC> { side.MapMonEnters(mons, row, i) };
					Console.WriteLine("[server] monster " + zone.monsters[0].mid + " back on map " + map + " line " + ln);
					foreach (Session s in side.online.Values)
					{
						if (s.inView && s.viewMap == map && s.viewLine == ln && s.viewLevel == null)
							s.Send(zone);
					}
				}
			}

			/// <summary>Leaving the map or the game: those who saw the player are told.</summary>
			void LeaveView()
			{
				lock (side)
				{
					s2c_player_leave_zone leave = new s2c_player_leave_zone();
					leave.iid = iid;
					foreach (Session s in Seen())
						s.Send(leave);
					inView = false;
				}
			}

			bool World(Iclient_requst req)
			{
				switch (req)
				{
					case c2s_goto_map go:
						LeaveLevel();
						mapid = go.map_id;
						SendMap();
						return true;
					case c2s_begin_change_map change:
						// A request for the map the player is on (the client asks again while it stands on
						// the old map's portal) changes nothing.
						if (change.gto == mapid)
							return true;
						// The player lands at the link's to_x, to_y (cells, in centimetres as moves carry them).
						XmlElement link = side.Conf("maps", "//map[@id='" + mapid + "']/link[@goto='" + change.gto + "']");
						LeaveLevel();
						mapid = change.gto;
						if (link != null)
						{
							x = U(link, "to_x") * 100;
							y = U(link, "to_y") * 100;
						}
						landing = true;
						landingTm = (uint)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
						Console.WriteLine("[server] " + ch.name + " lands on map " + mapid + " at " + x / 100 + "," + y / 100);
						SendMap();
						return true;
					case c2s_get_line_info _:
						s2c_line_info_res lines = new s2c_line_info_res();
						lines.nor_line = LINES;
						lines.line_busy = new List<uint>();
						for (uint i = 0; i < LINES; i++)
							lines.line_busy.Add(0);
						lock (side)
						{
							foreach (Session s in side.online.Values)
								lines.line_busy[(int)(s.line % LINES)]++;
						}
						Send(lines);
						return true;
					case c2s_change_line cl:
						if (cl.idx >= LINES)
						{
							Refuse(req, -1);
							return true;
						}
						line = cl.idx;
						SendMap();
						return true;
					case c2s_set_pk pk:
						List<Session> all;
						lock (side)
							all = new List<Session>(side.online.Values);
						// The character keeps its mode: the next entry gives it (s2c_join_world_res).
						me.pk = pk.pk_state;
						s2c_pk_state st = new s2c_pk_state();
						st.iid = iid;
						st.pk_state = pk.pk_state;
						foreach (Session s in all)
							s.Send(st);
						return true;
					case c2s_set_camp camp:
						if (ch.camp != 0 || camp.camp < 1 || camp.camp > 2)
						{
							Refuse(req, ERR_UNKNOWN);
							return true;
						}
						ch.camp = camp.camp;
						s2c_camp_res res = new s2c_camp_res();
						res.camp = ch.camp;
						Send(res);
						return true;
					case c2s_move mv:
						// After a portal's landing, moves the client stamped before the change was sent (on the
						// old map) are not taken; those stamped after it are the new map's, wherever they start
						// (the client tells nothing once it has loaded the new map).
						if (landing && (int)(mv.start_tm - landingTm) <= 0)
						{
							Console.WriteLine("[server] " + ch.name + "'s move to " + mv.to_x / 100 + "," + mv.to_y / 100 + " from the old map not taken");
							return true;
						}
						landing = false;
						x = mv.to_x;
						y = mv.to_y;
						s2c_move seen = new s2c_move();
						seen.iid = iid;
						seen.frm_x = mv.frm_x;
						seen.frm_y = mv.frm_y;
						seen.to_x = mv.to_x;
						seen.to_y = mv.to_y;
						seen.start_tm = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
						lock (side)
						{
							foreach (Session s in Seen())
								s.Send(seen);
						}
						System.Console.WriteLine("[server] " + ch.name + " moves to " + x / 100 + "," + y / 100);
						return true;
				}
				return false;
			}
		}
	}
}
