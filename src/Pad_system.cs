/*
 * Provides the settings panel, binding NGUI toggles and sliders to three shared dictionaries on
 * GameDataManager.systemData (_defaultData, _autoData, _systemData), its string cache and
 * PlayerPrefs. Awake fills the widgets from those stores. Start asks the server for line
 * information, and line_info_res builds or refreshes the line-chooser rows from the reply. Shared
 * handlers find the control that fired through UIToggle.current or UIProgressBar.current and
 * branch on its GameObject name, so scene object names must match the dictionary and PlayerPrefs
 * keys. Each change is written back and pushed to the audio, camera or game manager. A support tab
 * tracks one of six inquiry categories, builds a mailto URL from it plus account and device
 * details, and opens it on send.
 */
using System.Linq;
using UnityEngine;
using System;
using Cross;
using NetSocket;


/// <summary>
/// Settings pad whose state lives in GameDataManager.systemData and PlayerPrefs rather than in its
/// own fields; the widgets below are views that the handlers keep in sync with those stores.
/// </summary>
public class pad_system : PadBase
{

    /// <summary>
    /// The four level toggles must be named "ShowLevel0" to "ShowLevel3", because OnClickToggle
    /// strips "ShowLevel" from the name and uses the remaining digit as the stored level.
    /// </summary>
    public UIToggle showLevel3;
    public UIToggle showLevel2;
    public UIToggle showLevel1;
    public UIToggle showLevel0;
    /// <summary>
    /// Slider from 0 to 1 representing a player count from 0 to 50: InitData divides the cached
    /// count by 50 and OnClickSlider multiplies by 100 and halves, so 0.5 maps to 25.
    /// </summary>
    public UISlider showPlayerNum;
    public UILabel showPlayerLabel;
    public UILabel ShowSceneDrawLabel;
    public UIToggle autoHp;
    public UIToggle autoMp;
    public UIToggle autoBuyAll;
    /// <summary>
    /// Threshold sliders whose float values are copied into _defaultData and onto systemData.autoHp
    /// and autoMp by OnClickSlider.
    /// </summary>
    public UISlider autoHpValue;
    public UISlider autoMpValue;
    public UIToggle autoPickAll;
    public UIToggle autoPickAllEqp;
    public UIToggle autoPickExt;
	public UIToggle autoPickExtpurple;
    public UIToggle autoPickStone;
    public UIToggle autoPickMater;
	public UIToggle autoPickDrugs;
	public UIToggle autoPickOther;
    public UIToggle autoUseAngerySkil;
    public UIToggle autoRespawn;
    public UIToggle autoReauto;
    public UIToggle music;
    public UIToggle sound;
    public UISlider musicValue;
    public UISlider soundValue;
    /// <summary>
    /// Shows the selected auto-hunt line one-based, while _autoData["autoMap"] stores it
    /// zero-based.
    /// </summary>
    public UILabel lineText;
    /// <summary>
    /// Shows how many ReSpawnItem items the bag holds; refreshed by UpdateItemNum.
    /// </summary>
    public UILabel ItemText;
    public UILabel characterName;
    public UISprite headIcon;
	public UITexture bgTex;
	public UILabel version;

	public UILabel GameID;
	public UILabel tuisongDay;
	public UILabel tuisongNight;

	public GameObject tuisongObj;
	public UILabel upTime;
	public UILabel tuisongDesc;
	

	/// <summary>
	/// Six inquiry-category entries, each with "yes" and "no" child objects and a UIButton;
	/// SetBtnState keeps at most one of them showing "yes".
	/// </summary>
	public Transform Clause1TF;
	public Transform Clause2TF;
	public Transform Clause3TF;
	public Transform Clause4TF;
	public Transform Clause5TF;
	public Transform Clause6TF;
	/// <summary>
	/// The send button and its sprite are enabled only once a category is selected and disabled
	/// again by initBtn.
	/// </summary>
	public UISprite EmailSendSpri;
	public UIButton EmailSendBtn;

	/// <summary>
	/// Zero-based line index shown as pending in the chooser; it is written to _autoData["autoMap"]
	/// only by OnClickChose.
	/// </summary>
	public int choseIndex;
	/// <summary>
	/// Guards line_info_res so rows are instantiated on the first reply only; later replies just
	/// update their busy state.
	/// </summary>
	private bool hasInit = false;
	public GameObject ChoselineParent;
	public template_choseline template_chose;

	/// <summary>
	/// Item id resolved from client config by the feature key "live" in InitData; used by
	/// OnClickBuy and UpdateItemNum.
	/// </summary>
	UInt32 ReSpawnItem;


	/// <summary>
	/// Tab panels switched by SwitchToggle; PanelChose is the line chooser and PanleEamil the
	/// inquiry form.
	/// </summary>
	public GameObject PanelSystem;
	public GameObject PanelAfk;
	public GameObject PanelChose;
	public GameObject Panlekefu;
	public GameObject PanleEamil;

	/// <summary>
	/// Loading stored values in Awake means widgets already hold saved settings before OnEnable and
	/// Start run.
	/// </summary>
	protected override void Awake()
	{
		InitData();
	}
    
    /// <summary>
    /// Fires the line query; line_info_res consumes the matching s2c reply to build the chooser.
    /// </summary>
    protected override void Start()
    {
        requestLineData();
    }


    /// <summary>
    /// Rebuilds the portrait sprite name on each enable: camp 0 gives "head_" plus sex, e.g.
    /// "head_1"; otherwise carr, sex and camp joined by underscores, e.g. carr 2, sex 1, camp 3
    /// gives "head_2_1_3".
    /// </summary>
    protected override void OnEnable()
    {
		base.OnEnable();
		string faceUrl = string.Empty;
		if (PlayerManager.characterInfo.camp == 0)
		{
			faceUrl = string.Format("{0}{1}", new object[]{ "head_" ,PlayerManager.characterInfo.sex.ToString()});
		}else{
			faceUrl = string.Format("{0}{1}{2}{3}{4}{5}", new object[]{"head_", PlayerManager.characterInfo.carr.ToString(), "_", PlayerManager.characterInfo.sex.ToString(),
				"_" , PlayerManager.characterInfo.camp.ToString()});
		}
		headIcon.spriteName = faceUrl;
        // The background texture loads through a callback, so bgTex is assigned whenever the load
        // completes, not necessarily before this method returns.
        LuaHelper.LoadTexture("settingbg",obj =>{
            bgTex.mainTexture = obj;
        });
    }
    /// <summary>
    /// Unloads the same "settingbg" key that OnEnable loaded, keeping each enable/disable pair
    /// balanced.
    /// </summary>
    protected override void OnDisable()
    {
		base.OnDisable();
        LuaHelper.UnloadObject("settingbg");
    }
    /// <summary>
    /// Builds a single-unit shop request for the respawn item with fixed market and gift values and
    /// hands it to the shop confirmation pad.
    /// </summary>
    public void OnClickBuy()
    {
        TempShop shop = new TempShop();
        shop.buyType = "shop";
        shop.tpid = ReSpawnItem;
        shop.mktp = 1;
        shop.gift_cid = -1;
        shop.cnt = 1;
        UIToolTipManager.Instance.ShowShopSecondPad(true, shop);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    /// <summary>
    /// Commits the pending line: stores it in _autoData, updates the one-based label, persists it
    /// to PlayerPrefs as a string and closes the chooser. If _autoData is null nothing happens and
    /// the chooser stays open.
    /// </summary>
    public void OnClickChose()
    {
        if(GameDataManager.systemData._autoData!=null)
        {
            GameDataManager.systemData._autoData["autoMap"] = choseIndex;
			lineText.text = "현재 자동사냥"+ (choseIndex+1) + "선";
            PlayerPrefs.SetString("autoMap", choseIndex.ToString());
			NGUITools.SetActive(PanelChose, false);
        }
    }


	/// <summary>
	/// On the first reply, creates nor_line rows from the template under ChoselineParent, each with
	/// its index and busy flag, pre-checking the row whose index equals choseIndex. Later replies
	/// walk the existing rows in child order and copy busy values by position, so line_busy needs
	/// at least as many entries as there are rows.
	/// </summary>
	public void line_info_res(NetSocket.Request.s2c_line_info_res msg){//线路查询响应
		if (!hasInit) {
			for (int i = 0; i < msg.nor_line; ++i)
			{
				template_choseline obj = Instantiate<template_choseline>(template_chose);
				obj.transform.parent = ChoselineParent.transform;
				// Resets scale after reparenting so rows are not distorted by the parent's
				// transform.
				obj.transform.localScale = Vector3.one;
                obj.index = i;
                obj.busy = msg.line_busy[i];
                if (this.choseIndex == i)
                {
                    obj.GetComponent<UIToggle>().value = true;
                }
                else
                {
                    obj.GetComponent<UIToggle>().value = false;
                }
                obj.gameObject.SetActive(true);
                // UpdateState is called after busy and activation are set, so each row draws its
                // current state.
                obj.UpdateState();
			}
			// Asks the UITable to lay the new children out on its next update.
			ChoselineParent.GetComponent<UITable>().repositionNow = true;
			hasInit = true;
		} else {
			template_choseline[] objs = ChoselineParent.GetComponentsInChildren<template_choseline>();
			for(int i = 0; i < objs.Length; ++i){
				objs[i].busy = msg.line_busy[i];
				objs[i].UpdateState();
			}
		}
	}

    /// <summary>
    /// Sends an empty line-info request; the answer arrives asynchronously in line_info_res.
    /// </summary>
    private void requestLineData()
    {
        NetSocket.Request.c2s_get_line_info msg = new NetSocket.Request.c2s_get_line_info();
        NetworkManager.ClientHandle.Send(msg);
    }

	/// <summary>
	/// 选线关闭btn
	/// </summary>
	public void OnClickCloseLine ()
	{
		// Closing does not write choseIndex anywhere; OnClickOpenLine reloads it from saved data
		// next time.
		NGUITools.SetActive(PanelChose, false);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	/// <summary>
	/// 选线btn
	/// </summary>
	public void OnClickOpenLine ()
	{
		NGUITools.SetActive(PanelChose, true);
		if(GameDataManager.systemData._autoData != null)
		{
			// The chooser (its row too) is preselected from saved data, so a line picked and then
			// closed without confirming is discarded.
			choseIndex = GameDataManager.systemData._autoData["autoMap"]._int;
			// Passing true also finds inactive rows, so the saved line is checked even when its
			// row is hidden.
			foreach (template_choseline row in ChoselineParent.GetComponentsInChildren<template_choseline>(true))
				if (row.index == choseIndex) row.GetComponent<UIToggle>().value = true;
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
		}
	}
    /// <summary>
    /// Each block runs only when its dictionary exists, so a missing store leaves the widgets at
    /// their scene defaults. Values are read by fixed keys that must already be present in each
    /// dictionary.
    /// </summary>
    void InitData()
    {
        if (GameDataManager.systemData._defaultData != null)
        {
            autoHp.value = GameDataManager.systemData._defaultData["autoHp"]._bool;
            autoMp.value = GameDataManager.systemData._defaultData["autoMp"]._bool;
            autoBuyAll.value = GameDataManager.systemData._defaultData["autoBuyAll"]._bool;
            autoHpValue.value = GameDataManager.systemData._defaultData["autoHpValue"]._float;
            autoMpValue.value = GameDataManager.systemData._defaultData["autoMpValue"]._float;
          
        }
        if (GameDataManager.systemData._autoData != null)
        {
            autoPickAll.value = GameDataManager.systemData._autoData["autoPickAll"]._bool;
            autoPickAllEqp.value = GameDataManager.systemData._autoData["autoPickAllEqp"]._bool;
            autoPickExt.value = GameDataManager.systemData._autoData["autoPickExt"]._bool;
			autoPickExtpurple.value = GameDataManager.systemData._autoData["autoPickExtpurple"]._bool;
            autoPickStone.value = GameDataManager.systemData._autoData["autoPickStone"]._bool;
            autoPickMater.value = GameDataManager.systemData._autoData["autoPickMater"]._bool;
			autoPickOther.value = GameDataManager.systemData._autoData["autoPickOther"]._bool;
			autoPickDrugs.value = GameDataManager.systemData._autoData["autoPickDrugs"]._bool;
            autoUseAngerySkil.value = GameDataManager.systemData._autoData["autoUseAngerySkil"]._bool;
            autoReauto.value = GameDataManager.systemData._autoData["autoReauto"]._bool;
            autoRespawn.value = GameDataManager.systemData._autoData["autoRespawn"]._bool;

			lineText.text = "현재 자동사냥" + (GameDataManager.systemData._autoData["autoMap"]._int + 1) + "선";
            choseIndex = GameDataManager.systemData._autoData["autoMap"]._int;
            // ReSpawnItem must be resolved before UpdateItemNum, which counts that item in the
            // bag.
            ReSpawnItem = LoadConfigManager.clientGeneralConfig.get_itemId_byFeatures("live");
            UpdateItemNum();
        }
        if (GameDataManager.systemData._systemData != null)
        {
            music.value = GameDataManager.systemData._systemData["music"]._bool;
            sound.value = GameDataManager.systemData._systemData["sound"]._bool;
            musicValue.value = GameDataManager.systemData._systemData["musicValue"]._float;
            soundValue.value = GameDataManager.systemData._systemData["soundValue"]._float;
           
        }

        // No cached level defaults to level 2; a cached value other than "0" to "3" leaves every
        // level toggle as it was.
        if (GameDataManager.systemData.get_cache_data("ShowLevel").IsNullOrEmpty())
        {
            showLevel2.value = true;
        }
        else
        {
            string _value = GameDataManager.systemData.get_cache_data("ShowLevel");
            if (_value == "3")
            {
                showLevel3.value = true;
            }
            else if (_value == "2")
            {
                showLevel2.value = true;
            } 
            else if (_value == "1")
            {
                showLevel1.value = true;
            }
            else if (_value == "0")
            {
                showLevel0.value = true;
            }
         
        }
        // An empty cache gives 0.5, i.e. 25 players; a cached "40" gives 40 / 50 = 0.8.
        if (GameDataManager.systemData.get_cache_data("ShowPlayerNum").IsNullOrEmpty())
        {
            showPlayerNum.value = 0.5f;
        }
        else
        {
            float value = GameDataManager.systemData.get_cache_data("ShowPlayerNum").ToInt() / 50f;
            showPlayerNum.value = value;
        }
        characterName.text = PlayerManager.characterInfo.name;
    }

    /// <summary>
    /// Rechecks the level toggles from the cache, switching the other three off before switching
    /// the chosen one on. An empty or unrecognised cached value changes nothing.
    /// </summary>
    public void UpdateSettingLevelToggle()
    {
        string _value = GameDataManager.systemData.get_cache_data("ShowLevel");
        if (_value == "3")
        {
            showLevel0.Set(false);
            showLevel1.Set(false);
            showLevel2.Set(false);
            showLevel3.Set(true);
        }
        else if (_value == "2")
        {
            showLevel0.Set(false);
            showLevel1.Set(false);
            showLevel3.Set(false);
            showLevel2.Set(true);
        }
        else if (_value == "1")
        {
            showLevel0.Set(false);
            showLevel2.Set(false);
            showLevel3.Set(false);
            showLevel1.Set(true);
        }
        else if (_value == "0")
        {
            showLevel1.Set(false);
            showLevel2.Set(false);
            showLevel3.Set(false);
            showLevel0.Set(true);
        }
    }

    /// <summary>
    /// The text uses NGUI colour tags, where [RRGGBB] starts a colour and [-] ends it; the count
    /// comes from the bag for the respawn item id cast to int.
    /// </summary>
    public void UpdateItemNum()
    {
        ItemText.text = "[FBED31](사용가능한 부활스크롤[-] [66FD00]" + PlayerManager.bagPacks.GetItemCount((int)ReSpawnItem) + "[-][FBED31]개)[-]";
    }
    /// <summary>
    /// Click handler for the pick-all buttons, identified by UIButton.current.name. value is the
    /// stored state before the click, so the writes below flip it. For example, old false turns
    /// equipment, stone, material and other on, stores the two specific-equipment entries as false
    /// and saves autoPickAll as true. Old true turns all of them off, including the
    /// specific-equipment toggles.
    /// </summary>
    public void OnClickAll()
    {
        if (UIButton.current.name == "autoPickAll")
        {
            bool value = GameDataManager.systemData._autoData["autoPickAll"]._bool;
            GameDataManager.systemData._autoData["autoPickAllEqp"] = !value;
			GameDataManager.systemData._autoData ["autoPickExt"] = value;
			GameDataManager.systemData._autoData ["autoPickExtpurple"] = value;
			GameDataManager.systemData._autoData ["autoPickStone"] = !value;
			GameDataManager.systemData._autoData ["autoPickMater"] = !value;
			GameDataManager.systemData._autoData ["autoPickOther"] = !value;
			autoPickAllEqp.value = !value;
			if (value == true) {
				autoPickExt.value = !value;
				autoPickExtpurple.value = !value;
			}
			autoPickStone.value = !value;
			autoPickMater.value = !value;
			autoPickOther.value = !value;
			autoPickDrugs.value = !value;
            GameDataManager.systemData._autoData["autoPickAll"] = !value;
            PlayerPrefs.SetString("autoPickAll", (!value).ToString());
        }
		// For the all-equipment button, the inverse of the stored flag is persisted; when it was
		// off, both specific-equipment entries and toggles are forced on.
		if(UIButton.current.name == "autoPickAllEqp"){
			bool value = GameDataManager.systemData._autoData["autoPickAllEqp"]._bool;
			PlayerPrefs.SetString("autoPickAllEqp", (!value).ToString());
			if(value == false){
				GameDataManager.systemData._autoData ["autoPickExt"] = true;
				GameDataManager.systemData._autoData ["autoPickExtpurple"] = true;
				autoPickExt.value = true;
				autoPickExtpurple.value = true;
			}
		}
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    /// <summary>
    /// Shared handler for every toggle. The value is copied into whichever of the three
    /// dictionaries has a key equal to the toggle's name, then name-specific rules update dependent
    /// flags. The pick-all consistency check follows, and the generic PlayerPrefs save runs last.
    /// </summary>
    public void OnClickToggle()
    {
        // Acts only when a level toggle turns on, so the sibling being switched off does not
        // overwrite the level. For example, "ShowLevel3" yields "3", which is cached, sent to
        // UpdateSettingInfo as 3 and saved.
        if (UIToggle.current.name.Contains("ShowLevel") && UIToggle.current.value)
        {
            DebugTrace.Log("ShowLevel----" + UIToggle.current.name.Replace("ShowLevel", string.Empty));
            GameDataManager.systemData.set_cache_data("ShowLevel", UIToggle.current.name.Replace("ShowLevel", string.Empty));
            GameManager.Instance.UpdateSettingInfo(UIToggle.current.name.Replace("ShowLevel", string.Empty).ToInt());
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            PlayerPrefs.SetString("ShowLevel", UIToggle.current.name.Replace("ShowLevel", string.Empty));
        }
        if (GameDataManager.systemData._defaultData.ContainsKey(UIToggle.current.name))
        {
            GameDataManager.systemData._defaultData[UIToggle.current.name] = UIToggle.current.value;
        }
        if (GameDataManager.systemData._autoData.ContainsKey(UIToggle.current.name))
        {
            // autoReauto is also mirrored onto a field of systemData and saved in lowercase,
            // matching the format of the generic save.
            if (UIToggle.current.name == "autoReauto")
            {
                GameDataManager.systemData.autoReauto = UIToggle.current.value;
                PlayerPrefs.SetString("autoReauto", UIToggle.current.value.ToString().ToLower());
            }
            GameDataManager.systemData._autoData[UIToggle.current.name] = UIToggle.current.value;
        }
        if (GameDataManager.systemData._systemData.ContainsKey(UIToggle.current.name))
        {
            GameDataManager.systemData._systemData[UIToggle.current.name] = UIToggle.current.value;
        }
        // The audio manager holds stop flags, so they are the inverse of the on/off toggles.
        if (UIToggle.current.name == "music")
        {
            GameManager.audioManager.BlMusicStop = !UIToggle.current.value;
        }
        if (UIToggle.current.name == "sound")
        {
            GameManager.audioManager.BlSoundStop = !UIToggle.current.value;
        }

		if(UIToggle.current.name == "autoPickDrugs"){
			GameDataManager.systemData._autoData["autoPickDrugs"] = UIToggle.current.value;
			PlayerPrefs.SetString("autoPickDrugs", UIToggle.current.value.ToString().ToLower());
		}

		if(UIToggle.current.name == "autoPickStone"){
			GameDataManager.systemData._autoData["autoPickStone"] = UIToggle.current.value;
			PlayerPrefs.SetString("autoPickStone", UIToggle.current.value.ToString().ToLower());
		}
		if(UIToggle.current.name == "autoUseAngerySkil"){
			GameDataManager.systemData._autoData["autoUseCloakSkil"] = UIToggle.current.value;
			PlayerPrefs.SetString("autoUseCloakSkil", UIToggle.current.value.ToString().ToLower());
		}
		//其他
		if(UIToggle.current.name == "autoPickOther"){
			GameDataManager.systemData._autoData["autoPickGold"] = UIToggle.current.value;
			GameDataManager.systemData._autoData["autoPickOther"] = UIToggle.current.value;
			PlayerPrefs.SetString("autoPickGold", UIToggle.current.value.ToString().ToLower());
			PlayerPrefs.SetString("autoPickOther", UIToggle.current.value.ToString().ToLower());
		}
		//장비전체
		if(UIToggle.current.name == "autoPickAllEqp"){
			GameDataManager.systemData._autoData["autoPickExt"] = !UIToggle.current.value;
			GameDataManager.systemData._autoData["autoPickExtpurple"] = !UIToggle.current.value;
			autoPickExt.value = !UIToggle.current.value;
			autoPickExtpurple.value = !UIToggle.current.value;

			GameDataManager.systemData._autoData["autoPickAll"] = !UIToggle.current.value;
			PlayerPrefs.SetString("autoPickAllEqp", UIToggle.current.value.ToString().ToLower());
			PlayerPrefs.SetString("autoPickExt", (!UIToggle.current.value).ToString().ToLower());
			PlayerPrefs.SetString("autoPickExtpurple", (!UIToggle.current.value).ToString().ToLower());
			PlayerPrefs.SetString("autoPickAll", (!UIToggle.current.value).ToString().ToLower());
		}
		// Only when a specific-equipment option is switched on: all-equipment and pick-all are
		// cleared, since the two modes exclude each other.
		if(UIToggle.current.name == "autoPickExt" && UIToggle.current.value){
			GameDataManager.systemData._autoData["autoPickAllEqp"] = !UIToggle.current.value;
			GameDataManager.systemData._autoData["autoPickAll"] = !UIToggle.current.value;
			autoPickAllEqp.value = !UIToggle.current.value;
			autoPickAll.value = !UIToggle.current.value;
			GameDataManager.systemData._autoData["autoPickExt"] = UIToggle.current.value;
			PlayerPrefs.SetString("autoPickExt", UIToggle.current.value.ToString().ToLower());
			PlayerPrefs.SetString("autoPickAllEqp", (!UIToggle.current.value).ToString().ToLower());
			PlayerPrefs.SetString("autoPickAll", (!UIToggle.current.value).ToString().ToLower());
		}
		if(UIToggle.current.name == "autoPickExtpurple" && UIToggle.current.value){
			GameDataManager.systemData._autoData["autoPickAllEqp"] = !UIToggle.current.value;
			GameDataManager.systemData._autoData["autoPickExtpurple"] = UIToggle.current.value;
			autoPickAllEqp.value = !UIToggle.current.value;
			autoPickAll.value = !UIToggle.current.value;
			PlayerPrefs.SetString("autoPickExtpurple", UIToggle.current.value.ToString().ToLower());
			PlayerPrefs.SetString("autoPickAllEqp", (!UIToggle.current.value).ToString().ToLower());
		}

		// Keeps pick-all consistent with the five category toggles. If all five agree, pick-all
		// takes the current toggle's value; otherwise it is forced off. For example, if all are on
		// and stone is switched off, they disagree and pick-all becomes false. If all five end up
		// off, they agree and pick-all is false as well.
		if(UIToggle.current.name == "autoPickAllEqp" || UIToggle.current.name == "autoPickStone" || UIToggle.current.name == "autoPickMater" || UIToggle.current.name == "autoPickOther" || UIToggle.current.name == "autoPickDrugs"){
			if(autoPickAllEqp.value == autoPickStone.value && autoPickStone.value == autoPickMater.value && autoPickMater.value == autoPickOther.value && 
				autoPickDrugs.value == autoPickStone.value){
				GameDataManager.systemData._autoData["autoPickAll"] = UIToggle.current.value;
				autoPickAll.value = UIToggle.current.value;
				PlayerPrefs.SetString("autoPickAll", UIToggle.current.value.ToString().ToLower());
			}else{
				GameDataManager.systemData._autoData["autoPickAll"] = false;
				autoPickAll.value = false;
				PlayerPrefs.SetString("autoPickAll", "false");
			}
		} 


		// Runs for every toggle, saving its own name as "true" or "false"; keys saved earlier
		// under the same name get the same value again.
		PlayerPrefs.SetString(UIToggle.current.name, UIToggle.current.value.ToString().ToLower());
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    

    /// <summary>
    /// Shared slider handler, identified by UIProgressBar.current.name. The player-count branch
    /// truncates value × 100 / 2: 0.5 gives 25 and 0.77 gives 38. It returns early, so that count
    /// goes only to the cache and not to PlayerPrefs.
    /// </summary>
    public void OnClickSlider()
    {
        if (UIProgressBar.current.name == "ShowPlayerNum")
        {
            int ratio = (int)((UIProgressBar.current.value * 100) / 2);
            GameManager.Instance.OnMaxSettingShowChange(ratio);

            GameDataManager.systemData.set_cache_data("ShowPlayerNum", ratio.ToString());
            showPlayerLabel.text = ratio.ToString();
            return;
        }
        else if (UIProgressBar.current.name == "ShowSceneDraw")
        {
            // The scene-draw label shows a 0 to 10 figure (0.37 shows 3), while the camera
            // receives the raw 0 to 1 value. This branch falls through to the dictionary and
            // PlayerPrefs writes below.
            int ratio = (int)(UIProgressBar.current.value * 10);
            CameraController.Instance.CameraSceneDraw(UIProgressBar.current.value);
            ShowSceneDrawLabel.text = ratio.ToString();
        }
        // HP and MP thresholds are also copied onto systemData.autoHp and autoMp before the
        // dictionary entry is written.
        if (GameDataManager.systemData._defaultData.ContainsKey(UIProgressBar.current.name))
        {
            if (UIProgressBar.current.name == "autoHpValue")
            {
                 GameDataManager.systemData.autoHp = UIProgressBar.current.value;
                 PlayerPrefs.SetString("autoHpValue", UIProgressBar.current.value.ToString());
            }
            if (UIProgressBar.current.name == "autoMpValue")
            {
                GameDataManager.systemData.autoMp = UIProgressBar.current.value;
                PlayerPrefs.SetString("autoMpValue", UIProgressBar.current.value.ToString());
            }
            GameDataManager.systemData._defaultData[UIProgressBar.current.name] = UIProgressBar.current.value;
        }
        if (GameDataManager.systemData._systemData.ContainsKey(UIProgressBar.current.name))
        {
            GameDataManager.systemData._systemData[UIProgressBar.current.name] = UIProgressBar.current.value;
        }
        if (UIProgressBar.current.name == "musicValue")
        {
            GameManager.audioManager.MusicVolume = UIProgressBar.current.value;
            PlayerPrefs.SetString("musicValue", UIProgressBar.current.value.ToString());
        }
        if (UIProgressBar.current.name == "soundValue")
        {
            GameManager.audioManager.SoundVolume = UIProgressBar.current.value;
            PlayerPrefs.SetString("soundValue", UIProgressBar.current.value.ToString());
        }
        // Every slider reaching this point is also saved under its own name as the float's default
        // string form.
        PlayerPrefs.SetString(UIProgressBar.current.name, UIProgressBar.current.value.ToString());
    }
    /// <summary>
    /// On show, records an analytics retention event, refreshes the respawn item count through
    /// GUIManager.SystemPanel and changes the main GUI's alpha; on hide, the alpha is restored.
    /// </summary>
    public override void ShowPad(bool isShow)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("menu_game_setup");
            GUIManager.SystemPanel.UpdateItemNum();
            GUIManager.MainGUIPanel.ChangeAlpha(false);
        }
        else
        {
            GUIManager.MainGUIPanel.ChangeAlpha(true);
        }
    }




	/// <summary>
	/// Reacts only to a toggle in group 208 being switched on, so the tab switched off in the same
	/// change is ignored. The tab name selects which of the three panels is active; the support tab
	/// also fills in the app version and calls InitKefu.
	/// </summary>
	public void SwitchToggle(){
		if(UIToggle.current.value && UIToggle.current.group == 208){


			if(UIToggle.current.name == "BtnSystem"){
				PanelSystem.SetActive(true);
				PanelAfk.SetActive(false);
				Panlekefu.SetActive(false);
			}else if(UIToggle.current.name == "BtnAfk"){
				PanelSystem.SetActive(false);
				PanelAfk.SetActive(true);
				Panlekefu.SetActive(false);
			}else if(UIToggle.current.name == "Btnkefu"){
				PanelSystem.SetActive(false);
				PanelAfk.SetActive(false);
				Panlekefu.SetActive(true);
				version.text = string.Format("현재버전 : {0}",Application.version);
				InitKefu();
			}
		}
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public void OnClickClose()
	{
		// Closing is ignored while the line chooser is open, so the chooser has to be closed
		// first.
		if(!PanelChose.activeSelf)
		ShowPad (false);
	}

	private bool first = false;
	/// <summary>
	/// Resets DayisOn to true each time the support tab opens, hides the inquiry form and sets both
	/// push labels from the flags.
	/// </summary>
	public void InitKefu(){
		DayisOn = true;
		GameID.text = PlayerManager.characterInfo.cid.ToString ();
		PanleEamil.SetActive (false);
		if (nightisOn) {
			
			tuisongNight.text = "ON";
		} else {
			tuisongNight.text = "OFF";
		}


		if(DayisOn){
			tuisongDay.text = "ON";
		}else{
			tuisongDay.text = "OFF";
		}

	}
	/// <summary>
	/// Opens the inquiry form and clears all six category flags; the yes/no children and send
	/// button are not touched here.
	/// </summary>
	public void OnClickKeFu(){
		PanleEamil.SetActive (true);
		one = false;
		two = false;
		three = false;
		four = false;
		five = false;
		six = false;
	}
	public void OnClickCloseKefu(){
		PanleEamil.SetActive (false);
	}

	/// <summary>
	/// Updates the loading step and starts the role-change coroutine on SystemManager with its
	/// charCreateLevel.
	/// </summary>
	public void OnClickChangeRole()
	{

		SystemManager.Loading.UpadteStep(1, 5);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        SystemManager.instance.StartCoroutines(SystemManager.instance.OnClickChangeRole(SystemManager.charCreateLevel));
	}

	public void OnClickLoginOut(){
        SdkHelper.instence.LoginOut();
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	public void OnClickOutOfBug(){
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}
	bool toggleLock = false;//토글잠금
	public void OnOrOffDay()
	{
	}

	public void OnOrOffNight(){
	}

	/// <summary>
	/// One flag per inquiry category, each true while its entry shows "yes"; SetBtnState clears the
	/// other five whenever one is chosen.
	/// </summary>
	bool one = false;
	bool two = false;
	bool three = false;
	bool four = false;
	bool five = false;
	bool six = false;

	/// <summary>
	/// Selecting sets the flag and clears the others through SetBtnState before SetEmailBody runs.
	/// That order matters because SetEmailBody lets the last true flag win. SetUrl then builds the
	/// mailto link. Deselecting shows "no" and calls initBtn, which disables send.
	/// </summary>
	public void OnClickClause1(){
		if (!one) {
			Clause1TF.FindChild ("yes").gameObject.SetActive (true);
			Clause1TF.FindChild ("no").gameObject.SetActive (false);
			one = true;
			SetBtnState (Clause1TF.gameObject);
			SetEmailBody ();
			SetUrl (_body,_desc,_subject);
		} else {
			Clause1TF.FindChild ("yes").gameObject.SetActive (false);
			Clause1TF.FindChild ("no").gameObject.SetActive (true);
			one = false;
			initBtn ();
		}
	}

	public void OnClickClause2(){
		if (!two) {
			Clause2TF.FindChild ("yes").gameObject.SetActive (true);
			Clause2TF.FindChild ("no").gameObject.SetActive (false);
			two = true;
			SetBtnState (Clause2TF.gameObject);
			SetEmailBody ();
			SetUrl (_body,_desc,_subject);
		} else {
			Clause2TF.FindChild ("yes").gameObject.SetActive (false);
			Clause2TF.FindChild ("no").gameObject.SetActive (true);
			two = false;
			initBtn ();
		}
	}

	public void OnClickClause3(){
		if (!three) {
			Clause3TF.FindChild ("yes").gameObject.SetActive (true);
			Clause3TF.FindChild ("no").gameObject.SetActive (false);
			three = true;
			SetBtnState (Clause3TF.gameObject);
			SetEmailBody ();
			SetUrl (_body,_desc,_subject);
		} else {
			Clause3TF.FindChild ("yes").gameObject.SetActive (false);
			Clause3TF.FindChild ("no").gameObject.SetActive (true);
			three = false;
			initBtn ();
		}
	}

	public void OnClickClause4(){
		if (!four) {
			Clause4TF.FindChild ("yes").gameObject.SetActive (true);
			Clause4TF.FindChild ("no").gameObject.SetActive (false);
			four = true;
			SetBtnState (Clause4TF.gameObject);
			SetEmailBody ();
			SetUrl (_body,_desc,_subject);
		} else {
			Clause4TF.FindChild ("yes").gameObject.SetActive (false);
			Clause4TF.FindChild ("no").gameObject.SetActive (true);
			four = false;
			initBtn ();
		}
	}

	public void OnClickClause5(){
		if (!five) {
			Clause5TF.FindChild ("yes").gameObject.SetActive (true);
			Clause5TF.FindChild ("no").gameObject.SetActive (false);
			five = true;
			SetBtnState (Clause5TF.gameObject);
			SetEmailBody ();
			SetUrl (_body,_desc,_subject);
		} else {
			Clause5TF.FindChild ("yes").gameObject.SetActive (false);
			Clause5TF.FindChild ("no").gameObject.SetActive (true);
			five = false;
			initBtn ();
		}
	}

	/// <summary>
	/// Same as the other categories, except SetUrl gets type 1, which places this category's extra
	/// description after the device details instead of right after the body.
	/// </summary>
	public void OnClickClause6(){
		if (!six) {
			Clause6TF.FindChild ("yes").gameObject.SetActive (true);
			Clause6TF.FindChild ("no").gameObject.SetActive (false);
			six = true;
			SetBtnState (Clause6TF.gameObject);
			SetEmailBody ();
			SetUrl (_body,_desc,_subject,1);
		} else {
			Clause6TF.FindChild ("yes").gameObject.SetActive (false);
			Clause6TF.FindChild ("no").gameObject.SetActive (true);
			six = false;
			initBtn ();
		}
	}

	/// <summary>
	/// Re-enables all six category buttons and disables and greys the send button, returning the
	/// form to its nothing-selected state.
	/// </summary>
	private void initBtn(){
		Clause1TF.GetComponent<UIButton>().enabled = true;
		Clause2TF.GetComponent<UIButton>().enabled = true;
		Clause3TF.GetComponent<UIButton>().enabled = true;
		Clause4TF.GetComponent<UIButton>().enabled = true;
		Clause5TF.GetComponent<UIButton>().enabled = true;
		Clause6TF.GetComponent<UIButton>().enabled = true;

		EmailSendBtn.enabled = false;
		EmailSendSpri.SetGray (true);
	}

	/// <summary>
	/// Identifies the chosen entry by GameObject name, so the six entries need distinct names. All
	/// others are reset to "no" with their flags cleared, then send is enabled.
	/// </summary>
	private void SetBtnState(GameObject go_){
		if (go_.name == Clause1TF.gameObject.name) {
			Clause2TF.FindChild ("yes").gameObject.SetActive (false);
			Clause2TF.FindChild ("no").gameObject.SetActive (true);
			Clause3TF.FindChild ("yes").gameObject.SetActive (false);
			Clause3TF.FindChild ("no").gameObject.SetActive (true);
			Clause4TF.FindChild ("yes").gameObject.SetActive (false);
			Clause4TF.FindChild ("no").gameObject.SetActive (true);
			Clause5TF.FindChild ("yes").gameObject.SetActive (false);
			Clause5TF.FindChild ("no").gameObject.SetActive (true);
			Clause6TF.FindChild ("yes").gameObject.SetActive (false);
			Clause6TF.FindChild ("no").gameObject.SetActive (true);
			two = false;
			three = false;
			four = false;
			five = false;
			six = false;
		} else if (go_.name == Clause2TF.gameObject.name) {
			Clause1TF.FindChild ("yes").gameObject.SetActive (false);
			Clause1TF.FindChild ("no").gameObject.SetActive (true);
			Clause3TF.FindChild ("yes").gameObject.SetActive (false);
			Clause3TF.FindChild ("no").gameObject.SetActive (true);
			Clause4TF.FindChild ("yes").gameObject.SetActive (false);
			Clause4TF.FindChild ("no").gameObject.SetActive (true);
			Clause5TF.FindChild ("yes").gameObject.SetActive (false);
			Clause5TF.FindChild ("no").gameObject.SetActive (true);
			Clause6TF.FindChild ("yes").gameObject.SetActive (false);
			Clause6TF.FindChild ("no").gameObject.SetActive (true);
			one = false;
			three = false;
			four = false;
			five = false;
			six = false;
		} else if (go_.name == Clause3TF.gameObject.name) {
			Clause1TF.FindChild ("yes").gameObject.SetActive (false);
			Clause1TF.FindChild ("no").gameObject.SetActive (true);
			Clause2TF.FindChild ("yes").gameObject.SetActive (false);
			Clause2TF.FindChild ("no").gameObject.SetActive (true);
			Clause4TF.FindChild ("yes").gameObject.SetActive (false);
			Clause4TF.FindChild ("no").gameObject.SetActive (true);
			Clause5TF.FindChild ("yes").gameObject.SetActive (false);
			Clause5TF.FindChild ("no").gameObject.SetActive (true);
			Clause6TF.FindChild ("yes").gameObject.SetActive (false);
			Clause6TF.FindChild ("no").gameObject.SetActive (true);
			one = false;
			two = false;
			four = false;
			five = false;
			six = false;
		} else if (go_.name == Clause4TF.gameObject.name) {
			Clause1TF.FindChild ("yes").gameObject.SetActive (false);
			Clause1TF.FindChild ("no").gameObject.SetActive (true);
			Clause3TF.FindChild ("yes").gameObject.SetActive (false);
			Clause3TF.FindChild ("no").gameObject.SetActive (true);
			Clause2TF.FindChild ("yes").gameObject.SetActive (false);
			Clause2TF.FindChild ("no").gameObject.SetActive (true);
			Clause5TF.FindChild ("yes").gameObject.SetActive (false);
			Clause5TF.FindChild ("no").gameObject.SetActive (true);
			Clause6TF.FindChild ("yes").gameObject.SetActive (false);
			Clause6TF.FindChild ("no").gameObject.SetActive (true);
			one = false;
			two = false;
			three = false;
			five = false;
			six = false;
		} else if (go_.name == Clause5TF.gameObject.name) {
			Clause1TF.FindChild ("yes").gameObject.SetActive (false);
			Clause1TF.FindChild ("no").gameObject.SetActive (true);
			Clause3TF.FindChild ("yes").gameObject.SetActive (false);
			Clause3TF.FindChild ("no").gameObject.SetActive (true);
			Clause4TF.FindChild ("yes").gameObject.SetActive (false);
			Clause4TF.FindChild ("no").gameObject.SetActive (true);
			Clause2TF.FindChild ("yes").gameObject.SetActive (false);
			Clause2TF.FindChild ("no").gameObject.SetActive (true);
			Clause6TF.FindChild ("yes").gameObject.SetActive (false);
			Clause6TF.FindChild ("no").gameObject.SetActive (true);
			one = false;
			two = false;
			three = false;
			four = false;
			six = false;
		} else if (go_.name == Clause6TF.gameObject.name) {
			Clause1TF.FindChild ("yes").gameObject.SetActive (false);
			Clause1TF.FindChild ("no").gameObject.SetActive (true);
			Clause3TF.FindChild ("yes").gameObject.SetActive (false);
			Clause3TF.FindChild ("no").gameObject.SetActive (true);
			Clause4TF.FindChild ("yes").gameObject.SetActive (false);
			Clause4TF.FindChild ("no").gameObject.SetActive (true);
			Clause5TF.FindChild ("yes").gameObject.SetActive (false);
			Clause5TF.FindChild ("no").gameObject.SetActive (true);
			Clause2TF.FindChild ("yes").gameObject.SetActive (false);
			Clause2TF.FindChild ("no").gameObject.SetActive (true);
			one = false;
			two = false;
			three = false;
			four = false;
			five = false;
		}

		EmailSendBtn.enabled = true;
		EmailSendSpri.SetGray (false);
	}

	/// <summary>
	/// Filled by SetEmailBody and SetUrl; url stays empty until a category is first selected, which
	/// keeps OnClickSend from opening anything.
	/// </summary>
	string _body = string.Empty;
	string _subject = string.Empty;
	string _desc = string.Empty;
	string url = string.Empty;
	/// <summary>
	/// Checks the flags in order, so a later true flag would overwrite an earlier one. If none is
	/// set, the previous strings are kept.
	/// </summary>
	private void SetEmailBody(){
		if (one) {
			_body = "반반 계정 문의\n";
			_subject = "반반 계정 문의";
			_desc = string.Empty;
		}

		if (two) {
			_body = "반반 실행오류 문의\n";
			_subject = "반반 실행오류 문의";
			_desc = string.Empty;
		}

		if (three) {
			_body = "반반 이용 문의\n";
			_subject = "반반 이용 문의";
			_desc = string.Empty;
		}

		if (four) {
			_body = "반반 건의사항 문의\n";
			_subject = "반반 건의사항 문의";
			_desc = string.Empty;
		}

		if (five) {
			_body = "반반 이벤트 문의\n";
			_subject = "반반 이벤트 문의";
			_desc = string.Empty;
		}

		if (six) {
			_body = "반반 결제 문의\n";
			_subject = "반반 결제 문의";
			_desc = "결제취소의 경우 아래의 내용을 \n정확히 기재해주시기바랍니다. \n \n 1. 마켓사용자이름 :  \n 2. 구매상품 :  \n 3. 구매날짜 : ";
		}
	}

	/// <summary>
	/// Appends one line at a time by formatting the accumulated text into {0}, adding member
	/// number, account type, user id, root status, OS, app version, device model and market type.
	/// Type 0 puts desc_ right after the body; type 1 puts it after the market line. Any other type
	/// leaves url unchanged.
	/// </summary>
	public void SetUrl(string body_,string desc_,string subject_,int type_ = 0){
		if (type_ == 0) {
			string bb = body_ + desc_ + "\n";
			bb = string.Format("{0}회원번호: {1}\n", bb, PlayerManager.characterInfo.cid);
			bb = string.Format("{0}회원분류: {1} \n", bb, GetUserType());
			bb = string.Format("{0}회원식별자: {1} \n", bb, SdkHelper.instence.userID);
			bb = string.Format("{0}루팅여부: {1}\n", bb, SdkHelper.instence.isroot);
			bb = string.Format("{0}OS version: {1}\n", bb, SystemInfo.operatingSystem);
			bb = string.Format("{0}app version: {1}\n", bb, Application.version);
			bb = string.Format("{0}휴대폰기기정보: {1}\n", bb, SystemInfo.deviceModel);
			bb = string.Format("{0}마켓분류: {1}\n\n", bb, GetPayType());
			bb = string.Format("{0}문의내용: {1}\n", bb, string.Empty);

			string urlAAA = "mailto:" + "helpdesk@support.example" + "?" + "subject=["+subject_ +"]" + "&" + "body=" + bb;
			url = urlAAA;
		}else if(type_ == 1){
			string bb = body_ + "\n";
			bb = string.Format("{0}회원번호: {1}\n", bb, PlayerManager.characterInfo.cid);
			bb = string.Format("{0}회원분류: {1} \n", bb, GetUserType());
			bb = string.Format("{0}회원식별자: {1} \n", bb, SdkHelper.instence.userID);
			bb = string.Format("{0}루팅여부: {1}\n", bb, SdkHelper.instence.isroot);
			bb = string.Format("{0}OS version: {1}\n", bb, SystemInfo.operatingSystem);
			bb = string.Format("{0}app version: {1}\n", bb, Application.version);
			bb = string.Format("{0}휴대폰기기정보: {1}\n", bb, SystemInfo.deviceModel);
			bb = string.Format("{0}마켓분류: {1}\n\n", bb, GetPayType());
			bb = bb + desc_ + "\n\n";
			bb = string.Format("{0}문의내용: {1}\n", bb, string.Empty);

			string urlAAA = "mailto:" + "helpdesk@support.example" + "?" + "subject=["+subject_ +"]" + "&" + "body=" + bb;
			url = urlAAA;
		}
	}

	/// <summary>
	/// Maps usertype 1, 2 and 3 to fixed account-type labels; any other code gives an empty string.
	/// </summary>
	private string GetUserType(){
		if (SdkHelper.instence.usertype == 1) {
			return "GOOGLE";
		} else if (SdkHelper.instence.usertype == 2) {
			return "FACEBOOK";
		} else if (SdkHelper.instence.usertype == 3) {
			return "NAVER";
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// Maps payType 1 and 2 to fixed market labels; any other code gives an empty string.
	/// </summary>
	private string GetPayType(){
		if (SdkHelper.instence.payType == 1) {
			return "GOOGLEPLAY";
		} else if (SdkHelper.instence.payType == 2) {
			return "ONESTORE";
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// Opens the mail link only once SetUrl has produced one.
	/// </summary>
	public void OnClickSend(){
		if (url != string.Empty) {
			Application.OpenURL (url);
		}
	}

	/// <summary>
	/// Opens the URL stored under a common-config key; the cast requires that entry to be a string.
	/// </summary>
	public void OnClickOpenTK(){
		string tmp = (string)LoadConfigManager.clientGeneralConfig.GetCommonConf("UseTerms");
		Application.OpenURL (tmp);
	}

	public void OnClickOpenGRXX(){
		string tmp = (string)LoadConfigManager.clientGeneralConfig.GetCommonConf("PersonalBelief");
		Application.OpenURL (tmp);
	}

	public void OnClickOpenWGGRXX(){
		string tmp = (string)LoadConfigManager.clientGeneralConfig.GetCommonConf("ForeignIndividualBelief");
		Application.OpenURL (tmp);
	}

	public void OnClickOpenZC(){
		string tmp = (string)LoadConfigManager.clientGeneralConfig.GetCommonConf("BusinessPolicy");
		Application.OpenURL(tmp);
	}

	public void SetIgaworksOfforOn(string msg){

	}

	/// <summary>
	/// Push-consent flags shown as ON/OFF labels; InitKefu forces DayisOn back to true whenever the
	/// support tab opens.
	/// </summary>
	public bool DayisOn = true;
	public bool nightisOn = false;

	/// <summary>
	/// Turning consent off only updates the label. Turning it on also fills the confirmation popup
	/// with its text and the current local time and shows it.
	/// </summary>
	public void OnClickSetDayOnorOff(){
		if (DayisOn) {
			DayisOn = false;
			tuisongDay.text = "OFF";
		} else {
			DayisOn = true;
			tuisongDay.text = "ON";
			tuisongDesc.text = "반반:VANVAN 광고성 푸시 수신동의";
			upTime.text = DateTime.Now.ToLocalTime ().ToString ();
			tuisongObj.SetActive (true);
		}
	}
	
	/// <summary>
	/// Same flow as the day switch, for the night flag and its label.
	/// </summary>
	public void OnClickSetNightOnorOff(){
		if (nightisOn) {
			nightisOn = false;
			tuisongNight.text = "OFF";
		} else {
			nightisOn = true;
			tuisongNight.text = "ON";
			tuisongDesc.text = "반반:VANVAN 광고성 푸시 수신동의";
			upTime.text = DateTime.Now.ToLocalTime ().ToString ();
			tuisongObj.SetActive (true);
		}
	}

	/// <summary>
	/// Hides the consent confirmation popup shown by either switch.
	/// </summary>
	public void OnClickCloseTuisongObj(){
		tuisongObj.SetActive (false);
	}
}
