/*
 * Drives the HUD of a treasure-collection level: a sliding side panel, reward totals, the
 * collected count, a list of collectible boxes with respawn timers, and the level countdown.
 * _setModeC resets totals, reads the collect limit and sends a player message of type 28, subtype
 * 2 for the current level; UpdateMonsRespawnTm merges respawn times into the box list and sends
 * the same message again. Update slides the panel and, through _processForModeC, redraws the box
 * list at most once per real second. Clicking a box either shows a tip when the player is inside
 * its area or starts an AI move to a random tile within it.
 */
using UnityEngine;
using System;
using Cross;
using System.Collections.Generic;

[System.Serializable]
public class BoxItems
{
    public UILabel name;
    public UILabel status;
    public UISprite sprite;
}

public class TreasureGuide : MonoBehaviour {

	public UILabel countLabel;
	public bool istreasure;
	public UILabel expLabel;
	public UILabel goldLabel;
	public UILabel skexpLabel;
	public UILabel timeLabel;
	public BoxItems[] Items;

    protected int _MaxCollect;
    protected bool _isListenerModC = false;

    protected uint _gold = 0u;
    protected int _exp = 0;
    protected int _skexp = 0;
    protected int _nobpt = 0;

    protected Variant _collect_mons;
    protected Variant _collect_mons_arr;

    public GameObject LeftContainer1;
    private int leftState = 0;
    public GameObject btn_arrow;
    private int before = 2;
    private bool flag = false;

    public int count = 0;
    public UILabel title;

	public void OnClickLeftFadeOut(){
		// A slide starts only from an exact resting x, so clicks during a slide are ignored.
		if (LeftContainer1.transform.localPosition.x == -339) {
			leftState = 1;
		}

	}
    
	public  void OnClickLeftFadeIn(){
		if (LeftContainer1.transform.localPosition.x == 24) {
			leftState =2;
		}

	}
	/// <summary>
	/// before holds the last resting side (1 at x = 24, 2 at x = -339), so one button toggles the
	/// panel.
	/// </summary>
	public void OnClickLeftFade(){
		if (before == 1) {
			OnClickLeftFadeIn ();
		} else {
			OnClickLeftFadeOut ();
		}
	}

	public void OnPlayerIn(){
		// The panel toggles after 4000 timer units and is sent back toward x = -339 after 8000, if
		// it is then resting at x = 24.
		APP.Instance.timer.doOnce (4000,OnClickLeftFade, true);
		APP.Instance.timer.doOnce (8000,OnClickLeftFadeIn, true);
	}

	private float cacheTime = 0;
    
	void Update(){

		if(gameObject.activeInHierarchy)
		{
			// State 1 moves right 10 units a frame until x >= 24 and state 2 moves left until x <=
			// -339; the overshoot is snapped to the end value. From -339, the 37th step reaches 31
			// and is snapped to 24.
			if (leftState == 1) {
				LeftContainer1.transform.localPosition += new Vector3 (10, 0, 0);
				Vector3 pos1 = LeftContainer1.transform.localPosition;
				if (pos1.x >= 24) {
					leftState = 0;
					before = 1;
					btn_arrow.transform.localRotation = Quaternion.Euler(Vector3.zero);
					LeftContainer1.transform.localPosition = new Vector3 (24,0,0);
				}

			}else if (leftState == 2) {
				LeftContainer1.transform.localPosition += new Vector3 (-10, 0, 0);
				if (LeftContainer1.transform.localPosition.x <= -339) {
					leftState = 0;
					before = 2;
					btn_arrow.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,180f));
					LeftContainer1.transform.localPosition = new Vector3 (-339,0,0);
				}

			}
            _processForModeC();
		}
	}

	public void _setModeC()
	{
        expLabel.text = "0";
        goldLabel.text = "0";
        skexpLabel.text = "0";

        _gold = 0u;
        _exp = 0;
        _skexp = 0;
        _nobpt = 0;

		GUIManager.CopyGuidePanel.Treasure.SetActive (true);
		Variant data = GameDataManager.levelData.GetLvlCollectCnt (GUIManager.CopyGuidePanel._curLvlData.ltpid);
		Variant lvlConf = LoadConfigManager.svrLevelConfig.get_level_data(GUIManager.CopyGuidePanel._curLvlData.ltpid);
		// The level config's collect_cnt is the limit if present; otherwise the player's collected
		// count is used as its own limit.
		if (lvlConf.ContainsKey ("collect_cnt")) {
			_MaxCollect = lvlConf ["collect_cnt"]._int;
		} else {
			_MaxCollect = data["collect_cnt"]._int;
		}
		title.text = SystemManager.database.GetLanguagePark ("activity_view_xml","treasure_name");
		// Shown as "collected/limit", e.g. "2/5".
		countLabel.text = data["collect_cnt"]._int + "/" + _MaxCollect;
		count = data ["collect_cnt"]._int;

		NetSocket.Request.c2s_ply_msg msg = new NetSocket.Request.c2s_ply_msg();
		msg.tp = 28;
		msg.subtp = 2;
		msg.self_level_iid = GUIManager.CopyGuidePanel._curLvlData.llid;
		NetworkManager.ClientHandle.Send (msg);
		flag = true;
		OnPlayerIn ();
	}

    /// <summary>
    /// Only positive amounts are added, yet each update method refreshes its display, so zero or
    /// negative input just redraws.
    /// </summary>
    public void _updateGetEXP(int exp) {
        if(exp > 0) {
            _exp += exp;
        }
        expLabel.text = _exp.ToString();
    }

    public void _updateGetGold(uint gold) {
        if (gold > 0) {
            _gold += gold;
        }
        goldLabel.text = _gold.ToString();
        GUIManager.CopyGuidePanel.treasureGuideGold = (int)_gold;
    }

    public void _updateGetSkexp(int skexp) {
        if (skexp > 0) {
            _skexp += skexp;
        }
        GUIManager.CopyGuidePanel.treasureGuideExp = (int)_skexp;
    }

    public void _updateGetNobpt(int nobpt) {
        if (nobpt > 0) {
            _nobpt += nobpt;
        }
        // skexpLabel shows the _nobpt total; _skexp only feeds treasureGuideExp.
        skexpLabel.text = _nobpt.ToString();
        GUIManager.CopyGuidePanel.treasureGuideNobpt = (int)_nobpt;
    }

	public bool _shouldRefreshUI(){
		if(!gameObject.activeInHierarchy){
			return false;
		}
		
		if(GUIManager.CopyGuidePanel._curClientConf == null ||
		   GUIManager.CopyGuidePanel._curLvlData == null){
			return false;
		}
		
		return true;
	}

	public void _setCollectMon()
	{
		long nowTime = NetSocket.Connection.cur_server_tm / 1000;

		// Items is indexed by box position, so it must hold at least as many entries as
		// _collect_mons.
		if (_collect_mons._arr.Count == 0) {
			return;
		}
		
		string nameStr = String.Empty;
		List<int> buffsList = new List<int>();
		Variant data = null;
        uint mapId = GUIManager.CopyGuidePanel._getCurMap();

		_collect_mons_arr = _collect_mons;

		for (int i = 0; i < _collect_mons._arr.Count; i++ ){
			Items[i].sprite.gameObject.SetActive (true);
			nameStr = SystemManager.database.GetLanguagePark ("monName",(string)_collect_mons._arr[i]["mid"]);
			Items[i].name.text  = nameStr;
			if(nameStr == "黄金宝箱") {
				Items[i].sprite.spriteName = "金箱";
			}else if(nameStr == "白银宝箱") {
				Items[i].sprite.spriteName = "银箱";
			}else {
				Items[i].sprite.spriteName = "宝箱1";
			}
			// The label object is renamed to the box's mid so OnClickCollect can read the id back
			// from the clicked object.
			Items [i].name.gameObject.name = (string)_collect_mons._arr [i] ["mid"];
			
			data = LoadConfigManager.svrMonsterConfig.get_monster_data((uint)_collect_mons._arr[i]["mid"]);
			string m_time;
			
			// respawn_tm is compared with server seconds (milliseconds / 1000): respawn 1000 at
			// now 940 shows 60 s left through UIUtility.get_time.
			if(_collect_mons._arr[i].ContainsKey("respawn_tm") && (long)_collect_mons._arr[i]["respawn_tm"] > nowTime){
				uint timeleft = (uint)((long)_collect_mons._arr[i]["respawn_tm"]-nowTime);
				m_time = UIUtility.get_time(timeleft, true);
				Items[i].status.text = m_time;
			}
			else
			{
				// The [00ff00] prefix is an NGUI color tag for the available state.
				m_time="[00ff00]새로고침";
				Items[i].status.text = m_time;
			}
		}
	}

	public void UpdateMonsRespawnTm(List<monC> mons){
		if(!_shouldRefreshUI()){
			return;
		}

		if (_collect_mons == null) {
			_collect_mons = GUIManager.CopyGuidePanel._curClientConf ["collect_mons"];
		}
	    // For each box, the first update with a matching mon_id overwrites respawn_tm; boxes with
	    // no match keep their old time.
	    if(mons.Count != 0){
			for (int i=0; i<_collect_mons._arr.Count; i++) {
				for(int k=0;k<mons.Count ;k++){
					if(_collect_mons._arr[i]["mid"]._uint == mons[k].mon_id)
					{
						_collect_mons._arr[i]["respawn_tm"] = new Variant();
						_collect_mons._arr[i]["respawn_tm"] = (Variant)mons[k].respawn_tm;
                        break;
					}
				}
			}
		}

		// The request is sent whenever the guard passes, even for an empty update list.
		NetSocket.Request.c2s_ply_msg msg = new NetSocket.Request.c2s_ply_msg();
		msg.tp = 28;
		msg.subtp = 2;
		msg.self_level_iid = GUIManager.CopyGuidePanel._curLvlData.llid;
		NetworkManager.ClientHandle.Send (msg);
	}


	protected void _processForModeC()
	{	
		if(_collect_mons == null || _collect_mons._arr.Count == 0) {
			return;
		}
		
		// realtimeSinceStartup ignores time scale, so the list redraws once per real second even
		// when the game is paused or slowed.
		if(Time.realtimeSinceStartup - cacheTime > 1f) {
			cacheTime = Time.realtimeSinceStartup;
			_setCollectMon();
		}
		long nowTime = NetSocket.Connection.cur_server_tm / 1000;
		// The countdown label is updated only while the end time is ahead; after that it keeps its
		// last text.
		if(GUIManager.CopyGuidePanel._endTm>nowTime)
		{
			string time = UIUtility.get_time((uint)(GUIManager.CopyGuidePanel._endTm-nowTime), true);
			timeLabel.text=time;
		}
	}

	public void OnCollectInlvl(Variant data){
		if(!_shouldRefreshUI()){
			return;
		}
		// Counts reported for other level ids are ignored.
		if(GUIManager.CopyGuidePanel._curLvlData.ltpid == (uint)data["ltpid"])
		{
			countLabel.text = (string)data ["collect_cnt"] + "/" + _MaxCollect;
			count = data ["collect_cnt"]._int;
		}
	}

	public void OnClickCollect(GameObject obj){
		// The clicked object's name holds the box mid written by _setCollectMon, and the collect
		// area is matched against that mid.
		int _mapId = ExtensionMethods.ToInt (obj.name);
		if (_collect_mons_arr == null) {
			Debug.Log ("_collect_mons_arr为空");
			return;
		}
        Variant _monsData = null;
		for (int i = 0; i < _collect_mons_arr._arr.Count; i++) {
			if (_collect_mons_arr._arr[i]["mid"]._int == _mapId) {
				_monsData = _collect_mons_arr._arr[i];
				break;
			}
		}
        Variant mapMap = LoadConfigManager.svrGeneralConfig.getMapex(GUIManager.CopyGuidePanel._getCurMap());
        Variant _areaData = null;
        uint _areaId = 0u;
		for (int i = 0; i < mapMap["colarea"]._arr.Count; i++) {
			if(mapMap["colarea"]._arr[i]["mid"]._int == _mapId)
			{
				_areaData = mapMap["colarea"]._arr[i];
				_areaId = mapMap["colarea"]._arr[i]["id"]._uint;
				break;
			}
		}

		if (_areaData == null) {
			Debug.Log ("area为null");
			return;
		}
        // Area values are in hundredths of world units and y is compared with world z: x = 500,
        // width = 300 covers world x from 5 to 8.
        if (PlayController.Instance.GetReadyBc().CacheTrans.position.x >= _areaData["x"]._int / 100f &&
            PlayController.Instance.GetReadyBc().CacheTrans.position.x <= _areaData["width"]._int / 100f + _areaData["x"]._int / 100f &&
            PlayController.Instance.GetReadyBc().CacheTrans.position.z >= _areaData["y"]._int / 100f &&
            PlayController.Instance.GetReadyBc().CacheTrans.position.z <= _areaData["height"]._int / 100f + _areaData["y"]._int / 100f) {
            UIToolTipManager.Instance.ShowPopTipMessage("상자를 터치하여 보상을 획득하세요",PopTipMsgType.SYSMSG_TYPE_CENTER3,0,false);
        }
		else{
			_num = 0;

            uint mgap = MapManager.Instance._mapInfo.param.tile_size;
            // The target starts one tile inside the area's corner, then the random fractions add
            // whole tiles: width 300, tile 32 and rX 0.5 give (int)(0.5 × 269 / 32) = 4 tiles.
            Point pos = MapManager.Instance.getGPosByPPos((int)(_areaData["x"]._int+ mgap),(int)(_areaData["y"]._int+ mgap));
			
			System.Random xR = new System.Random();
          	float rX = xR.Next (0, 10000) / 10000f;
			System.Random yR = new System.Random ();
			float rY = xR.Next (0, 10000) / 10000f;
			pos.x += (int)((rX * (_areaData["width"]._int - mgap+1  )) /  mgap);
			pos.y += (int)((rY * (_areaData["height"]._int - mgap+1  )) / mgap);
			Variant data = APP.createGroup ("mpid", GUIManager.CopyGuidePanel._getCurMap (), "x", pos.x, "y", pos.y);
			AIActCrossMapMove action = new AIActCrossMapMove(data);
			PlayController.Instance.components.aiMgr.doAct(action);
			gobj = obj;
		}
	}


	private int _num = 0;
	private GameObject gobj;
	private void collectItem(uint areaid)
	{
			MonsterController monInfo = MonsterManager.Instance.GetMonsterByMid(areaid);
			NetSocket.Request.c2s_collect_itm msgg = new NetSocket.Request.c2s_collect_itm();
			msgg.to_iid = monInfo.IID;
			NetworkManager.ClientHandle.Send (msgg);
	}

	List<string> bagItemList = new List<string>();
	public void OnClickExit(){
		bagItemList.Clear ();
		// Each non-zero total gets its own line; a single fallback line is used only when all
		// three are zero.
		if (_gold > 0 || _nobpt > 0 || _exp>0) {
			if (_gold>0) {
				bagItemList.Add("획득GOLD："+_gold.ToString());
			}if(_exp>0){
				bagItemList.Add("획득경험치："+_exp.ToString());
			}if(_nobpt>0){
				bagItemList.Add("획득명예："+_nobpt.ToString());
			}
		} else {
			bagItemList.Add("보상을 받지 못했습니다.");
		}

        UIToolTipManager.Instance.ShowSettlementTip(bagItemList, true, 3);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1","jm_ty_1",false,true);
        // Reports a retention event through the analytics plugin after showing the settlement.
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("dungeon_time_d4");
	}
}
