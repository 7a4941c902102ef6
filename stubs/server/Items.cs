// Server stand-in, the temporary warehouse: a new character finds general.xml's <tempware> items in
// it (as rewards that did not fit the bag), each with its items.xml quality; the list is sent on
// asking, an item taken goes into the bag, and a sort orders the list by item template. Trial
// items: a mission's accept lends them for a time.
// A used item gives what its conf holds.
using System;
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		partial class Session
		{
			bool Items(Iclient_requst req)
			{
				switch (req)
				{
					case c2s_temp_get_items _:
						SendTemp();
						return true;
					case c2s_trans_repo_itm t:
						ItemInfo it = Temp().Find(e => e.id == t.id);
						if (it == null)
						{
							Refuse(req, ERR_UNKNOWN);
							return true;
						}
						me.temp.Remove(it);
						AddItem(it.tpid, it.cnt);
						SendTemp();
						return true;
					case c2s_sort_pkg s when s.tp == 3:
						Temp().Sort((a, b) => a.tpid.CompareTo(b.tpid));
						s2c_item_change order = new s2c_item_change();
						order.temprepoitmidx = new List<itmidx>();
						for (int i = 0; i < me.temp.Count; i++)
						{
							itmidx idx = new itmidx();
							idx.itemid = me.temp[i].tpid;
							idx.itemidx = (uint)i;
							order.temprepoitmidx.Add(idx);
						}
						Send(order);
						return true;
				}
				return false;
			}

			List<ItemInfo> Temp()
			{
				if (me.temp == null)
				{
					me.temp = new List<ItemInfo>();
					foreach (XmlElement e in side.Confs("general", "//tempware/itm"))
					{
						ItemInfo it = new ItemInfo();
						it.id = me.nextItemId++;
						it.tpid = U(e, "tpid");
						it.cnt = U(e, "cnt");
						it.qual = U(side.Conf("items", "//item[@id='" + it.tpid + "']/conf"), "qual");
						me.temp.Add(it);
					}
				}
				return me.temp;
			}

			/// <summary>
			/// A mission's accept lends its trial items (mis.xml accept/itm: tpid, cnt, tm seconds): they
			/// come into the bag expiring tm seconds from now.
			/// </summary>
			void LendTrialItems(uint misid)
			{
				foreach (XmlElement e in side.Confs("mis", "//mis[@id='" + misid + "']/accept/itm"))
					AddItem(U(e, "tpid"), U(e, "cnt", 1), Now() + U(e, "tm"));
			}

			/// <summary>
			/// A used item gives, each use, what its items.xml conf holds: its itm rows (tpid, cnt; a gift
			/// bag) into the bag, its hp and mp back to a living player (a potion; told as an hp change and
			/// as the own attributes), its qexp skill points (an exp scroll).
			/// </summary>
			void UseContents(uint tpid, uint cnt)
			{
				XmlElement conf = side.Conf("items", "//item[@id='" + tpid + "']/conf");
				if (conf == null)
					return;
				foreach (XmlElement itm in conf.SelectNodes("itm"))
					AddItem(U(itm, "tpid"), U(itm, "cnt", 1) * cnt);
				int heal = Math.Min(hurt, (int)(U(conf, "hp") * cnt)), mp = Math.Min(spentMp, (int)(U(conf, "mp") * cnt));
				if (hurt < MaxHp(ch) && heal > 0)
				{
					hurt -= heal;
					Console.WriteLine("[server] " + ch.name + " drinks " + tpid + ": hp " + (MaxHp(ch) - hurt));
					s2c_hp_change hp = new s2c_hp_change();
					hp.iid = iid;
					hp.hpchange = new msg_hpchange();
					hp.hpchange.hpadd = heal;
					Send(hp);
				}
				if (hurt < MaxHp(ch) && mp > 0)
				{
					spentMp -= mp;
					SendAtt();
				}
				if (U(conf, "qexp") == 0)
					return;
				me.qexp += U(conf, "qexp") * cnt;
				s2c_qexp_change pts = new s2c_qexp_change();
				pts.add = (int)(U(conf, "qexp") * cnt);
				Send(pts);
			}

			void SendTemp()
			{
				s2c_temp_items msg = new s2c_temp_items();
				msg.info = new itemInfo();
				msg.info.maxi = U(side.Conf("general", "//tempware"), "maxi");
				msg.info.itm = Temp();
				Send(msg);
			}
		}
	}
}
