// Server stand-in, drops: a monster killed leaves its drops (mons.xml drop: gold, or an item's tpid
// and cnt) at its spot, one a cell side by side, for the players of its place (map, line and level
// run), who are told of them; a map entry carries the drops of the place entered; a pick puts the
// drop in the picker's bag (its gold in the purse) and takes it off every screen there; a drop
// already taken is refused.
using System;
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		/// <summary>The drops lying in each place (Session.Place): dpid -> drop.</summary>
		Dictionary<string, Dictionary<uint, dropItem>> drops = new Dictionary<string, Dictionary<uint, dropItem>>();

		partial class Session
		{
			/// <summary>The drops of the place the player is in: its map, line and level run (call under lock (side)).</summary>
			Dictionary<uint, dropItem> DropsHere()
			{
				string place = mapid + "/" + line + "/" + (level == null ? 0 : level.llid);
				Dictionary<uint, dropItem> here;
				if (!side.drops.TryGetValue(place, out here))
					side.drops[place] = here = new Dictionary<uint, dropItem>();
				return here;
			}

			/// <summary>Monster mid fell at x, y (hundredths): its drops lie there (cells), told to the players of the place.</summary>
			void Drop(uint mid, uint x, uint y)
			{
				s2c_add_dpitms add = new s2c_add_dpitms();
				add.dpitms = new List<dropItem>();
				List<Session> told;
				lock (side)
				{
					foreach (XmlElement d in side.Confs("mons", "//mon[@id='" + mid + "']/drop"))
					{
						dropItem dp = new dropItem();
						dp.dpid = side.nextIid++;
						dp.x = x / 100 + (uint)add.dpitms.Count;
						dp.y = y / 100;
						if (d.HasAttribute("gold"))
							dp.gold = new goldC { gold = U(d, "gold") };
						else
							dp.itm = new msg_itm { id = U(d, "tpid"), cnt = U(d, "cnt", 1) };
						DropsHere()[dp.dpid] = dp;
						add.dpitms.Add(dp);
					}
					told = Seen();
				}
				if (add.dpitms.Count == 0)
					return;
				told.Add(this);
				foreach (Session s in told)
					s.Send(add);
			}

			void PickDrop(Iclient_requst req, uint dpid)
			{
				dropItem dp;
				List<Session> told;
				lock (side)
				{
					if (DropsHere().TryGetValue(dpid, out dp))
						DropsHere().Remove(dpid);
					told = Seen();
				}
				if (dp == null)
				{
					Refuse(req, ERR_UNKNOWN);
					return;
				}
				Console.WriteLine("[server] " + ch.name + " picks up " + (dp.gold != null ? dp.gold.gold + " gold" : "item " + dp.itm.id));
				if (dp.gold != null)
				{
					me.gold += dp.gold.gold;
					SendMoney();
				}
				else
				{
					AddItem(dp.itm.id, dp.itm.cnt);
				}
				s2c_rmv_dpitm rmv = new s2c_rmv_dpitm();
				rmv.dpid = dpid;
				rmv.iid = iid;
				told.Add(this);
				foreach (Session s in told)
					s.Send(rmv);
			}
		}
	}
}
