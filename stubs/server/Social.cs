// Server stand-in, players among themselves: chat to everyone online (a private line to its sender
// and the online player it names only, a team or guild line to the sender's team or guild), a player's details, another
// player's profile (no bonus: the multipliers at their base, 1000), a player's cid by name, the relation lists (a player added is on the next list, a removed one is gone),
// marriage (a proposal goes to the player online it names; agreeing marries both, bond level 1, each
// wearing the ring proposed with), the couple's interactions (general.xml marrydlg: once a day each, their
// points to the bond, the kiss's gems), the bond raised (marrylvl: its points and stone), a ring put on; each
// change goes to both partners online with the couple's log.
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_BUDDY = -108, ERR_MARRY = -111, ERR_CHAT = -130, ERR_NO_TEAM = -131, ERR_NO_CLAN = -132;
		public const int ERR_BOND_PT = -134, ERR_BOND_TOP = -135, ERR_DONE_TODAY = -136;
		/// <summary>The chat channels (tp) of a team and of a guild.</summary>
		const uint CHAT_TEAM = 7, CHAT_CLAN = 4;

		partial class Session
		{
			bool Social(Iclient_requst req)
			{
				switch (req)
				{
					case c2s_chat_msg chat:
						List<Session> all;
						lock (side)
							all = new List<Session>(side.online.Values);
						Session target = null;
						if (chat.tp == 5)
						{
							CharInfo to = chat.to != 0 ? side.server.FindChar(chat.to) : side.server.FindCharByName(chat.name, true);
							target = to == null ? null : side.Online((uint)to.cid);
							if (target == null || target == this)
							{
								Refuse(req, ERR_CHAT);
								return true;
							}
							all = new List<Session> { this, target };
						}
						else if (chat.tp == CHAT_TEAM || chat.tp == CHAT_CLAN)
						{
							// A team line goes to the sender's team, a guild line to the guild; refused without one.
							uint group = chat.tp == CHAT_TEAM ? me.tid : me.clanid;
							if (group == 0)
							{
								Refuse(req, chat.tp == CHAT_TEAM ? ERR_NO_TEAM : ERR_NO_CLAN);
								return true;
							}
							all.RemoveAll(s => (chat.tp == CHAT_TEAM ? s.me.tid : s.me.clanid) != group);
						}
						foreach (Session s in all)
						{
							s2c_chat_msg msg = new s2c_chat_msg();
							msg.tp = chat.tp;
							msg.cid = (uint)ch.cid;
							msg.nm = ch.name;
							msg.msg = chat.msg;
							msg.sex = ch.sex;
							msg.carr = ch.carr;
							msg.camp = ch.camp;
							msg.vip = me.vip.vip;
							msg.selfflag = s == this ? 1u : 0u;
							if (target != null)
								msg.wispername = target.ch.name;
							s.Send(msg);
						}
						return true;
					case c2s_get_player_detail_info _:
						s2c_player_detail_info info = new s2c_player_detail_info();
						info.cid = (uint)ch.cid;
						info.name = ch.name;
						info.level = ch.lvl;
						info.hp = info.max_hp = MaxHp(ch);
						Send(info);
						return true;
					case c2s_query_ply_info q:
						CharInfo other = side.server.FindChar(q.cid);
						if (other == null)
							return true;
						s2c_query_ply_info_res res = new s2c_query_ply_info_res();
						res.cid = (uint)other.cid;
						res.name = other.name;
						res.level = other.lvl;
						res.carr = other.carr;
						res.carrlvl = other.clvl;
						res.sex = other.sex;
						res.camp = other.camp;
						res.clanid = side.PlayerOf(other).clanid;
						res.hp = res.max_hp = MaxHp(other);
						res.atk_mul = res.matk_mul = res.def_mul = res.mdef_mul = res.hp_mul = res.direct_add_all_atk = 1000;
						Send(res);
						return true;
					case c2s_query_cid_by_name byName:
						CharInfo named = side.server.FindCharByName(byName.name, byName.exact);
						s2c_query_cid_by_name_res idRes = new s2c_query_cid_by_name_res();
						idRes.name = byName.name;
						idRes.cid = named == null ? 0u : (uint)named.cid;
						Send(idRes);
						return true;
					case c2s_get_buddy get:
						SendBuddys(get.type);
						return true;
					case c2s_add_buddy add:
						if (add.cid == (uint)ch.cid || side.server.FindChar(add.cid) == null || Buddys(add.type).Contains(add.cid))
						{
							Refuse(req, ERR_BUDDY);
							return true;
						}
						Buddys(add.type).Add(add.cid);
						SendBuddys(add.type);
						return true;
					case c2s_rmv_buddy rmv:
						if (!Buddys(rmv.type).Remove(rmv.cid))
						{
							Refuse(req, ERR_BUDDY);
							return true;
						}
						SendBuddys(rmv.type);
						return true;
					case c2s_marry_msg up when up.tp == 4:
						// The bond raised: the level's points (kept over), and its stones where it asks for them.
						XmlElement lv = me.bond == null ? null : side.Conf("general", "//marrylvl[@lvl='" + me.bond.lvl + "']");
						ItemInfo stone = null;
						foreach (ItemInfo it in me.bag.Values)
							if (it.tpid == U(lv, "stone") && U(lv, "stone") != 0)
								stone = it;
						int err = lv == null ? ERR_MARRY : U(lv, "pt") == 0 ? ERR_BOND_TOP : me.bond.pt < U(lv, "pt") ? ERR_BOND_PT
							: U(lv, "stone") != 0 && (stone == null || stone.cnt < U(lv, "cnt", 1)) ? ERR_NO_ITEM : 0;
						if (err != 0)
						{
							Refuse(req, err);
							return true;
						}
						if (stone != null)
							TakeItem(stone, U(lv, "cnt", 1));
						me.bond.pt -= U(lv, "pt");
						me.bond.lvl++;
						SendCouple(2, (uint)me.bond.lvl);
						return true;
					case c2s_lovers_interact act:
						List<XmlElement> dlgs = side.Confs("general", "//marrydlg");
						int i = dlgs.FindIndex(e => U(e, "id") == act.id);
						if (me.bond == null || i < 0 || (Acts() & 1u << i) != 0)
						{
							Refuse(req, me.bond == null || i < 0 ? ERR_MARRY : ERR_DONE_TODAY);
							return true;
						}
						if (!Pay(req, 0, U(dlgs[i], "yb")))
							return true;
						me.acts |= 1u << i;
						me.bond.pt += U(dlgs[i], "pt");
						SendCouple(1, act.id);
						return true;
					case c2s_change_ring cr:
						ItemInfo ring;
						if (me.bond == null || !me.bag.TryGetValue(cr.id, out ring))
						{
							Refuse(req, ERR_MARRY);
							return true;
						}
						// The ring worn goes back into the bag.
						uint old = me.marryRing;
						me.marryRing = ring.tpid;
						TakeItem(ring, 1);
						AddItem(old, 1);
						SendCouple(3, ring.tpid);
						return true;
					case c2s_marry_msg marry:
						Session other_s = side.Online(marry.cid);
						bool asked = other_s != null && other_s.me.proposal == (uint)ch.cid;
						if (other_s == null || me.spouse != 0 || other_s.me.spouse != 0 || (marry.tp != 1 && !asked))
						{
							Refuse(req, ERR_MARRY);
							return true;
						}
						s2c_marry_res m = new s2c_marry_res();
						m.cid = (uint)ch.cid;
						if (marry.tp == 1)
						{
							me.proposal = marry.cid;
							me.ring = marry.id;
							m.id = marry.id;
							other_s.Send(m);
							return true;
						}
						other_s.me.proposal = 0;
						if (marry.tp == 3)
							return true;
						me.spouse = marry.cid;
						other_s.me.spouse = (uint)ch.cid;
						me.marryRing = other_s.me.marryRing = other_s.me.ring;
						me.bond = other_s.me.bond = new Bond();
						SendCouple(0, 0);
						return true;
				}
				return false;
			}

			/// <summary>
			/// The interactions done today (a bit each); none on a new day.
			/// </summary>
			uint Acts()
			{
				if (me.actsDay != Now() / 86400)
				{
					me.acts = 0;
					me.actsDay = Now() / 86400;
				}
				return me.acts;
			}

			/// <summary>
			/// Logs what the player did (tp 1 an interaction, 2 the bond raised, 3 a ring put on; 0 nothing) and
			/// sends the couple to both partners online: the spouse, the ring proposed with and worn, the bond.
			/// </summary>
			void SendCouple(uint tp, uint id)
			{
				if (tp != 0)
				{
					msg_lovers_log log = new msg_lovers_log();
					log.tm = Now();
					log.cid = (uint)ch.cid;
					log.tp = tp;
					log.id = id;
					me.bond.logs.Add(log);
				}
				foreach (Session s in new[] { this, side.Online(me.spouse) })
				{
					if (s == null)
						continue;
					s2c_marry_res m = new s2c_marry_res();
					m.cid = s.me.spouse;
					m.id = s.me.marryRing;
					m.lvl = s.me.bond.lvl;
					m.pt = s.me.bond.pt;
					m.acts = s.Acts();
					EquipInfo worn = new EquipInfo();
					worn.tpid = s.me.marryRing;
					worn.cnt = 1;
					m.eqp = new List<EquipInfo> { worn };
					m.logs = s.me.bond.logs;
					s.Send(m);
				}
			}

			static int MaxHp(CharInfo c)
			{
				return 100 * c.lvl;
			}

			/// <summary>
			/// The character's hp and mp, and their maxima.
			/// </summary>
			void SendAtt()
			{
				s2c_self_attchange att = new s2c_self_attchange();
				att.hp = MaxHp(ch) - hurt;
				att.max_hp = MaxHp(ch);
				att.mp = MAX_MP - spentMp;
				att.max_mp = MAX_MP;
				Send(att);
			}

			List<uint> Buddys(uint type)
			{
				List<uint> cids;
				if (!me.buddys.TryGetValue(type, out cids))
					me.buddys[type] = cids = new List<uint>();
				return cids;
			}

			/// <summary>
			/// One relation list, each entry with the player's current level and whether they are online.
			/// </summary>
			void SendBuddys(uint type)
			{
				s2c_buddy_list list = new s2c_buddy_list();
				list.type = type;
				list.buddys = new List<msg_buddy>();
				foreach (uint cid in Buddys(type))
				{
					CharInfo c = side.server.FindChar(cid);
					if (c == null)
						continue;
					msg_buddy b = new msg_buddy();
					b.fcid = cid;
					b.name = c.name;
					b.type = type;
					b.lvl = c.lvl;
					b.carr = c.carr;
					b.carrlvl = c.clvl;
					b.sex = c.sex;
					b.camp = c.camp;
					b.online = side.Online(cid) != null ? 1u : 0u;
					list.buddys.Add(b);
				}
				Send(list);
			}
		}
	}
}
