using System.Collections.Generic;
using Cross;
using UnityEngine;

/// <summary>
/// The dungeon map: single-player chapters (cards) and the tower (NineContent) with its sweep.
/// </summary>
public class Pad_CopyMap : PadBase
{
	/// <summary>
	/// Index of the chapter card last chosen.
	/// </summary>
	public static int SelectIndex;

	public NineContent _NineContent;
	public SweepPanel nineSweepPanel;
	public UIScrollView cardScrollView;
	/// <summary>
	/// The sweep's reward popup; closed, it claims the reward.
	/// </summary>
	public TowerReceiveAwd towerReceiveAwd;

	/// <summary>
	/// Whether the tower's player model was shown before the sweep panel hid it.
	/// </summary>
	public bool flag = true;

	/// <summary>
	/// Chosen tab of the single-player page (0 normal, 1 elite, 2..5 special pages).
	/// </summary>
	public int _singleRadioIdx;

	public UILabel downTitle;
	public GameObject downLock;
	public UISprite[] downStars = new UISprite[0];

	public uint selectLvl;
	public int sweepChapter;

	private Variant towerLvlData;

	/// <summary>
	/// The level cards' row and the template each card is made from.
	/// </summary>
	public Transform cardList;
	public TemCardCtr cardTemplate;

	/// <summary>
	/// The level of each card, in card order.
	/// </summary>
	private List<uint> cardLvls = new List<uint>();

	protected override void OnEnable()
	{
		base.OnEnable();
		RefreshCards();
		RefreshTower();
		// The player's model, on the stand below the selected floor.
		_NineContent.SetPlayer3DShow();
	}

	/// <summary>
	/// The tower's floor the player plays next (1 the first), as the server keeps it.
	/// </summary>
	public int towerFloor = 1;

	/// <summary>
	/// The server's tower state (floor to play, resets): the tower (hidden too: the result's next
	/// floor button reads its selected floor) and an open sweep list show it.
	/// </summary>
	public void OnTowerInfo()
	{
		towerFloor = (int)GameDataManager.levelData.get_lvlmis_data().floor;
		RefreshTower();
		if (gameObject.activeInHierarchy && nineSweepPanel.gameObject.activeSelf)
			OnClickSweepList();
	}

	/// <summary>
	/// A chapter swept: its reward shows; closing the popup claims it.
	/// </summary>
	public void OnSweepAwd(List<msg_itm> itms)
	{
		towerReceiveAwd.gameObject.SetActive(true);
		towerReceiveAwd.SetItem(itms);
		towerReceiveAwd.Setdesc(SystemManager.database.GetLanguagePark("multiLvlInfo", "sweepAwd"));
	}

	/// <summary>
	/// The tower (NineContent): its floors are the levels with a lvlmis row (chapter, floor), in
	/// floor order; the next floor to play (past the top, the top one) is selected (its row, with
	/// its tpid, drives the drops, the enter button and the result's next floor button), with its
	/// chapter and "cur/max" floor.
	/// </summary>
	public void RefreshTower()
	{
		List<Variant> floors = new List<Variant>();
		foreach (Variant mis in LoadConfigManager.svrLevelConfig._svrConfig["lvlmis"]._arr)
		{
			Variant lvl = LoadConfigManager.svrLevelConfig.get_level_data(mis["tpid"]._uint);
			int floor = mis["floor"]._int;
			Variant row = APP.createGroup("index", floor, "tpid", mis["tpid"]._uint, "chapter", mis["chapter"]._int, "lvlname", SystemManager.database.GetLanguagePark("levelName", mis["tpid"]._str), "select", floor == towerFloor);
			row["fin_awd"] = lvl["fin_awd"];
			int i = 0;
			while (i < floors.Count && floors[i]["index"]._int < floor)
				i++;
			floors.Insert(i, row);
		}
		// A finished tower (its next floor past the top) shows its top floor.
		if (floors.Count > 0 && towerFloor > floors[floors.Count - 1]["index"]._int)
			floors[floors.Count - 1]["select"] = true;
		_NineContent.SetTowerTileInfo(floors);
		LevelData.LvlMisData cnt = GameDataManager.levelData.get_lvlmis_data();
		_NineContent.SetResetCnt(DebugTrace.Printf(SystemManager.database.GetLanguagePark("multiLvlInfo", "freecnt"), cnt == null ? "0" : cnt.reset_cnt.ToString()));
		_NineContent.SetRestBuyCnt(DebugTrace.Printf(SystemManager.database.GetLanguagePark("multiLvlInfo", "canbuycnt"), cnt == null ? "0" : cnt.can_buy_reset_cnt.ToString()));
		if (towerLvlData == null)
			return;
		_NineContent.SetCurFloor(towerLvlData["index"]._str, floors.Count.ToString());
		_NineContent.SetChapter(towerLvlData["chapter"]._int);
		List<Variant> drops = new List<Variant>();
		if (towerLvlData["fin_awd"] != null)
		{
			foreach (Variant itm in towerLvlData["fin_awd"]["itm"]._arr)
				drops.Add(APP.createGroup("tpid", itm["id"]._int));
		}
		_NineContent.SetDropAwd(drops);
	}

	/// <summary>
	/// A tower floor was won: the next one is selected (the result's next floor button enters it).
	/// </summary>
	public void OnTowerFloorPassed(uint ltpid)
	{
		Variant mis = LoadConfigManager.svrLevelConfig.get_levelmis_data(ltpid);
		if (mis != null && mis["floor"]._int >= towerFloor)
		{
			towerFloor = mis["floor"]._int + 1;
			RefreshTower();
		}
	}

	/// <summary>
	/// The tower's sweep list: a row a chapter (its floors in the lvlmis rows; its sweep reward
	/// awdID_b / awdID_g by sex, on its first floor's row), passed when the next floor to play
	/// lies beyond it, the chapter of that floor its current one; the tower's resets left.
	/// </summary>
	public void OnClickSweepList()
	{
		Dictionary<int, Variant> chapters = new Dictionary<int, Variant>();
		List<Variant> rows = new List<Variant>();
		foreach (Variant mis in LoadConfigManager.svrLevelConfig._svrConfig["lvlmis"]._arr)
		{
			Variant row;
			int chapter = mis["chapter"]._int;
			if (!chapters.TryGetValue(chapter, out row))
			{
				chapters[chapter] = row = APP.createGroup("awdID_b", mis["awdID_b"], "awdID_g", mis["awdID_g"]);
				row["4"] = APP.createGroup("cahpter", chapter, "maxfloor", 0, "floor", towerFloor, "cur", false, "pass", true);
				rows.Add(row);
			}
			Variant state = row["4"];
			state["maxfloor"] = System.Math.Max(state["maxfloor"]._int, mis["floor"]._int);
			state["pass"] = state["pass"]._bool && mis["floor"]._int < towerFloor;
			state["cur"] = state["cur"]._bool || mis["floor"]._int == towerFloor;
		}
		nineSweepPanel.gameObject.SetActive(true);
		nineSweepPanel.SetData(rows);
		LevelData.LvlMisData cnt = GameDataManager.levelData.get_lvlmis_data();
		nineSweepPanel.SetUIinfo(cnt == null ? 0 : (int)cnt.reset_cnt, cnt == null ? 0 : (int)cnt.can_buy_reset_cnt);
	}

	/// <summary>
	/// Enters the tower's selected floor.
	/// </summary>
	public void OnClickTower()
	{
		if (towerLvlData != null)
		{
			GUIManager.ScriptEnter.EnterScript(towerLvlData["tpid"]._uint, 0);
		}
	}

	/// <summary>
	/// A card for each single-player level (lmtp 1) that is no tower floor: open from its first
	/// difficulty's minimum level (passed, with its stars, once cleared), else locked, with that
	/// difficulty's reward (win_awd, the best score_awd_tm, else the level's awd); the first open
	/// card is selected.
	/// </summary>
	public void RefreshCards()
	{
		cardLvls.Clear();
		bool selected = false;
		foreach (Variant lvl in LoadConfigManager.svrLevelConfig._svrConfig["lvl"]._arr)
		{
			if (lvl["lmtp"]._int != 1 || LoadConfigManager.svrLevelConfig.get_levelmis_data(lvl["tpid"]._uint) != null)
				continue;
			Variant diff = lvl["diff_lvl"][1];
			Variant awd = lvl["awd"];
			if (diff != null && diff.ContainsKey("win_awd"))
				awd = diff["win_awd"];
			else if (diff != null && diff.ContainsKey("score_awd_tm"))
				awd = diff["score_awd_tm"];
			uint needlvl = diff != null && diff.ContainsKey("attchk") ? diff["attchk"][0]["min"]._uint : 0;
			bool open = PlayerManager.characterInfo.level >= needlvl;
			uint score = GameDataManager.levelData.get_lvl_score(lvl["tpid"]._uint);
			Variant data = APP.createGroup("needlvl", needlvl, "state", !open ? "lock" : score > 0 ? "pass" : "open", "select", open && !selected, "score", score);
			selected = selected || open;
			if (awd != null && awd[0].ContainsKey("exp"))
				data["exp"] = awd[0]["exp"];
			if (awd != null && awd[0].ContainsKey("gld"))
				data["gold"] = awd[0]["gld"];
			int i = cardLvls.Count;
			cardLvls.Add(lvl["tpid"]._uint);
			Transform card = i < cardList.childCount ? cardList.GetChild(i) : NGUITools.AddChild(cardList.gameObject, cardTemplate.gameObject).transform;
			card.name = lvl["tpid"]._str;
			card.gameObject.SetActive(true);
			card.GetComponent<TemCardCtr>().InitCard(data, i, 0, 0);
		}
	}

	/// <summary>
	/// Enters the level of the chosen card (RefreshSingleLvlInfo numbers them from 1), unless it
	/// shows locked.
	/// </summary>
	public void OnClickEnter()
	{
		if (selectLvl > 0 && selectLvl <= cardLvls.Count && !downLock.activeSelf)
		{
			GUIManager.ScriptEnter.EnterScript(cardLvls[(int)selectLvl - 1], 0);
		}
	}

	public void MoveScrollView(int index)
	{
		SelectIndex = index;
		if (cardScrollView != null)
		{
			cardScrollView.ResetPosition();
		}
	}

	public void InitDownContent(bool isOpen, string title, int starNum)
	{
		downTitle.text = title;
		downLock.SetActive(!isOpen);
		for (int i = 0; i < downStars.Length; i++)
		{
			downStars[i].gameObject.SetActive(i < starNum);
		}
	}

	public void RefreshSingleLvlInfo(uint lvl)
	{
		selectLvl = lvl;
	}

	public void ShowAwardItemWindow(int index)
	{
		SelectIndex = index;
	}

	public void reflushPageData(int page)
	{
		_singleRadioIdx = page;
	}

	/// <summary>
	/// The selected tower floor (its data row) drives the drop page and the result screen.
	/// </summary>
	public void RefreshTowerDropItemPage(Variant data)
	{
		towerLvlData = data;
	}

	public Variant Get_towerLvlData()
	{
		return towerLvlData;
	}

	/// <summary>
	/// Sweeps a tower chapter (the server takes a reset, or buys one); the sweep panel stays open
	/// and hides the player model meanwhile.
	/// </summary>
	public void buycntAndSweep(int chapter)
	{
		sweepChapter = chapter;
		flag = _NineContent != null && _NineContent.ModelTrans != null && _NineContent.ModelTrans.gameObject.activeSelf;
		nineSweepPanel.gameObject.SetActive(true);
		NetSocket.Request.c2s_tower_sweep req = new NetSocket.Request.c2s_tower_sweep();
		req.op = 1;
		req.chapter = (uint)chapter;
		NetworkManager.ClientHandle.Send(req);
	}

	/// <summary>
	/// Claims the sweep's reward and closes the sweep panel.
	/// </summary>
	public void getTowerSweepAwd()
	{
		NetSocket.Request.c2s_tower_sweep req = new NetSocket.Request.c2s_tower_sweep();
		req.op = 2;
		req.chapter = (uint)sweepChapter;
		NetworkManager.ClientHandle.Send(req);
		nineSweepPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Red point of page 0 (chapters) or 1 (tower): nothing waits to be claimed on either.
	/// </summary>
	public bool CheckRedPoint(int page)
	{
		return false;
	}
}
