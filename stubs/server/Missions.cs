// Server stand-in, missions (mis.xml): accepting puts a mission on the player's list, kills of its
// goal monster count up, handing it in (goals met) gives its awd; the clan task pool is refreshed
// for gems; a quiz answer is right when it is the right one of general.xml's ques entry (its exp), each
// round holds 20 answers, round 2 runs 180 s once round 1 is 60% right; each quiz request but round 1's start is answered with its state.
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_MISSION = -103;

		partial class Session
		{
			bool Missions(Iclient_requst req)
			{
				switch (req)
				{
					case c2s_accept_mis acc:
						XmlElement conf = side.Conf("mis", "//mis[@id='" + acc.misid + "']");
						if (conf == null || me.missions.ContainsKey(acc.misid) || me.finished.Contains(acc.misid)
							|| (U(conf, "camp") != 0 && U(conf, "camp") != ch.camp))
						{
							Refuse(req, ERR_MISSION);
							return true;
						}
						me.missions[acc.misid] = 0;
						LendTrialItems(acc.misid);
						SendMission(acc.misid, false);
						return true;
					case c2s_comit_mis com:
						if (!me.missions.ContainsKey(com.misid) || !GoalsMet(com.misid))
						{
							Refuse(req, ERR_MISSION);
							return true;
						}
						me.missions.Remove(com.misid);
						me.finished.Add(com.misid);
						XmlElement awd = side.Conf("mis", "//mis[@id='" + com.misid + "']/awd");
						if (awd != null)
						{
							me.exp += U(awd, "exp");
							s2c_mod_exp mod = new s2c_mod_exp();
							mod.exp = (int)U(awd, "exp");
							Send(mod);
							LevelUp();
							me.gold += U(awd, "gld");
							SendMoney();
						}
						SendMission(com.misid, true);
						return true;
					case c2s_rmis rmis:
						XmlElement game = side.Conf("general", "//game");
						XmlElement pool = side.Conf("mis", "//rmisarr[@id='" + rmis.rmisarryid + "']");
						if (pool == null || (rmis.tp != 14 && rmis.tp != 15))
						{
							Refuse(req, ERR_MISSION);
							return true;
						}
						if (!Pay(req, 0, rmis.tp == 14 ? U(pool, "reflush_cost_yb") : U(game, "reflush_rmisarry_total")))
							return true;
						SendRmis(rmis.tp, rmis.rmisarryid, pool);
						return true;
					case c2s_answer ans:
						XmlElement q = side.Conf("general", "//ques[@id='" + ans.qid + "']");
						if (q == null || (ans.type != 1 && ans.type != 2) || me.quiz[ans.type].Count >= 20
							|| (ans.type == 2 && (me.quizEnd == 0 || Now() > me.quizEnd)))
						{
							Refuse(req, ERR_MISSION);
							return true;
						}
						s2c_answer_res res2 = new s2c_answer_res();
						res2.type = ans.type;
						res2.ans = new msg_answer_list();
						res2.ans.flag = U(q, "right") == ans.answer ? 1u : 0u;
						res2.ans.exp = res2.ans.flag * U(q, "exp");
						if (res2.ans.exp > 0)
						{
							me.exp += res2.ans.exp;
							s2c_mod_exp qexp = new s2c_mod_exp();
							qexp.exp = (int)res2.ans.exp;
							Send(qexp);
							LevelUp();
						}
						me.quiz[ans.type].Add(res2.ans);
						Send(res2);
						return true;
					case c2s_answer_game game2:
						// Round 2 starts (180 s) after all of round 1 at a right rate of 0.6 or more; its award
						// is given once, at that rate in round 2 when it is over.
						if (game2.tp == c2s_answer_game.TP_START && game2.type == 2 && me.quizEnd == 0 && me.quiz[1].Count == 20 && Rate(1) >= 0.6)
							me.quizEnd = Now() + 180;
						if (game2.tp == c2s_answer_game.TP_AWARD && me.quizAwd == 0 && me.quizEnd != 0
							&& (me.quiz[2].Count == 20 || Now() > me.quizEnd) && Rate(2) >= 0.6)
							me.quizAwd = 1;
						if (game2.tp == c2s_answer_game.TP_RESET_TIME)
							me.quizEnd = 0;
						// Round 1 has no clock: its start changes nothing (the quiz shows its questions).
						if (game2.tp == c2s_answer_game.TP_START && game2.type == 1)
							return true;
						s2c_answer_game_res state = new s2c_answer_game_res();
						state.ans1 = me.quiz[1];
						state.ans2 = me.quiz[2];
						state.left = me.quizEnd == 0 ? 0 : Now() >= me.quizEnd ? -1 : (int)(me.quizEnd - Now());
						state.award_flag = me.quizAwd;
						Send(state);
						return true;
				}
				return false;
			}

			float Rate(int round)
			{
				int right = 0;
				foreach (msg_answer_list a in me.quiz[round])
					right += (int)a.flag;
				return me.quiz[round].Count == 0 ? 0 : (float)right / me.quiz[round].Count;
			}

			bool GoalsMet(uint misid)
			{
				XmlElement goal = side.Conf("mis", "//mis[@id='" + misid + "']/goal");
				return goal == null || me.missions[misid] >= U(goal, "cnt");
			}

			void SendMission(uint misid, bool fin)
			{
				s2c_mis_change msg = new s2c_mis_change();
				msg.misid = misid;
				msg.fin = fin;
				if (!fin)
				{
					msg.cnt = me.missions[misid];
					msg.done = GoalsMet(misid);
				}
				Send(msg);
			}

			/// <summary>
			/// The clan task pool rmisarryid: the first cnt missions of the config (tp 14 after a
			/// refresh, 15 after a reset, 0 when only asked).
			/// </summary>
			void SendRmis(uint tp, uint rmisarryid, XmlElement pool)
			{
				s2c_rmis_res res = new s2c_rmis_res();
				res.tp = tp;
				res.rmisarryid = rmisarryid;
				res.misids = new List<uint>();
				foreach (XmlElement m in side.Confs("mis", "/mis/mis"))
				{
					if (res.misids.Count < U(pool, "cnt"))
						res.misids.Add(U(m, "id"));
				}
				Send(res);
			}

			/// <summary>
			/// A monster mid died at the player's hand: the accepted missions that hunt it count it.
			/// </summary>
			void OnKill(uint mid)
			{
				foreach (uint misid in new List<uint>(me.missions.Keys))
				{
					XmlElement goal = side.Conf("mis", "//mis[@id='" + misid + "']/goal[@monid='" + mid + "']");
					if (goal == null || GoalsMet(misid))
						continue;
					me.missions[misid]++;
					SendMission(misid, false);
				}
			}
		}
	}
}
