// Stands in for the game server's record of one character: currencies, bag, worn items, missions,
// skills, relations, marriage, clan, mails, arena, pet breeder, titles, VIP and bundle purchases,
// kept in memory while the server runs.
using System.Collections.Generic;
using NetSocket.Request;

namespace ServerStandIn
{
	public class Player
	{
		public uint gold, yb, bndyb, exp;
		public Dictionary<uint, ItemInfo> bag = new Dictionary<uint, ItemInfo>();
		public uint nextItemId = 1;
		public List<EquipInfo> eqps = new List<EquipInfo>();
		/// <summary>Accepted missions and their goal counts.</summary>
		public Dictionary<uint, uint> missions = new Dictionary<uint, uint>();
		public List<uint> finished = new List<uint>();
		/// <summary>Each level template's free entries used and entries bought on a day: { used, bought, day }
		/// (template 0: the tower's resets).</summary>
		public Dictionary<uint, uint[]> lvlCnt = new Dictionary<uint, uint[]>();
		/// <summary>The best score (stars) in each level template.</summary>
		public Dictionary<uint, uint> lvlScore = new Dictionary<uint, uint>();
		/// <summary>The tower's floor played next, and the reward of its last sweep until it is claimed.</summary>
		public uint towerFloor = 1;
		public List<msg_itm> towerAwd;
		/// <summary>Things collected in each level template.</summary>
		public Dictionary<uint, uint> collected = new Dictionary<uint, uint>();
		public List<skillsInfo> skills;
		/// <summary>The skill books (made from skils.xml's books when first asked).</summary>
		public List<skillbooks> books;
		/// <summary>The cids on each relation list (1 friends, 2 enemies, 3 blocked).</summary>
		public Dictionary<uint, List<uint>> buddys = new Dictionary<uint, List<uint>>();
		public uint clanid;
		/// <summary>Marriage: the player proposed to (and the ring offered), the spouse, the marriage ring worn
		/// (its tpid), the interactions done on actsDay (days since 1970; a bit each), the bond shared with the spouse.</summary>
		public uint proposal, ring, spouse, marryRing, acts, actsDay;
		public Bond bond;
		/// <summary>All given to the clan; gold and gems given on donateDay; the day of the last salary (days since 1970);
		/// the clan points to spend (clang: what was given).</summary>
		public uint clana, clanGold, clanYb, donateDay, salaryDay, clang;
		/// <summary>When the character last left the game (Unix seconds).</summary>
		public uint logoff;
		public uint tid;
		/// <summary>The PK mode chosen last (0 peace).</summary>
		public uint pk;
		public uint skexp;
		/// <summary>Skill points: a skill level up costs the skill's qexp.</summary>
		public uint qexp;
		/// <summary>The temporary warehouse (made from general.xml's tempware when first asked).</summary>
		public List<ItemInfo> temp;
		public uint petLvl;
		public int petPt;
		public List<msg_pet_breeder_awd> petAwds = new List<msg_pet_breeder_awd>();
		public List<mails> mails;
		/// <summary>Combat power (nothing raises it in the stand-in).</summary>
		public uint combpt;
		/// <summary>Arena: the day the counts are of, challenges used and bought, the day of the last award, cooldown end, fights.</summary>
		public uint arenaDay, arenaUsed, arenaBought, arenaAwdDay, arenaCd;
		public List<msg_olarena_logs> arenaLogs = new List<msg_olarena_logs>();
		public List<msg_achives> achives = new List<msg_achives>();
		public uint curAchive;
		public vip_info vip = new vip_info();
		public List<msg_sell_data> bought = new List<msg_sell_data>();
		/// <summary>Shop items with a daily limit bought today ("tpid_mktp" -> count), and the day (days since 1970).</summary>
		public Dictionary<string, uint> dayBought = new Dictionary<string, uint>();
		public uint dayBoughtDay;
		/// <summary>The quiz: the answers of rounds 1 and 2, when round 2 ends (Unix s, 0 before it starts), the award taken.</summary>
		public List<msg_answer_list>[] quiz = { null, new List<msg_answer_list>(), new List<msg_answer_list>() };
		public uint quizEnd;
		public uint quizAwd;
		/// <summary>The days (since 1970) of the last worship and of the last office reward taken.</summary>
		public uint worshipDay, officeAwdDay;
		/// <summary>The level investment: the gems invested (0: none), the return steps taken (a bit each).</summary>
		public uint invest, investTaken;
		/// <summary>The open slots of the bag, the warehouse and the personal shop (null: general.xml's at first).</summary>
		public uint[] spaces;
	}

	/// <summary>A couple's bond, one record for both partners: its level, its points and its log.</summary>
	public class Bond
	{
		public int lvl = 1;
		public uint pt;
		public List<msg_lovers_log> logs = new List<msg_lovers_log>();
	}
}
