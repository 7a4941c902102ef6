// Server stand-in, buying: shop items at their items.xml price (gems, else gold; the bound-gem and
// guild shops at market.xml's price in bound gems and guild points) into the bag, the
// bundles bought so far, the VIP rewards, putting items on and off, and the bag and currency
// replies other areas share.
using System;
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		/// <summary>ServerErrorCode keys of the refusals (the language pack has no text for them yet).</summary>
		public const int ERR_UNKNOWN = -1, ERR_NO_YB = -100, ERR_NO_GOLD = -101, ERR_NO_BNDYB = -112, ERR_DAY_LIMIT = -113;

		partial class Session
		{
			bool Shop(Iclient_requst req)
			{
				switch (req)
				{
					case c2s_buy_item buy:
						uint cnt = Math.Max(1u, buy.cnt);
						XmlElement conf = side.Conf("items", "//item[@id='" + buy.tpid + "']/conf");
						if (conf == null)
						{
							Refuse(req, ERR_UNKNOWN);
							return true;
						}
						uint yb = U(conf, "yb") * cnt, gold = yb > 0 ? 0 : U(conf, "gold") * cnt;
						uint limit = DayLimit(buy.tpid, buy.mktp);
						if (limit > 0 && DayBought(buy.tpid, buy.mktp) + cnt > limit)
						{
							Refuse(req, ERR_DAY_LIMIT);
							return true;
						}
						if (buy.mktp == 4)
						{
							// The guild shop: market.xml's clansell price, paid in the member's guild
							// points, from the guild level it asks.
							XmlElement cs = side.Conf("market", "//clansell[@tpid='" + buy.tpid + "']");
							ClanState clan = side.ClanOf(me.clanid);
							uint price = U(cs, "clang") * cnt;
							if (cs == null || clan == null || clan.info.lvl < U(cs, "clanlvl") || me.clang < price)
							{
								Refuse(req, ERR_CLAN);
								return true;
							}
							me.clang -= price;
							SendClan(clan);
						}
						else if (buy.mktp == 7)
						{
							// The bound-gem shop: market.xml's bndsell price, paid in bound gems.
							XmlElement bnd = side.Conf("market", "//bndsell[@tpid='" + buy.tpid + "']");
							uint cost = U(bnd, "bndyb") * cnt;
							if (bnd == null || me.bndyb < cost)
							{
								Refuse(req, bnd == null ? ERR_UNKNOWN : ERR_NO_BNDYB);
								return true;
							}
							me.bndyb -= cost;
							SendMoney();
						}
						else if (!Pay(req, gold, yb))
							return true;
						AddItem(buy.tpid, cnt);
						msg_sell_data b = me.bought.Find(e => e.id == buy.tpid.ToString());
						if (b == null)
						{
							b = new msg_sell_data();
							b.id = buy.tpid.ToString();
							me.bought.Add(b);
						}
						b.cnt += cnt;
						if (limit > 0)
						{
							me.dayBought[buy.tpid + "_" + buy.mktp] = DayBought(buy.tpid, buy.mktp) + cnt;
							SendDayItems();
						}
						s2c_buy_item_res res = new s2c_buy_item_res();
						res.tpid = buy.tpid;
						res.cnt = cnt;
						Send(res);
						return true;
					case c2s_buy_auc_itm _:
						// No request puts an item up for auction: whatever is asked for is not there.
						Refuse(req, ERR_UNKNOWN);
						return true;
					case c2s_change_eqp eqp:
						ChangeEqp(req, eqp.id, eqp.add);
						return true;
					case c2s_get_shop_day_itm _:
						SendDayItems();
						return true;
					case c2s_sell_data _:
						s2c_sell_data sell = new s2c_sell_data();
						sell.data = me.bought;
						Send(sell);
						return true;
					case c2s_get_vip get:
						vip_info vip = me.vip;
						if (get.awdtp != 0 && vip.vip > 0)
						{
							// The member's reward (get_state 1: to claim) is claimed once (2).
							fbvip_awd awd = vip.fbvip_awd == null ? null : vip.fbvip_awd.Find(a => a.lvl == get.lvl);
							if (awd != null)
								awd.get_state = 2;
						}
						s2c_get_vip_res vres = new s2c_get_vip_res();
						vres.vip_data = vip;
						Send(vres);
						return true;
				}
				return false;
			}

			/// <summary>
			/// An item whose items.xml conf has vip (the VIP card) makes the player a member (level 1)
			/// for that many more days, with the level's free respawns (general.xml vip).
			/// </summary>
			void UseVipCard(uint tpid)
			{
				uint days = U(side.Conf("items", "//item[@id='" + tpid + "']/conf"), "vip");
				if (days == 0)
					return;
				me.vip.expire_tm = Math.Max(me.vip.expire_tm, (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds()) + days * 86400;
				if (me.vip.vip == 0)
				{
					// A new member's reward (the VIP tab's level 2 entry) waits to be claimed.
					fbvip_awd awd = new fbvip_awd();
					awd.lvl = 2;
					awd.get_state = 1;
					me.vip.fbvip_awd = new List<fbvip_awd> { awd };
				}
				me.vip.vip = Math.Max(1u, me.vip.vip);
				me.vip.respawn = U(side.Conf("general", "//vip[@lvl='" + me.vip.vip + "']"), "respawn");
				s2c_get_vip_res res = new s2c_get_vip_res();
				res.vip_data = me.vip;
				Send(res);
			}

			/// <summary>
			/// market.xml's daily limit of an item in a market (sell/hot: gems, bndsell: bound gems); 0 none.
			/// </summary>
			uint DayLimit(uint tpid, uint mktp)
			{
				XmlElement e = mktp == 7 ? side.Conf("market", "//bndsell[@tpid='" + tpid + "']")
					: mktp == 4 ? side.Conf("market", "//clansell[@tpid='" + tpid + "']")
					: side.Conf("market", "//*[@item_id='" + tpid + "']");
				return U(e, "daycanbuy");
			}

			uint DayBought(uint tpid, uint mktp)
			{
				if (me.dayBoughtDay != Now() / 86400)
				{
					me.dayBought.Clear();
					me.dayBoughtDay = Now() / 86400;
				}
				uint n;
				return me.dayBought.TryGetValue(tpid + "_" + mktp, out n) ? n : 0;
			}

			/// <summary>
			/// What is left to buy today of every market item with a daily limit.
			/// </summary>
			void SendDayItems()
			{
				s2c_shop_day_itm_res res = new s2c_shop_day_itm_res();
				res.itms = new List<msg_shop_day_itm>();
				foreach (XmlElement e in side.Confs("market", "//*[@daycanbuy]"))
				{
					msg_shop_day_itm it = new msg_shop_day_itm();
					it.mktp = e.Name == "bndsell" ? 7u : e.Name == "clansell" ? 4u : 1u;
					it.tpid = U(e, it.mktp == 1 ? "item_id" : "tpid");
					it.left = (int)U(e, "daycanbuy") - (int)DayBought(it.tpid, it.mktp);
					res.itms.Add(it);
				}
				Send(res);
			}

			/// <summary>
			/// Takes a cost off the currencies and sends them, or refuses req when one falls short.
			/// </summary>
			bool Pay(Iclient_requst req, uint gold, uint yb)
			{
				if (me.yb < yb || me.gold < gold)
				{
					Refuse(req, me.yb < yb ? ERR_NO_YB : ERR_NO_GOLD);
					return false;
				}
				me.yb -= yb;
				me.gold -= gold;
				SendMoney();
				return true;
			}

			/// <summary>
			/// Takes cnt of a bag item away and sends its new count (0: it left the bag).
			/// </summary>
			void TakeItem(ItemInfo it, uint cnt)
			{
				it.cnt -= Math.Min(cnt, it.cnt);
				if (it.cnt == 0)
					me.bag.Remove(it.id);
				s2c_bag_change change = new s2c_bag_change();
				msg_itm mod = new msg_itm();
				mod.id = it.id;
				mod.cnt = it.cnt;
				change.mod = new List<msg_itm> { mod };
				Send(change);
			}

			/// <summary>
			/// Puts bag item id on (add) or takes worn item id back into the bag; sends the bag change
			/// and what is worn.
			/// </summary>
			void ChangeEqp(Iclient_requst req, uint id, bool add)
			{
				ItemInfo it;
				EquipInfo worn = me.eqps.Find(e => e.id == id);
				s2c_bag_change change = new s2c_bag_change();
				change.add = new List<ItemInfo>();
				change.mod = new List<msg_itm>();
				if (add && me.bag.TryGetValue(id, out it))
				{
					me.bag.Remove(id);
					worn = new EquipInfo();
					worn.id = it.id;
					worn.tpid = it.tpid;
					worn.cnt = it.cnt;
					worn.qual = it.qual;
					worn.flvl = it.flvl;
					me.eqps.Add(worn);
					msg_itm gone = new msg_itm();
					gone.id = id;
					change.mod.Add(gone);
				}
				else if (!add && worn != null)
				{
					me.eqps.Remove(worn);
					it = new ItemInfo();
					it.id = worn.id;
					it.tpid = worn.tpid;
					it.cnt = worn.cnt;
					it.qual = worn.qual;
					it.flvl = worn.flvl;
					it.index = me.bag.Count;
					me.bag[id] = it;
					change.add.Add(it);
				}
				else
				{
					Refuse(req, ERR_UNKNOWN);
					return;
				}
				Send(change);
				SendEqps();
			}

			/// <summary>The worn items (at the entry, and after each change).</summary>
			void SendEqps()
			{
				s2c_eqp_list list = new s2c_eqp_list();
				list.eqps = me.eqps;
				// The worn items' forge levels; the stand-in keeps no gems or souls (their totals 0).
				foreach (EquipInfo e in me.eqps)
					list.eqp_flvl_total_lvl += e.flvl;
				Send(list);
			}

			void SendMoney()
			{
				s2c_money_change money = new s2c_money_change();
				money.gold = me.gold;
				money.yb = me.yb;
				money.bndyb = me.bndyb;
				Send(money);
			}

			/// <summary>
			/// Puts cnt of tpid in the bag (on the stack of that item when there is one) and sends the change;
			/// a new stack keeps its expire (server seconds, 0: never).
			/// </summary>
			void AddItem(uint tpid, uint cnt, uint expire = 0)
			{
				s2c_bag_change change = new s2c_bag_change();
				change.add = new List<ItemInfo>();
				change.mod = new List<msg_itm>();
				foreach (ItemInfo it in me.bag.Values)
				{
					if (it.tpid == tpid)
					{
						it.cnt += cnt;
						msg_itm mod = new msg_itm();
						mod.id = it.id;
						mod.cnt = it.cnt;
						change.mod.Add(mod);
						Send(change);
						return;
					}
				}
				ItemInfo item = new ItemInfo();
				item.id = me.nextItemId++;
				item.tpid = tpid;
				item.cnt = cnt;
				item.qual = U(side.Conf("items", "//item[@id='" + tpid + "']/conf"), "qual");
				item.expire = expire;
				item.index = me.bag.Count;
				me.bag[item.id] = item;
				change.add.Add(item);
				Send(change);
			}
		}
	}
}
