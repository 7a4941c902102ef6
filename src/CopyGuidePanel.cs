using System;
using Cross;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The side guide shown inside a dungeon. It holds the level being played (its record, client
/// config, mode and end time) for the guide parts of each dungeon kind, which are its children.
/// </summary>
public class CopyGuidePanel : PadBase
{
	public GameObject Simple;
	public GameObject Tower;
	public GameObject Point;
	public GameObject Marry;
	public GameObject Battle;
	public GameObject Treasure;
	public GameObject Practice;
	public GameObject Pvp;
	public GameObject Fight;
	public GameObject ClanWar;

	public BattleGuide _battleGuide;
	public ClanWarGuide _clanWarGuide;
	public PointGuide _pointGuide;
	public PracticeGuide _practiceGuide;
	public FightGuide _fightGuide;
	public TreasureGuide _treasureGuide;
	public MarryGuide _marryGuide;
	public GetTreasureGuide _getTreasureGuide;

	/// <summary>
	/// 0 none, 1 point (boss) copy, 2 battle copy, 3 practice; see CopyType.
	/// </summary>
	public int copyType;

	public msg_lvls _curLvlData;
	public Variant _curClientConf;
	public uint _curMode;

	/// <summary>
	/// End of the level in server seconds.
	/// </summary>
	public long _endTm;

	/// <summary>
	/// Seconds a point copy waits after its boss dies before the exit.
	/// </summary>
	public int waitTime;

	public int treasureGuideGold;
	public int treasureGuideExp;
	public int treasureGuideNobpt;

	/// <summary>
	/// Run with the name of the event when the level is lost or left ("onNextLvl").
	/// </summary>
	public Action<string, Variant> loseCallback = delegate(string evt, Variant data) { };

	public CopyGuidePanel()
	{
		isOne = false;
	}

	/// <summary>
	/// Each dungeon kind's part is the object of its guide component.
	/// </summary>
	protected override void Awake()
	{
		Battle = UseGuideObject(Battle, _battleGuide);
		ClanWar = UseGuideObject(ClanWar, _clanWarGuide);
		Point = UseGuideObject(Point, _pointGuide);
		Practice = UseGuideObject(Practice, _practiceGuide);
		Fight = UseGuideObject(Fight, _fightGuide);
		Treasure = UseGuideObject(Treasure, _treasureGuide);
		Marry = UseGuideObject(Marry, _marryGuide);
	}

	private GameObject UseGuideObject(GameObject part, MonoBehaviour guide)
	{
		if (guide == null || part == guide.gameObject)
		{
			return part;
		}
		guide.gameObject.SetActive(part != null && part.activeSelf);
		if (part != null)
		{
			Destroy(part);
		}
		return guide.gameObject;
	}

	public uint _getCurMap()
	{
		if (_curClientConf != null && _curClientConf.ContainsKey("mpid"))
		{
			return _curClientConf["mpid"]._uint;
		}
		return MapManager.Instance != null ? MapManager.Instance.currentId : 0u;
	}

	/// <summary>
	/// The drop list of the current level's client config.
	/// </summary>
	public Variant _getDropItem()
	{
		if (_curClientConf == null || !_curClientConf.ContainsKey("drop"))
		{
			return null;
		}
		return _curClientConf["drop"];
	}

	public int getwaitTime()
	{
		return waitTime;
	}

	/// <summary>
	/// On map mapId, walks to (x, y) and starts the main screen's auto-fight there; on another map
	/// (a dungeon entered meanwhile) does nothing.
	/// </summary>
	public void autokillmon(uint mapId, uint x, uint y)
	{
		if (MapManager.Instance != null && MapManager.Instance.currentId == mapId)
		{
			AImgr.goto_map(mapId, x, y, false, GUIManager.MainGUIPanel.AutoGame);
		}
	}

	/// <summary>
	/// The player entered a level: its client config (multilvl) gives the map mode (mode, a
	/// MapMode) and the part whose guide is set up (guide: Simple, Battle, Treasure, Point, Marry
	/// or GetTreasure). A level with no client config shows no guide.
	/// </summary>
	public void OnEnterLevel(LevelData.CurLevel lvl)
	{
		_curLvlData = new msg_lvls();
		_curLvlData.ltpid = lvl.ltpid;
		_curLvlData.llid = lvl.llid;
		_curLvlData.diff_lvl = lvl.diff;
		_endTm = lvl.end_tm;
		// A battle guide marks its level's result as a battle's; the next level starts unmarked.
		GUIManager.CopyEndPanel.isbattle = false;
		UIToolTipManager.Instance.isbattle = false;
		_curClientConf = LoadConfigManager.clientGeneralConfig.GetMultiLvlConf((int)lvl.ltpid, (int)PlayerManager.characterInfo.camp);
		if (_curClientConf == null)
		{
			return;
		}
		_curMode = _curClientConf["mode"]._uint;
		foreach (GameObject part in new GameObject[] { Simple, Tower, Point, Marry, Battle, Treasure, Practice, Pvp, Fight, ClanWar })
		{
			if (part != null)
				part.SetActive(false);
		}
		_getTreasureGuide.gameObject.SetActive(false);
		ShowPad(true);
		switch (_curClientConf["guide"]._str)
		{
			case "Simple": Simple.SetActive(true); break;
			case "Battle": _battleGuide._setModeB(); break;
			case "Treasure": _treasureGuide._setModeC(); break;
			case "Point": _pointGuide._setModeD(); break;
			case "Marry": _marryGuide._setModeD(); break;
			case "GetTreasure": _getTreasureGuide._setModeD(); break;
		}
	}

	/// <summary>
	/// The level's players and monsters (s2c_lvl_info_res) go to the guide that asked for them.
	/// </summary>
	public void OnLvlInfo(s2c_lvl_info_res info)
	{
		if (Battle.activeInHierarchy)
			_battleGuide.UpdateLvlPlyNum(info.plynum);
		if (Treasure.activeInHierarchy)
			_treasureGuide.UpdateMonsRespawnTm(info.mons);
		if (ClanWar.activeInHierarchy)
			_clanWarGuide.UpdateLvlMonHp(info.mons, false);
	}

	/// <summary>
	/// Monsters entering the level: each is a spawn the boss guides check against their bosses
	/// (the wedding guide counts its progress by it), and they look for their boss among them.
	/// </summary>
	public void OnAddMon(s2c_monster_enter_zone data)
	{
		foreach (monstersC m in data.monsters)
		{
			_pointGuide.flushBossSpawn(m.mid);
			_marryGuide.flushBossSpawn(m.mid);
			_getTreasureGuide.flushBossSpawn(m.mid);
		}
		_pointGuide._onAddMon(data);
		_marryGuide._onAddMon(data);
		_getTreasureGuide._onAddMon(data);
	}

	/// <summary>
	/// Experience gained inside a level: the open guide adds it to its total (the battle guide
	/// through the experience pop, as the tip layer counts it in a battle).
	/// </summary>
	public void OnGetExp(int exp)
	{
		if (!IsShow() || exp <= 0)
			return;
		if (Battle.activeInHierarchy)
			UIToolTipManager.Instance.ShowPopTipMessage("+e" + exp, PopTipMsgType.SYSMSG_TYPE_MIDMSG, 4);
		if (Treasure.activeInHierarchy)
			_treasureGuide._updateGetEXP(exp);
		if (Marry.activeInHierarchy)
			_marryGuide._updateGetEXP(exp);
		if (Point.activeInHierarchy)
			_pointGuide._updateGetEXP(exp, 0);
	}
}
