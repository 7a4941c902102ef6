/// <summary>
/// The game's data services, one per feature: each keeps the state the server sent for it and
/// sends that feature's requests. Dispos() starts them all anew (on leaving the character).
/// </summary>
public class GameDataManager
{
	/// <summary>
	/// Public static fields, each filled by Dispos; any code may read or replace them.
	/// </summary>
	public static SystemData systemData;
	public static TeamData teamData;
	public static MailData mailData;
	public static SkillInfoData skillData;
	public static OlAwardData olAwardData;
	public static DmissionData dmissionData;
	public static GeneralData generalData;
	public static AwardData awardData;
	public static ActivityData activityData;
	public static PlayerEnterData playerEnterData;
	public static PlayerFunData playerFunData;
	public static WorldBossData worldboss;
	public static MarryData marryData;
	public static CardData cardData;
	public static ClanData clanData;
	public static LevelData levelData;
	public static LGUINewKfActivityData lguiNewKfActivityData;
	public static NewActivityData newActivityData;
	public static BuddyData buddyData;
	public static ItemData itemData;
	public static VipInfoData vipInfoData;
	public static RmissionData rmissionData;
	public static MissionData missionData;
	public static ChatData chatData;
	public static AchivesData achivesData;

	/// <summary>
	/// The static constructor runs Dispos before first access, so every field already holds an
	/// instance.
	/// </summary>
	static GameDataManager()
	{
		Dispos();
	}

	/// <summary>
	/// Each call replaces every service with a new one. References taken earlier keep pointing at
	/// the old objects and their state, so callers must read through these fields again afterwards.
	/// </summary>
	public static void Dispos()
	{
		systemData = new SystemData();
		teamData = new TeamData();
		mailData = new MailData();
		skillData = new SkillInfoData();
		olAwardData = new OlAwardData();
		dmissionData = new DmissionData();
		generalData = new GeneralData();
		awardData = new AwardData();
		activityData = new ActivityData();
		playerEnterData = new PlayerEnterData();
		playerFunData = new PlayerFunData();
		worldboss = new WorldBossData();
		marryData = new MarryData();
		cardData = new CardData();
		// A new ClanData starts with no clan info and an empty member list; callbacks waiting in
		// the old one's _infoCbs are dropped with it.
		clanData = new ClanData();
		levelData = new LevelData();
		lguiNewKfActivityData = new LGUINewKfActivityData();
		newActivityData = new NewActivityData();
		buddyData = new BuddyData();
		itemData = new ItemData();
		vipInfoData = new VipInfoData();
		rmissionData = new RmissionData();
		missionData = new MissionData();
		chatData = new ChatData();
		achivesData = new AchivesData();
	}
}
