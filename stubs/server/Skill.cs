// Server stand-in, the character's growth: skills (each skill of skils.xml of the character's class
// (id / 100) or of no class, learnt at level 1 once the character's class tier reaches the skill's
// carr_lvl, else sent unlearnt at level 0; a level up
// costs the skill's qexp from the skill points, none past the skill's top lv), titles (Titles.cs), and the pet breeder (a new
// character has none (level 0) and general.xml's newchar petpt points, more from pet treats used
// (items.xml pet_breeder_pt); reaching level n needs pet_breeder lvl=n: its attchk level and its
// pet_breeder_pt points, spent; each new grade (levels 1, 6, 11...) has a reward to claim: its
// pet_breeder row's lsbztpid item).
using System.Collections.Generic;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_SKILL = -106, ERR_PET = -107, ERR_SKILL_TOP = -122;

		partial class Session
		{
			bool Skills(Iclient_requst req)
			{
				switch (req)
				{
					case c2s_get_skill_info _:
						SendSkills();
						SendBooks();
						return true;
					case c2s_book_up bk:
						BookUp(bk);
						return true;
					case c2s_skill_up up:
						skillsInfo sk = Skills().Find(e => e.skid == up.skid);
						uint cost = sk == null ? 0 : U(side.Conf("skils", "//skill[@id='" + up.skid + "']"), "qexp");
						if (sk == null || me.qexp < cost)
						{
							Refuse(req, ERR_SKILL);
							return true;
						}
						if (side.Conf("skils", "//skill[@id='" + up.skid + "']/lv[@lvl='" + (sk.sklvl + 1) + "']") == null)
						{
							Refuse(req, ERR_SKILL_TOP);
							return true;
						}
						me.qexp -= cost;
						sk.sklvl++;
						s2c_qexp_change pts = new s2c_qexp_change();
						pts.add = -(int)cost;
						Send(pts);
						SendSkills();
						return true;
					case c2s_get_archives_res _:
						EarnTitles(false);
						s2c_get_archives_res ach = new s2c_get_archives_res();
						ach.achives = me.achives;
						Send(ach);
						return true;
					case c2s_set_cur_archive set:
						if (set.is_active ? !me.achives.Exists(a => a.id == set.archiveid) : me.curAchive != set.archiveid)
						{
							Refuse(req, ERR_TITLE);
							return true;
						}
						s2c_cur_archive_change cur = new s2c_cur_archive_change();
						cur.iid = iid;
						cur.oldachid = me.curAchive;
						me.curAchive = set.is_active ? set.archiveid : 0;
						cur.newachid = me.curAchive;
						Send(cur);
						// Those who see the player change its head title.
						lock (side)
							foreach (Session s in Seen())
								s.Send(cur);
						return true;
					case c2s_ply_msg pet when pet.tp == 31 && pet.subtp == 1:
						XmlElement need = side.Conf("general", "//pet_breeder[@lvl='" + (me.petLvl + 1) + "']");
						if (need == null || me.petPt < (int)U(need, "pet_breeder_pt") || ch.lvl < U((XmlElement)need.SelectSingleNode("attchk"), "min"))
						{
							Refuse(req, ERR_PET);
							return true;
						}
						me.petPt -= (int)U(need, "pet_breeder_pt");
						me.petLvl++;
						if (me.petLvl % 5 == 1)
						{
							msg_pet_breeder_awd awd = new msg_pet_breeder_awd();
							awd.level = me.petLvl;
							awd.awd = 1;
							me.petAwds.Add(awd);
						}
						SendPet();
						EarnTitles(true);
						return true;
					case c2s_ply_msg pet when pet.tp == 31 && pet.subtp == 2:
						msg_pet_breeder_awd claim = me.petAwds.Find(e => e.level == pet.level && e.awd == 1);
						if (claim == null)
						{
							Refuse(req, ERR_PET);
							return true;
						}
						claim.awd = 2;
						XmlElement grade = side.Conf("general", "//pet_breeder[@lvl='" + claim.level + "']");
						if (U(grade, "lsbztpid") > 0)
							AddItem(U(grade, "lsbztpid"), 1);
						SendPet();
						return true;
				}
				return false;
			}

			List<skillsInfo> Skills()
			{
				if (me.skills == null)
				{
					me.skills = new List<skillsInfo>();
					foreach (XmlElement e in side.Confs("skils", "//skill"))
					{
						// A class's skills (id / 100 the class, 1-4) are its own; the others (cloak skills) everyone's.
						if (U(e, "id") / 100 <= 4 && U(e, "id") / 100 != ch.carr)
							continue;
						skillsInfo sk = new skillsInfo();
						sk.skid = U(e, "id");
						sk.islearn = U(e, "carr_lvl") <= ch.clvl;
						sk.sklvl = sk.islearn ? 1u : 0u;
						me.skills.Add(sk);
					}
				}
				return me.skills;
			}

			void SendSkills()
			{
				s2c_skill_info msg = new s2c_skill_info();
				msg.skills = Skills();
				Send(msg);
			}

			/// <summary>
			/// An item whose items.xml conf has pet_breeder_pt (a pet treat, sold in the bound-gem
			/// shop the pet screen's buy button opens) gives that many breeder points a use.
			/// </summary>
			void UsePetTreat(uint tpid, uint cnt)
			{
				uint pt = U(side.Conf("items", "//item[@id='" + tpid + "']/conf"), "pet_breeder_pt");
				if (pt == 0)
					return;
				me.petPt += (int)(pt * cnt);
				SendPet();
			}

			void SendPet()
			{
				s2c_pet_breeder msg = new s2c_pet_breeder();
				msg.lvl = me.petLvl;
				msg.pt = me.petPt;
				msg.awds = me.petAwds;
				Send(msg);
			}
		}
	}
}
