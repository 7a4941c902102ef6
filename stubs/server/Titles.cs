// Server stand-in, titles: general.xml's <achive id lvl|petlvl/> are the titles and the one rule
// that grants each: the character's level reaching lvl (looked at when the title list is asked
// for), the pet breeder reaching petlvl (looked at after an upgrade; the gain is sent at once as
// s2c_gain_achive). A title is worn only if owned, and taken off only if worn (else ERR_TITLE); the
// change goes to the player and to those who see it (Skill.cs).
using System;
using System.Xml;
using NetSocket.Request;

namespace ServerStandIn
{
	public partial class GameSide
	{
		public const int ERR_TITLE = -114;

		partial class Session
		{
			/// <summary>
			/// Grants the titles whose rule the character now meets; tell: send each gain.
			/// </summary>
			void EarnTitles(bool tell)
			{
				foreach (XmlElement e in side.Confs("general", "//achive"))
				{
					uint id = U(e, "id");
					bool met = e.HasAttribute("lvl") ? ch.lvl >= U(e, "lvl") : me.petLvl >= U(e, "petlvl");
					if (!met || me.achives.Exists(a => a.id == id))
						continue;
					msg_achives got = new msg_achives();
					got.id = id;
					got.tm = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
					me.achives.Add(got);
					if (tell)
					{
						s2c_gain_achive gain = new s2c_gain_achive();
						gain.achive = id;
						gain.tm = got.tm;
						Send(gain);
					}
				}
			}
		}
	}
}
