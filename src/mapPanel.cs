/*
 * Runs the world map window. mapLine rows list the maps for the player's camp; a row can preview
 * its map in the panel or send the player there. mapPanel draws the selected map's minimap with
 * markers, and OnChangeMap sets the Scale that every marker multiplies world x/z by. Monster and
 * remote-player markers are kept in mList and destroyed when the minimap is rebuilt. The line
 * chooser asks the server for line info, fills template_choseline rows from the reply, and sends
 * the chosen index back as a line change.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;
using NetSocket.Request;

public class mapLine: MonoBehaviour
{
    public UILabel level;
    public UILabel name;
    public UILabel camp;
    public UISprite background;
    public int index;
	
	/// <summary>
	/// Config entry for one map; the handlers read its mapid and its tx/ty or tx2/ty2 coordinates.
	/// </summary>
	public Variant _data;
	/// <summary>
	/// Map ids split from config on the first transport and reused after that.
	/// </summary>
	private string[] cachespecialMap;
    public void onClick()
    {
        // Only previews the map in the panel; the player does not move.
        GUIManager.MapPanel.OnChangeMap(_data["mapid"]);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1","jm_ty_1",false);
    }
    public void onClickTransport()
    {
        _goToMapBack(_data);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1","jm_ty_1",false);
    }

    protected void _goToMapBack(Variant data)
    {
		
        // Transport is refused while the player is in a level; a tip is shown and the AI is not
        // stopped.
        if (GameDataManager.levelData.in_level)
        {
            var content = SystemManager.database.GetLanguagePark("mission_manager","t_cantTrans");
            UIToolTipManager.Instance.ShowPopTipMessage(content, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }

        PlayController.Instance.components.aiMgr.stop();

		if(cachespecialMap == null)
		{
			cachespecialMap = LoadConfigManager.clientGeneralConfig.GetCommonConf("transpoint_special_map")._str.split(",");
		}

		// Maps in the special list use the alternate tx2/ty2 point, but only for camp 2; every
		// other case uses tx/ty.
		if(System.Array.IndexOf(cachespecialMap, data["mapid"]._str)>-1 && PlayerManager.characterInfo.camp == 2)
		{
			AImgr.goto_map(data["mapid"], data["tx2"], data["ty2"]);
			return;
		}

        AImgr.goto_map(data["mapid"], data["tx"], data["ty"]);
    }
}

public class mapPanel : PadBase
{
	public GuiBagItem templateBg;
	GameObject _miniMap;

	public GameObject minimapPanel;

    public mapLine linetemplate;
    public GameObject lineparent;

	public GameObject itemCont;
	float Scale;

	public UILabel  _mapName;
	public UILabel  _mapPos;

	uint _selectId;
	
	UISprite player;
    public GuiBagItem[] awardItems;
    public UIScrollBar scrollBar;

    public UIPanel nChoseLine;
    public template_choseline template_chose;
    public GameObject ChoselineParent;
    bool hasInit;

    /// <summary>
    /// Zero-based line picked in the chooser; template_choseline writes it and OnClickReqLine sends
    /// it.
    /// </summary>
    public uint choseIndex = 0;
    public UILabel line;

    /// <summary>
    /// Setting a row also switches its UIToggle on so it shows as selected; null is stored without
    /// touching any toggle.
    /// </summary>
    public mapLine _currentMapLine
    {
        set
        {
            m_currentMapLine = value;
            if (m_currentMapLine != null)
            {
                m_currentMapLine.GetComponent<UIToggle>().value = true;
            }
        }
        get
        {
            return m_currentMapLine;
        }
    }

    public mapLine m_currentMapLine;

    private UISprite mapPlayer;

    /// <summary>
    /// Rows built by _initMapList; OnChangeMap searches them to select the row of the shown map.
    /// </summary>
    List<mapLine> mMapList = new List<mapLine>();

    void Awake() {

        _initMapList();
    }
	
	[ContextMenu("creatckbag")]
	public void creatckbag()
	{
		// Cleared first, so the check below always passes and each run of this editor menu builds
		// a fresh set of 20 slots.
		awardItems = null;
		
		NGUITools.DestroyChildren(itemCont.transform);
		if(awardItems == null || awardItems.Length == 0)
		{
			awardItems = CreateGuiBagItems(itemCont.transform,20,85);
		}
	}
	
	/// <summary>
	/// Places column copies of templateBg side by side, width apart, starting at x 0; with column
	/// 20 and width 85 the last one sits at x 1615.
	/// </summary>
	public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width)
	{
		GuiBagItem[] bagItems = new GuiBagItem[column];
		for(int i = 0; i < column; i++)
		{
			GameObject bgItem = GameObject.Instantiate(templateBg.gameObject) as GameObject;
			bgItem.transform.parent = tf;
			Vector3 pos = Vector3.zero;
			pos.x = width * i;
			bgItem.transform.localPosition = pos;
			bgItem.transform.localScale = Vector3.one;
			bgItem.transform.GetComponent<GuiBagItem>().Maincreat();
			bgItem.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
			bagItems[i] = bgItem.transform.GetComponent<GuiBagItem>();
		}
		return bagItems;
	}
    
    public  void SetLine(uint line_num)
    {
        line.text = "현재:" + (line_num+1) + "선";
    }
	// Use this for initialization
	void Start ()
    {
		
	}

    public void OnClickChoseLine()
    {
        nChoseLine.gameObject.SetActive(true);
        requestLineData();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }

    public void line_info_res(s2c_line_info_res msg)
    {
        // The first reply creates nor_line rows; later replies only refresh busy on the existing
        // rows, matched by child order.
        if(!hasInit)
        {
            for(int i = 0; i<msg.nor_line; i++)
            {
                template_choseline newLine = GameObject.Instantiate(template_chose);
                newLine.transform.parent = ChoselineParent.transform;
                newLine.transform.localScale = Vector3.one;
                newLine.index = i;
                newLine.busy = msg.line_busy[i];
                newLine.gameObject.SetActive(true);
                newLine.UpdateState();            
            }
            ChoselineParent.GetComponent<UITable>().repositionNow = true;
            hasInit = true;
        }
        else
        {
            template_choseline[] objects = ChoselineParent.GetComponentsInChildren<template_choseline>();
            for(int i = 0; i<objects.Length; i++)
            {
                objects[i].busy = msg.line_busy[i];
                objects[i].UpdateState();
            }
        }
    }

    void requestLineData()
    {
        c2s_get_line_info null_request = new c2s_get_line_info();
        NetworkManager.ClientHandle.Send(null_request);
    }
    
    public void OnClickCloseLine()
    {
        // Closing the chooser still sends a change request with the current choseIndex.
        OnClickReqLine();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }

    public void OnClickReqLine()
    {
        c2s_change_line change = new c2s_change_line();
        change.idx = choseIndex;
        NetworkManager.ClientHandle.Send(change);
        nChoseLine.gameObject.SetActive(false);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }

	public override void ShowPad (bool isShow)
	{
		base.ShowPad (isShow);
		if (isShow)
		{	
			// The minimap is rebuilt only when the player's map changed since it was last built for
			// the player's map (its name label), so reopening keeps markers.
			string current = "현재：" + SystemManager.database.GetLanguagePark("mapName",MapManager.Instance.currentId+"");
			if (MapManager.Instance.currentId != _selectId || (_selectId != 0 && _mapName.text != current))
			{
				_selectId=MapManager.Instance.currentId;
                _mapName.text = current;
				OnChangeMap(MapManager.Instance.currentId);				
			}
			// Shows world x and z to one decimal, for example (12.3,45.6).
			_mapPos.text = "(" + PlayController.Instance.transform.position.x.ToString("F1") + "," + PlayController.Instance.transform.position.z.ToString("F1") + ")";
			UpdatePlayerPos();
            scrollBar.value = 0;
            scrollBar.ForceUpdate();
		}
		
	}
    public void OnClickLeft()
    {
        // Each press moves the scroll bar by a fifth of its range.
        scrollBar.value += -0.2f;
        scrollBar.ForceUpdate();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }
    public void OnCLickRight()
    {
        scrollBar.value += 0.2f;
        scrollBar.ForceUpdate();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }
	public void OnClickAutoGame()
	{
		// Uses the map shown in the panel, which may differ from the player's current map.
		PlayController.Instance.components.aiMgr.RecommendAuto((int)_selectId);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
	}
	
	public void OnClickClose()
	{
       ShowPad(false);
		
	}
	
	void Update()
	{
		// The player marker and position label follow the player only while running, attacking or
		// jumping.
		if(PlayController.Instance != null && PlayController.Instance.MainObject != null && _miniMap != null)
		{
			if(PlayController.Instance.ObState == ObjectState.Run || PlayController.Instance.ObState == ObjectState.Attack || PlayController.Instance.ObState == ObjectState.Jump)
			{
				UpdatePlayerPos();	
                _mapPos.text = "(" + PlayController.Instance.transform.position.x.ToString("F1") + "," + PlayController.Instance.transform.position.z.ToString("F1") + ")";
			}
		}
	}
	
	public void OnChangeMap(uint mapid)
	{
		// _selectId is set before the early return below, so it changes even when no minimap
		// resource exists for the map.
		_selectId = mapid;
		// Only the dictionary is cleared here; the marker sprites are destroyed with the other
		// children on the next line.
		mList.Clear();
	
        NGUITools.DestroyChildren(minimapPanel.transform);
		if (_miniMap)
		{
			Destroy(_miniMap);
		}
        MapInfoConfig info = SystemManager.database.GetMapInfo((int)mapid);
        // The minimap prefab is loaded from Resources under MiniMap/ by the map's file name; if it
        // is missing, the panel stays empty.
        var _r= Resources.Load("MiniMap/"+info.fileName);
	    if(_r==null){
	        return;
	    }
		 GameObject _o = GameObject.Instantiate(_r) as GameObject;
        if (_o)
        {
            _o.transform.parent = minimapPanel.transform;
            _miniMap = _o;
            _o.transform.localScale = Vector3.one;
            _o.transform.localRotation = Quaternion.Euler(0, 0, 0);
            _miniMap.transform.localPosition = Vector3.zero;
            UITexture _tex = _o.GetComponent<UITexture>();
            BoxCollider collider = _o.AddComponent<BoxCollider>();
            // The collider covers the 450 by 450 texture from its origin, centred at 225,225, so a
            // click anywhere on it reaches OnClickMap.
            collider.size = new Vector3(450, 450, 0);
            collider.center = new Vector3(450 / 2, 450 / 2, 0);
            UIEventListener.Get(_o).onClick = OnClickMap;
            _tex.depth = 2;
            _tex.width = 450;
            _tex.height = 450;
            MapInfoConfig mapconfig = SystemManager.database.GetMapInfo((int)mapid);
            if (mapconfig != null)
                Scale = 450.0f / mapconfig.Width;

            // NPC, player and link markers come from the live scene and the current map info, so
            // they are drawn only for the player's own map.
            if (mapid == MapManager.Instance.currentId)
            {
                _intNpcPos();
                _initMapLink();
            }
            mapLine _findt = mMapList.Find(o => { return (uint)o._data["mapid"] == mapid; });

            if (_findt != null) {
                _currentMapLine = _findt;
            }
            _initRecommend_kill();
            _initMapItem();

        }
	}

	void OnClickMap(GameObject go)
	{
		if(Application.isEditor)
		{
			// Click-to-move works only in the editor. It reverses the marker mapping: the local
			// hit point divided by Scale gives world x, and its y gives world z, which must be
			// walkable before the move starts.
			Vector3 pos = go.transform.InverseTransformPoint(UICamera.lastHit.point) / Scale;
            if (MapManager.Instance.IsWalkAble((int)pos.x, (int)pos.y))
            {
                PlayController.Instance.components.aiMgr.stop();
                Variant v1 = APP.createGroup("x", pos.x, "y", pos.y);
                AIActMoveTo act = new AIActMoveTo(v1);
                PlayController.Instance.components.aiMgr.doAct(act);
            }
		}
	}
	//AutoGame
	void _initRecommend_kill()
	{
		
		// Recommended spots come from the shown map's auto game config and then its randpos entry;
		// if either is missing, no markers are drawn.
		Variant autoGameInfo = LoadConfigManager.clientGeneralConfig.getAutoGameConfByMapid((int)_selectId);
		if(null == autoGameInfo) return;
		Variant keyPosInfo = LoadConfigManager.clientGeneralConfig.getRandPosConfById(autoGameInfo["randpos"]);
		
		if(null == keyPosInfo) { 
			return;
		}
		var poss = keyPosInfo["pos"]._arr;
		
		for(int i = 0; i<poss.Count; i++){
			Variant pInfo = poss[i];
			Point po = new Point((float)pInfo["x"], (float)pInfo["y"]);
			UISprite _io = GameObject.Instantiate(MiniMap.instance.MonsterIcon) as UISprite;
			_io.transform.parent = minimapPanel.transform;
			_io.transform.localScale = Vector3.one * 0.5f;
			// Config x/y are world coordinates and are scaled like every other marker.
			_io.transform.localPosition =new Vector3((float)po.x, (float)po.y, 0) * Scale;

		}
		
	}
    /// <summary>
    ///  初始化地图连接点
    /// </summary>
    void _initMapLink() {
        // Reads links from the player's current map, which is why this runs only when that map is
        // shown.
        for (int i = 0; i < MapManager.Instance._mapInfo.Link.Count; i++) {
            LinkInfo link = MapManager.Instance._mapInfo.Link[i];
			UISprite _io = GameObject.Instantiate(MiniMap.instance.LinkIcon) as UISprite;
	        _io.transform.parent = minimapPanel.transform;
	        _io.transform.localScale = Vector3.one * 0.5f;
	        _io.transform.localPosition = new Vector3(link.x, link.y, 0) * Scale;

        }
    }
    void UpdatePlayerPos()
    {
        // mapPlayer is set by _intNpcPos; until that has run, nothing moves.
        if (mapPlayer != null)
        {
			mapPlayer.transform.localPosition = new Vector3(PlayController.Instance.transform.position.x, PlayController.Instance.transform.position.z, 0) * Scale;
        }
    }

    //초기화 NPCpos
    void _intNpcPos() {

        // Each NPC gets a full-size marker; the major character's marker is also kept in mapPlayer
        // for UpdatePlayerPos.
        foreach (KeyValuePair<uint, BaseController> kvp in PlayerManager.Instance.Recipients) {
            BaseController bs = kvp.Value;
	        if (bs.ObType == ObjectType.Npc)
	        {
	            UISprite _io = GameObject.Instantiate(MiniMap.instance.NpcIcon) as UISprite;
	            _io.transform.parent = minimapPanel.transform;
	            _io.transform.localScale = Vector3.one;
	            _io.transform.localPosition = new Vector3(bs.MainObject.transform.position.x, bs.MainObject.transform.position.z, 0) * Scale;
	        }
	        if (bs.ObType == ObjectType.MajorCharacter)
	        {
	            UISprite _io = GameObject.Instantiate(MiniMap.instance.PlayIcon) as UISprite;
	            _io.transform.parent = minimapPanel.transform;
	            _io.transform.localScale = Vector3.one;
	            _io.transform.localPosition = new Vector3(bs.MainObject.transform.position.x, bs.MainObject.transform.position.z, 0) * Scale;
	            mapPlayer = _io;
	        }
        }
    }

	/// <summary>
	/// Markers for moving units, keyed by id, shared by monsters and remote players, and cleared by
	/// OnChangeMap.
	/// </summary>
	Dictionary<int,UISprite>mList=new Dictionary<int, UISprite>();

	public void UpdateMonsterPos(int id,Vector3 pos)
	{
		// Updates are ignored while another map is shown, because the position would not belong to
		// that minimap.
		if(_selectId!=MapManager.Instance.currentId){
			return;
		}
		
		// A marker is created the first time an id is seen and moved on later calls.
		if(!mList.ContainsKey(id))
		{
			UISprite _io = GameObject.Instantiate(MiniMap.instance.MonsterIcon) as UISprite;
			_io.transform.parent = minimapPanel.transform;
			_io.transform.localScale = Vector3.one * 0.5f;
			mList.Add(id,_io);
		}
		// World x/z are mapped to minimap x/y, matching the static markers (in the panel's space,
		// as theirs).
		mList[id].transform.localPosition = new Vector3(pos.x,pos.z,0) *Scale;
	}

	/// <summary>
	/// Works like UpdateMonsterPos, but new ids get the remote player icon.
	/// </summary>
	public void UpdateRemoterPos(int id,Vector3 pos)
	{
		if(_selectId!=MapManager.Instance.currentId){
			return;
		}
		
		if(!mList.ContainsKey(id))
		{
			UISprite _io = GameObject.Instantiate(MiniMap.instance.RemoteIcon) as UISprite;
		    _io.transform.parent = minimapPanel.transform;
		    _io.transform.localScale = Vector3.one * 0.5f;
		    mList.Add(id,_io);
		}
		mList[id].transform.localPosition = new Vector3(pos.x,pos.z,0) *Scale;
	}
    /// <summary>
    /// Hex colour used as an NGUI [rrggbb] tag on the camp label: groups 0, 1 and 2 each get their
    /// own colour, and any other value gets a default.
    /// </summary>
    string getColorForCamp(int id) {
        if (id == 0) {
            return "fff004";
        }
        else if (id == 1)
        {
            return "44e3f6";
        }
        else if (id == 2) {
            return "f90808";
        }
        return "e5d273";
    }
    public void _initMapItem()
    {
        Variant info = LoadConfigManager.clientGeneralConfig.getWorldmapDropItem((int)_selectId);
        // Items are shown only when the config entry belongs to the shown map.
        if (null != info && (uint)info["id"] == _selectId)
        {
            int i = 0;
            // awardItems must already exist; slot i shows item i, and slots past the item count
            // are hidden so items from an earlier map do not stay visible.
            foreach (var c in awardItems)
            {
                
                if (i < info["item"].Count)
                {
                    c.SetActive(true);
                    c.ShowAwdInfo(info["item"][i], false);
                }
                else {
                   
                    c.SetActive(false);
                }
                i++;
            }

        }
    }

    public void _initMapList() 
    {
        // Asks config for the world maps of the player's camp; if there are none, the existing
        // rows are left as they are.
        var MapList = LoadConfigManager.clientGeneralConfig.getWorldMapByCamp((int)PlayerManager.characterInfo.camp,true,true);
		
		if(null == MapList) return;
		mMapList.Clear();
        for (int i = 0; i < MapList.Count; i++) {
            GameObject li = NGUITools.AddChild(lineparent.gameObject, linetemplate.gameObject);
            mapLine myline = li.GetComponent<mapLine>();
            mMapList.Add(myline);
            myline.index = i;
            myline._data=MapList[i];
            myline.name.text = SystemManager.database.GetLanguagePark("mapName",(string)MapList[i]["mapid"]);

            // Even rows get alpha 0.4 and odd rows 0.2, giving striped rows.
            if (i % 2 == 0)
            {
                myline.background.alpha = 0.4f;
            }
            else {
                myline.background.alpha = 0.2f;
            }
            if (MapList[i].ContainsKey("group"))
            {
                //세력관 분류
                myline.camp.text = "["+getColorForCamp( (int)MapList[i]["group"]) + "]" + SystemManager.database.GetLanguagePark("mapGroup", (string)MapList[i]["group"]);
            }
            else {
                myline.camp.text = SystemManager.database.GetLanguagePark("mapGroup","noGroup");
            }
            // Level text is resetlvl alone, resetlvl followed by lvl when both exist, or lvl alone
            // when there is no resetlvl.
            if (MapList[i].ContainsKey("resetlvl"))
            {
                //重生关卡
                myline.level.text = (string)MapList[i]["resetlvl"] + SystemManager.database.GetLanguagePark("common", "resetlvl");
                if (MapList[i].ContainsKey("lvl")) {
                    myline.level.text = (string)MapList[i]["resetlvl"] + SystemManager.database.GetLanguagePark("common", "resetlvl") + (string)MapList[i]["lvl"] + SystemManager.database.GetLanguagePark("common", "level");
                }

            }
            else{
                myline.level.text = (string)MapList[i]["lvl"]+SystemManager.database.GetLanguagePark("common", "level");
            }
            NGUITools.SetActive(myline.gameObject, true);
        }
        // Tells the table to lay out the newly added rows.
        lineparent.transform.GetComponent<UITable>().repositionNow = true;
    }
}
