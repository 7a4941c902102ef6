/*
 * A main-screen panel that reacts to expiring time-limited items (wing, guard, pet, ride), shows
 * short ride, cloak and panda previews, and sells items through shop dialogs. Expiry reminders
 * look up a per-camp and per-career config entry and store the result in the _wing, _pet or _ride
 * prompt, which the later time-out callbacks read back. Each preview opener schedules OnClickSure
 * by name after 15 seconds. Purchase callbacks delete expired experience items and close the
 * pages. A second class pools skill-use tip objects, and each tip frees its own pool slot when it
 * is released.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Cross;


/// <summary>
/// 場景中技能放在窗口中的類型
/// </summary>
public class SkillTip
{
    /// <summary>
    /// Compared with the state type passed to RemoveSkillUseTip to find the tips to release.
    /// </summary>
    public string statename;
    /// <summary>
    /// Starts false for every new SkillTip, so an entry counts as in use until its tip's Release
    /// runs the ondisable hook that sets it true.
    /// </summary>
    public bool isFree;
    public GameObject tipgo;
    public UISkillUseSingleTip singletip;
}

/// <summary>
/// 主界面内体验道具的UI控制脚本
/// </summary>
public class UIExperienceTip : PadBase
{

    //坐骑体验UIpage
    public GameObject ExperiencetigerPage;
    //坐骑buff结束
    public GameObject BuffOverPage;
    //购买pagprice1
    public GameObject BuyTigerPage;
    //时装体验UIpage
    public GameObject ExperienceCloakPage;
    //熊猫体验UIpage
    public GameObject ExperiencePandaPage;
  
    /// <summary>
    /// Price labels for the ride slots; they show the "yb" field of each item's server config.
    /// </summary>
    public UILabel RidePrice1;
    public UILabel RidePrice2;
    public UILabel RidePrice3;
    /// <summary>
    /// The buy buttons' GameObject names are overwritten with the item tpid as text, and buyitem
    /// parses that name back, so each name must stay numeric.
    /// </summary>
    public GameObject Buybtn1;
    public GameObject Buybtn2;
    public UISprite Ride1SpName;
    public UISprite Ride2SpName;
    //购买坐骑的模型显示
    public GuiModelBag RideModel;
    public GameObject BtnEXperience;
    public GameObject BtnBuy;
    public GameObject BtnGetGrey;
    public GameObject BtnBuyInEX;

    public GuiModelBag BuyRideModel;
    public GuiModelBag BuyRideMode2;

    public UILabel Ride1score;
    public UILabel Ride2score;

    public GuiModelBag CloakModel;
    public UISprite CloakSprite;
    public UILabel CloakDesc;
    public GuiBagItem _guiBagItem;
    public GuiModelBag PandaModel;
    /// <summary>
    /// Latest prompts stored by ShowReminder and setRideData. Guard and pet reminders share _pet,
    /// so a later one replaces the earlier one.
    /// </summary>
    private TmPrompt _pet = new TmPrompt();
    private TmPrompt _wing = new TmPrompt();
    private TmPrompt _ride = new TmPrompt();
    //升级体验的商品数据
    public SisterNoticeItemData _ridedata = new SisterNoticeItemData();
    private TmPrompt temp = new TmPrompt();
    private bool firsttimer = true;
    private System.Action _act;
    /// <summary>
    /// Notification type keys. The four time-reminder keys are passed to _getItemPath to look up a
    /// notification image path.
    /// </summary>
    public const string strNotifyTypeFriendRequest = "friend";  //好友請求
    public const string strNotifyTypeTradeRequest = "trade"; //交易請求
    public const string strNotifyTypeNewMail = "mail"; //郵件
    public const string strNotifyTypeMarketSell = "market"; //交易所銷售提示
    public const string strNotifyTypeMarketoverdue = "marketoverdue"; //交易所過期提示
    public const string strNotifyTypeInviteAddTeam = "team"; //組隊邀請
    public const string strNotifyTypeBACKGIFT = "backgift"; //回归有礼
    public const string strNotifyTypeUplvlGift = "uplvlgift"; //VIP升级礼包
    public const string strNotifyTypeActivity = "activity"; //活动提示
    public const string strNotifyTypeFlash = "flash"; //限时折扣
    public const string strNotifyTypeApplicationAddTeam = "Reqteam"; //申请入队
    public const string strNotifyTypePrivateMsg = "privatemsg"; // 私聊消息
    public const string strNotifyTypeClanChat = "clanchat"; //社团聊天
    public const string strNotifyTypeRecomFriend = "recommendfriend"; //推荐好友
    public const string strNotifyTypeTimeReminderWing = "timeReminderWing"; //翅膀消失
    public const string strNotifyTypeTimeReminderGuard = "timeReminderGuard"; //守护消失
    public const string strNotifyTypeAccountSafe = "accountSafe"; //账号防盗保护
    public const string strNotifyTypeTimeReminderPet = "timeReminderPet"; //通知宠物
    public const string strNotifyTypeTimeReminderRide = "timeReminderRide"; //通知坐骑
    public const string strNotifyTypeVipOverdue = "vipoverdue"; // vip过期
    /// <summary>
    /// Maps the item's tpid to a config type key, then scans that type's "itm" entries. Entries
    /// whose "camp" differs from the role's camp are skipped. The first entry whose "carr" matches
    /// and that has a "tpid" supplies the purchasable ids. If no entry matches, nothing is shown.
    /// </summary>
    public void notifytimeReminder(TmPrompt objData)
    {
        if (objData == null) { return; }
        string _key = UIUtility.get_type_by_tpid(objData.item.tpid);
        Cross.Variant _dictPermanent = LoadConfigManager.clientGeneralConfig.get_permanentItems_by_type(_key);
        if (_dictPermanent == null) { return; }
        string _typeString = string.Empty;
        bool _find = false;
        RoleInfo _roleInfo = PlayerManager.characterInfo;
        // For example, a matching entry with tpid "a,b" gives objData.buyitem = ["a","b"].
        for (int i = 0; i < _dictPermanent["itm"].Count; i++)
        {
            Cross.Variant _dictNotify = _dictPermanent["itm"][i];
            if (_dictNotify.ContainsKey("camp") && _dictNotify["camp"]._uint != _roleInfo.camp)
            {
                continue;
            }
            if (_dictNotify["carr"]._int32 == _roleInfo.carr && _dictNotify.ContainsKey("tpid"))
            {
                _find = true;
                objData.buyitem = _dictNotify["tpid"]._str.split(",");
                break;
            }
        }
        if (_find)
        {
            // Guard and pet both resolve to the pet reminder key. A key with no branch leaves
            // _typeString empty.
            if (_key == "wing")
                _typeString = strNotifyTypeTimeReminderWing;
            else if (_key == "ride")
                _typeString = strNotifyTypeTimeReminderRide;
            else if (_key == "guard")
                _typeString = strNotifyTypeTimeReminderPet;
            else if (_key == "pet")
                _typeString = strNotifyTypeTimeReminderPet;
            // ShowReminder dispatches on objData.type, so the type must be set before that call.
            objData.type = _key;
            ShowReminder(_getItemPath(_typeString), objData);
        }
    }
    /// <summary>
    /// Bottom tip index 7 is used only for the VIP reminder; pet and guard reminders use index 2.
    /// </summary>
    public void notifyVipReminder() {
        GUIManager.MainGUIPanel.ShowBottomTip(7,true);
    }
    /// <summary>
    /// Wing prompts are only stored, and ride prompts change nothing here. Guard and pet prompts
    /// are stored in _pet and raise bottom tip 2; a pet prompt first calls TakeOffEqup on its item
    /// id with false.
    /// </summary>
    private void ShowReminder(string spritename, TmPrompt objData)
    {
        string _key = objData.type;
        switch (_key)
        {
            case "wing":
                _wing = objData;
                break;
            case "ride":
                break;
            case "guard":
                _pet = objData;
                GUIManager.MainGUIPanel.ShowBottomTip(2, true);
                break;
            case "pet":
                _pet = objData;
                UIUtility.TakeOffEqup(_pet.item.id, false);
                GUIManager.MainGUIPanel.ShowBottomTip(2, true);
                break;
        }
    }

    /// <summary>
    /// _pet is created at field initialisation, so this runs unless _pet was set to null. It shows
    /// the buff-over page with a fixed bag item and hides the ride buy page.
    /// </summary>
    public void notifyPetTimeOutCallback()
    {
        if (_pet != null)
        {
            ShowPad(true);
            BuffOverPage.SetActive(true);
            _guiBagItem.SetValue(44653);
            BuyTigerPage.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the shop confirmation dialog for one unit of tpid 44652 with usegold false. On
    /// success, DeleteItem matches this same tpid, so it removes the expired items listed in
    /// "delete_experiencebabyID", and OnClickSure then closes the panel.
    /// </summary>
    public void BuyPnadaItem()
    {

        TempShop temp = new TempShop();
        temp.buyType = "shop";
        temp.tpid = 44652;
        temp.npcid = 0;
        temp.usegold = false;
        temp.gift_cid = -1;
        temp.cnt = 1;
        temp.mktp = 1;
        temp.buydata = null;
        // The callback captures temp, so temp.tpid is read when the purchase completes.
        temp.buyCallback = () =>
        {
            DeleteItem(temp.tpid);
         
            OnClickSure();
        };

        UIToolTipManager.Instance.ShowShopSecondPad(true, temp);

    }

    public void ClosePet()
    {
        BuffOverPage.SetActive(false);
        ShowPad(false);
    }

    /// <summary>
    /// Builds a wing prompt only when wing notify config exists for the id. It copies the id and
    /// expiry so that notifyCloakTimeOutCallback can later read _wing.item.id.
    /// </summary>
    public void notifyCloaktimeReminder(del_education data)
    {

        Variant shopitem = LoadConfigManager.clientGeneralConfig.GetNotifyWingInfoByTpid((int)data.id);
      
            if (shopitem != null)
            {
                TmPrompt _wingitemrm = new TmPrompt();
                _wingitemrm.type = "wing";
                _wingitemrm.item = new BaseItemInfo();
                _wingitemrm.item.expire = data.expire;
                _wingitemrm.item.id = data.id;
                ShowReminder(_getItemPath(strNotifyTypeTimeReminderWing),_wingitemrm);
            }

    }

    /// <summary>
    /// The wing config's "openid" picks the follow-up panel: 1 opens first recharge, and only when
    /// the first-charge reward is not yet claimed; 2 opens the copy-map panel; 3 opens shop tab 2.
    /// Any other value opens nothing.
    /// </summary>
    public void notifyCloakTimeOutCallback()
    {
        if (_wing.item.id > 0)

        {


            Variant shopitem = LoadConfigManager.clientGeneralConfig.GetNotifyWingInfoByTpid((int)_wing.item.id);
            if (shopitem == null)
            {
                return;
            }
            int openType = shopitem["openid"]._int;
            //首充界面
            if (openType == 1)
            {

                if (!GameDataManager.cardData.IsFirstChargeGet())
                {
                    GUIManager.FirstRechargePanel.ShowPad(true);
                }
            
            }
                //商店
            else if (openType == 3)
            {

                GUIManager.PadShop.ShowPad(true, 2);
            
            }
            else if (openType == 2)
            {

                GUIManager.pad_CopyMap.ShowPad(true);
            
            }

        }

    }
    /// <summary>
    /// 坐骑buff结束判定
    /// </summary>
    public void notifyRideTimeOutCallback(bool isShowtime = false)
    {
        // The shown-ride ids are read before the isShowtime check. Index 0 and index 1 feed the
        // two model slots, so the config needs at least two ids.
        int[] showRide = GetShowRideId();
        if (isShowtime)
        {
            if (_ride != null)
            {
                BtnEXperience.SetActive(true);
                BuyTigerPage.SetActive(false);
                BtnBuy.SetActive(false);

                // 购买页签
                if (_ride.buyitem != null && _ride.buyitem.Length == 2)
                {
                    Cross.Variant tempitem = LoadConfigManager.svrItemConfig.get_item_conf(System.Convert.ToUInt32(_ride.buyitem[0]));
                    setPrice1((int)tempitem["conf"]["yb"]._int32);
                    Buybtn1.name = _ride.buyitem[0];



                    Variant _rideobj = LoadConfigManager.clientGeneralConfig.GetRideObj(showRide[0]);
                    if (_rideobj != null && _rideobj.ContainsKey("obj"))
                    {
                        // The first model is spawned without a completion callback. BuyTigerPage
                        // is made visible only by the second model's callback, so the page appears
                        // after the second model has loaded.
                        BuyRideModel.SpawnNuiModel(BuyRideModel.transform, _rideobj["obj"]._int, 0f, 0f, null);
                        BuyRideModel.transform.localRotation = UnityEngine.Quaternion.Euler(0,42.4f,0);
                        BuyRideModel.transform.localScale = new UnityEngine.Vector3(0.4f, 0.4f, 0.4f);
                    }


                    tempitem = LoadConfigManager.svrItemConfig.get_item_conf(System.Convert.ToUInt32(_ride.buyitem[1]));
                    setPrice2((int)tempitem["conf"]["yb"]._int32);
                    Buybtn2.name = _ride.buyitem[1];
                    _rideobj = LoadConfigManager.clientGeneralConfig.GetRideObj(showRide[1]);
                    Buybtn2.SetActive(true);
                    if (_rideobj != null && _rideobj.ContainsKey("obj"))
                    {
                        BuyRideMode2.SpawnNuiModel(BuyRideMode2.transform, _rideobj["obj"]._int, 0f, 0f, () =>
                        {
                            BuyTigerPage.SetActive(true);
                        });
                        BuyRideMode2.transform.localRotation = UnityEngine.Quaternion.Euler(0,  42.4f, 0);
                        BuyRideMode2.transform.localScale = new UnityEngine.Vector3(0.4f, 0.4f, 0.4f);
                    }


                }
            }
        }
    }

    /// <summary>
    /// Repeats the camp and career lookup from notifytimeReminder with the fixed type "ride". It
    /// assigns _ride whether or not a match was found, so on no match buyitem keeps whatever the
    /// prompt already held.
    /// </summary>
    private void setRideData(TmPrompt objData)
    {

        Cross.Variant _dictdailtyDd = LoadConfigManager.clientGeneralConfig.get_permanentItems_by_type("ride");
        if (_dictdailtyDd == null) return;
        bool _find = false;
        RoleInfo _roleInfo = PlayerManager.characterInfo;
        for (int i = 0; i < _dictdailtyDd["itm"].Count; i++)
        {
            Cross.Variant _dictNotify = _dictdailtyDd["itm"][i];
            if (_dictNotify.ContainsKey("camp") && _dictNotify["camp"]._uint != _roleInfo.camp)
            {
                continue;
            }
            if (_dictNotify["carr"]._int32 == _roleInfo.carr && _dictNotify.ContainsKey("tpid"))
            {
                _find = true;
                objData.buyitem = _dictNotify["tpid"]._str.split(",");
                break;
            }
        }

        _ride = objData;
        notifyRideTimeOutCallback(true);

    }


    /// <summary>
    /// 关界面
    /// </summary>
    public void OnClickGet()
    {
        // The tpid comes from the "experience_end_ride" common config. If the bag holds that item,
        // an equip request (add = true) is sent. The page closes in either case.
        BagItem _getrideBagItem = PlayerManager.bagPacks.GetItemDataBytpid(LoadConfigManager.clientGeneralConfig.GetCommonConf("experience_end_ride")._uint);
        if (_getrideBagItem != null)
        {
            NetSocket.Request.c2s_change_eqp _request = new NetSocket.Request.c2s_change_eqp();
            _request.id = _getrideBagItem.info.id;
            _request.add = true;
            NetworkManager.ClientHandle.Send(_request);
        }
        CloseRidePage();
    }

    public void CloseRidePage()
    {
        BuyTigerPage.SetActive(false);
        ShowPad(false);
    }

    private void setPrice1(int yb)
    {
        RidePrice1.text = yb.ToString();
    }
    private void setPrice2(int yb)
    {
        RidePrice2.text = yb.ToString();
    }
    /// <summary>
    /// Slot 3 has only a price label, filled from the third id in ShowEXperienceRide.
    /// </summary>
    private void SerPrice3(int yb)
    {
        RidePrice3.text = yb.ToString();
    }
    /// <summary>
    /// 购买坐骑按钮
    /// </summary>
    /// <param name="go"></param>
    public void buyitem(GameObject go)
    {
        // The tpid is parsed from the clicked button's name, set earlier to the item id. On
        // success, the callback deletes expired experience items, removes the cid + "_320"
        // PlayerPrefs key written by ShowExGuideData, refreshes the main-panel ride timer and
        // closes the ride page.
        TempShop temp = new TempShop();
        temp.buyType = "shop";
        temp.tpid = System.Convert.ToUInt32(go.name);
        temp.npcid = 0;
        temp.mktp = 1;
        temp.gift_cid = -1;
        temp.cnt = 1;
        temp.buydata = null;
        temp.buyCallback = () =>
        {
            DeleteItem(temp.tpid);
            PlayerPrefs.DeleteKey(PlayerManager.characterInfo.cid + "_320");
            GUIManager.MainGUIPanel.setRidertimer();
            
            CloseRidePage();
        };
        UIToolTipManager.Instance.ShowShopSecondPad(true, temp);

    }


    /// <summary>
    /// 删除的物品
    /// </summary>
    private void DeleteItem(uint typeid)
    {
        // Only tpid 44652 triggers removal of the "delete_experiencebabyID" items. Every call
        // closes the ride pages.
        if (typeid == 44652)
        {
            string experienceDeleteID = LoadConfigManager.clientGeneralConfig.GetCommonConf("delete_experiencebabyID")._str;
            // These entries are not trimmed before conversion, unlike the list in _DelNeedRide.
            string[] listItemID = experienceDeleteID.split(",");
            for (int i = 0; i < listItemID.Length; i++)
            {
                _selectDeleteItem(System.Convert.ToUInt32(listItemID[i]));
            }

        }
        CloseRide();
    }

    /// <summary>
    /// Walks every bag entry and removes items with this tpid whose expiry has passed.
    /// </summary>
    public void _selectDeleteItem(uint tpid)
    {
        foreach (KeyValuePair<uint, BagItem> item in PlayerManager.bagPacks.BagItemPackIndexs)
        {

            // 超时删除

            uint id = item.Key;
            BagItem bagItem = item.Value;
            // cur_server_tm is divided by 1000 before it is compared with expire. For example,
            // 5000 becomes 5, and an item with expire 5 is removed because the test is >=.
            long _nowTime = NetSocket.Connection.cur_server_tm / 1000;
            if (bagItem.info.tpid == tpid && _nowTime >= (long)bagItem.info.expire)
            {


                PlayerManager.bagPacks.DeleteTypeExprieItems(bagItem.info.id);
            }
        }
    }


    public void CloseRide()
    {
        ExperiencetigerPage.SetActive(false);
        BuffOverPage.SetActive(false);
    }
    /// <summary>
    /// 打开坐骑体验UI
    /// </summary>
    public void OpenExplence()
    {
        // The model is spawned only while RideModel has no children, so the page is made visible
        // only on the first open. Later opens only schedule the auto-close.
        if (RideModel.transform.childCount <= 0)
        {
            Variant _rideObj = LoadConfigManager.clientGeneralConfig.GetRideObj(44522);

            if (_rideObj != null && _rideObj.ContainsKey("obj"))
            {
                RideModel.SpawnNuiModel(RideModel.transform, _rideObj["obj"]._int, 0f, 0f, () =>
                {
                    ExperiencetigerPage.SetActive(true);
                });
                RideModel.transform.localRotation = UnityEngine.Quaternion.Euler(0f, 35f, 0f);
            }
        }

        // The close is scheduled by method name, so renaming OnClickSure breaks this call and the
        // two others like it.
        Invoke("OnClickSure", 15f);
    }

    /// <summary>
    /// Stops player movement 0.2 seconds later through the name-based Invoke of StopMove. The cloak
    /// preview is built only when no model exists yet and ClothID is positive, with "name" used as
    /// the sprite name. A null act leaves any earlier _act in place, and OnClickSure runs it.
    /// </summary>
    public void OpenCloakExplence(int ClothID, bool sex, string name, Action act = null)
    {
        GUIManager.ExperiencePanel.ShowPad(true);
        Invoke("StopMove", 0.2f);
        if ((CloakModel.transform.childCount == 0) && (ClothID > 0))
        {
            ExperienceCloakPage.SetActive(true);
            GameManager.audioManager.PlayAndCacheSoundWithName("new_xy_6");
            CloakDesc.text = SystemManager.database.GetLanguagePark("pifeng", "1");
            CloakSprite.spriteName = name;
            CloakSprite.MakePixelPerfect();
            CloakModel.SpawnGuiCharModel(CloakModel.transform, PlayerManager.characterInfo.carr, (int)PlayerManager.characterInfo.sex, ClothID, 0, 0, true, false, null, 150);
            CloakModel.transform.localRotation = UnityEngine.Quaternion.Euler(0f, 0, 0);
        }
        if (act != null)
        {
            _act = act;
        }
        Invoke("OnClickSure", 15f);
    }

    /// <summary>
    /// Hides the cloak page, spawns the panda model and shows its page once loading completes, then
    /// schedules the same 15-second auto-close.
    /// </summary>
    public void OpenPandaExplence()
    {

        GameManager.audioManager.PlayAndCacheSoundWithName("new_xy_7");
        ExperienceCloakPage.SetActive(false);
        PandaModel.SpawnNuiModel(PandaModel.transform, 44652, 250f, 0f, () =>
        {
            ExperiencePandaPage.SetActive(true);
        });
        PandaModel.transform.localRotation = UnityEngine.Quaternion.Euler(0f, 0, 0);
        Invoke("OnClickSure", 15f);
    
    }



    /// <summary>
    /// Each page is checked separately, so one call closes whichever previews are open. Scheduled
    /// Invoke calls are not cancelled here, so this may run again after a manual close, and the
    /// active checks then skip the page work. The cloak branch runs the stored action and then
    /// tutorial guide 9.
    /// </summary>
    public void OnClickSure()
    {

        if (ExperiencetigerPage.activeInHierarchy)
        {
            CloseRide();
        }
        if (ExperienceCloakPage.activeInHierarchy)
        {
            if (_act != null)
            {
                _act();
            }
            ExperienceCloakPage.SetActive(false);

            GUIManager.TutorialPad.DoGuildById(9);

        }
        if (ExperiencePandaPage.activeInHierarchy)
        {

            ExperiencePandaPage.SetActive(false);
        
        }

        // The Lua check, the arrow and the panel hide run on every call, even when no page was
        // open.
        LuaBindingManager.CallLuaFunction("Pad_MainUI.CheckLevelOrMission");

        GUIManager.MainGUIPanel.ShowArrow(true);

        GUIManager.ExperiencePanel.ShowPad(false);
    }

    /// <summary>
    /// Looks up guide data by the player's level and the mission id. Mission type 1 starts the ride
    /// experience, 2 starts the panda experience, and 3 picks a tpid by career. Career values
    /// outside 1 to 4 leave that tpid at 0.
    /// </summary>
    public void CheckEXGuildDataByID(int missionID)
    {
        int level = (int)PlayerManager.characterInfo.level;

        GuildData gd = SystemManager.database.GetEXGuildDataByID(level, missionID);

        if (gd != null)
        {
            if (gd.MissionType == 1) //坐骑
            {

                ShowExGuideData(1);
            }
            else if (gd.MissionType == 2)
            {
                ShowExGuideData(2);
            }

            else if (gd.MissionType == 3) //翅膀
            {
                uint _tpid = 0;
                switch (PlayerManager.characterInfo.carr)
                {
                    case 1: { _tpid = 82031; }
                        break;
                    case 2: { _tpid = 82032; }
                        break;
                    case 3: { _tpid = 83533; }
                        break;
                    case 4: { _tpid = 83534; }
                        break;
                    default:
                        break;
                }

            }
        }

    }
    /// <summary>
    /// Called only through Invoke("StopMove") in OpenCloakExplence.
    /// </summary>
    private void StopMove()
    {
        PlayController.Instance.components.aiMgr.stop();
    }

    /// <summary>
    /// Index 1 unequips the current ride and registers _DelNeedRide as the equip-change callback.
    /// It then shows the ride UI, writes 3000 under the cid + "_320" key and refreshes the ride
    /// timer. Index 2 opens the panel and the panda preview. Other index values do nothing.
    /// </summary>
    public void ShowExGuideData(int index, uint clothID = 0, bool sex = true, Action act = null)
    {
        if (index == 1)
        {
            _PutoffRide();
            PlayerManager.bagPacks.SetEqpChangeBack(_DelNeedRide);
            ShowPad(true);
            ShowEXperienceRide();
            PlayerPrefs.SetInt(PlayerManager.characterInfo.cid + "_320", 3000);
            GUIManager.MainGUIPanel.setRidertimer();
        }
        else if (index == 2)
        {
            GUIManager.ExperiencePanel.ShowPad(true);
            OpenPandaExplence();
        }


    }
    /// <summary>
    /// 体验脱去身上的蛋
    /// </summary>
    private void _PutoffRide()
    {

        // Sends an unequip request (add = false) for each equipped item whose base "pos" value is
        // 10.
        foreach (KeyValuePair<uint, EquipmentItem> item in PlayerManager.bagPacks.EquipmentPackIndexs)
        {
            uint key = item.Key;
            EquipmentItem eitem = item.Value;

            if (10 == (eitem.GetBaseItemTempValue("pos"))._int32)
            {
                NetSocket.Request.c2s_change_eqp _request = new NetSocket.Request.c2s_change_eqp();
                _request.id = eitem.info.id;
                _request.add = false;
                NetworkManager.ClientHandle.Send(_request);
            }
        }
    }
    /// <summary>
    /// 体验删除需要用到的坐骑
    /// </summary>
    private void _DelNeedRide()
    {
        // Entries are trimmed before conversion, so a config of "1, 2" yields the tpids 1 and 2.
        string[] deleteID = LoadConfigManager.clientGeneralConfig.GetCommonConf("deleteRideID")._str.split(",");
        for (int i = 0; i < deleteID.Length; i++)
        {
            _selectDeleteItem(System.Convert.ToUInt32(deleteID[i].Trim()));
        }

    }


    /// <summary>
    /// The split strings are cached in tempID on the first call, so later config changes are not
    /// seen. The conversion to int runs on every call.
    /// </summary>
    private int[] GetShowRideId()
    {
        if (tempID == null)
        {
            tempID = LoadConfigManager.clientGeneralConfig.GetCommonConf("showRideID")._str.split(",");
        }
        int[] list = new int[tempID.Length];

        for (int i = 0; i < tempID.Length; i++)
        {
            list[i] = System.Convert.ToInt32(tempID[i]);
        }
        return list;
    }

    string[] tempID;
    /// <summary>
    /// Filled with the "deleteRideID" list on the first OpenRidePanel call.
    /// </summary>
    string[] tempIDo;
    /// <summary>
    /// Returns an empty string when the client config has not been loaded.
    /// </summary>
    protected string _getItemPath(string strType)
    {
        ClientGeneralConfig dataConfig = LoadConfigManager.clientGeneralConfig;
        if (dataConfig == null) return string.Empty;

        return dataConfig.getNotificationImgPath(strType);
    }
    /// <summary>
    /// 购买坐骑页面
    /// </summary>
    public void OpenRidePanel()
    {
        BuffOverPage.SetActive(false);

        if (tempIDo == null)
        {
            tempIDo = LoadConfigManager.clientGeneralConfig.GetCommonConf("deleteRideID")._str.split(",");
        }
        ShowEXperienceRide();
        BtnGetGrey.SetActive(true);
        BtnBuyInEX.SetActive(false);
        GUIManager.MainGUIPanel.setRidertimer();
        GameManager.audioManager.PlayAndCacheSoundWithName("new_xy_10");
    }
    /// <summary>
    /// 体验坐骑显示UI
    /// </summary>
    void ShowEXperienceRide()
    {
        // Reads up to three ride ids. Index 0 fills slot 1, index 1 fills slot 2, and index 2 sets
        // only the third price.
        string experienceRide = LoadConfigManager.clientGeneralConfig.GetCommonConf("experience_ride")._str;
        string[] RideID = experienceRide.split(",");
        // The array has a fixed size of 3, so more than three config entries throw on the fourth
        // write, and fewer leave the missing ids at 0.
        int[] RIDEID = new int[3];
        for (int i = 0; i < RideID.Length; i++)
        {
            RIDEID[i] = System.Convert.ToInt32(RideID[i].Trim());
        }
        if (_ride != null)
        {

            ShowPad(true);
            BtnEXperience.SetActive(true);
            BtnBuy.SetActive(false);
            Cross.Variant tempitem = LoadConfigManager.svrItemConfig.get_item_conf((uint)RIDEID[0]);
            setPrice1((int)tempitem["conf"]["yb"]._int32);

            Buybtn1.name = RIDEID[0].ToString();
            int modelid = tempitem["conf"]["zqmodelid"]._int32;
            // A slot's name sprite, model and score are set only when the item config has a
            // positive "zqmodelid".
            if (modelid > 0)
            {
                Ride1SpName.spriteName = tempitem["conf"]["itemname"]._str;
                Ride1SpName.MakePixelPerfect();
                BuyRideModel.SpawnNuiModel(BuyRideModel.transform, modelid );
                BuyRideModel.transform.localRotation = UnityEngine.Quaternion.Euler(0, 42.4f, 0);
                BuyRideModel.transform.localScale = new UnityEngine.Vector3(0.4f, 0.4f, 0.4f);
                // The slot-1 score text carries the fixed value 50; slot 2 uses 996.
                Ride1score.text = string.Concat(new object[] { "평점: [5bff2f]", 50, "[-]" });
            }

            tempitem = LoadConfigManager.svrItemConfig.get_item_conf((uint)RIDEID[2]);
            SerPrice3((int)tempitem["conf"]["yb"]._int32);

            tempitem = LoadConfigManager.svrItemConfig.get_item_conf((uint)RIDEID[1]);
            setPrice2((int)tempitem["conf"]["yb"]._int32);
            Buybtn2.name = RIDEID[1].ToString();
            Buybtn2.SetActive(true);
            modelid = tempitem["conf"]["zqmodelid"]._int32;
            if (modelid > 0)
            {
                Ride2SpName.spriteName = tempitem["conf"]["itemname"]._str;
                Ride2SpName.MakePixelPerfect();
                // When slot 2's model finishes loading, the buy page is shown, the buff-over page
                // is hidden and the model's render queue is set.
                BuyRideMode2.SpawnNuiModel(BuyRideMode2.transform, modelid, 0f, 0f, () =>
                {
                    BuyTigerPage.SetActive(true);
                    BuffOverPage.SetActive(false);
                    BuyRideMode2.SetUpRenderQueue();
                });
                BuyRideMode2.transform.localRotation = UnityEngine.Quaternion.Euler(0, 42.4f, 0);
                BuyRideMode2.transform.localScale = new UnityEngine.Vector3(0.4f, 0.4f, 0.4f);
                Ride2score.text = string.Concat(new object[] { "평점: [5bff2f]", 996, "[-]" });
            }
        }
    }
}

#region UISKill

/// <summary>
/// Pools skill-use tip objects under this transform. It reuses released entries and instantiates
/// new ones from the prefab only when none are free.
/// </summary>
public class UISKillUseTipManager : MonoBehaviour
{
    public GameObject skillusetipGameobjectPrefab;
    public List<SkillTip> skilltips;

    /// <summary>
    /// The first pool entry wraps the prefab object itself. isFree starts false, so that entry
    /// counts as in use until its own Release frees it.
    /// </summary>
    void Awake()
    {
        skilltips = new List<SkillTip>();
        SkillTip st = new SkillTip();
        st.tipgo = skillusetipGameobjectPrefab;
        st.singletip = st.tipgo.GetComponent<UISkillUseSingleTip>();
        st.singletip.ondisable = () =>
        {
            st.isFree = true;
        };
        skilltips.Add(st);
    }

    /// <summary>
    /// 增加tip
    /// </summary>
    public GameObject AddSkillUseTip(string spriteName, string statename, Action onclick, bool isAngler = false)
    {
        bool isInserted = false;
        SkillTip st = null;
        int hasUsedCount = 0;
        for (int i = 0; i < skilltips.Count; i++)
        {
            if (!skilltips[i].isFree)
            {
                hasUsedCount++;
            }
        }


        // The first free entry is claimed and given the new state name.
        for (int i = 0; i < skilltips.Count; i++)
        {
            if (skilltips[i].isFree)
            {
                skilltips[i].isFree = false;
                skilltips[i].statename = statename;
                st = skilltips[i];
                isInserted = true;
                break;
            }
        }
        if (!isInserted)
        {
            // A new copy is parented here with unit scale and zero local position. Its ondisable
            // hook marks the entry free when the tip is released.
            SkillTip tttt = new SkillTip();
            tttt.statename = statename;
            tttt.tipgo = Instantiate(skillusetipGameobjectPrefab) as GameObject;
            tttt.tipgo.transform.SetParent(transform);
            tttt.tipgo.transform.localScale = Vector3.one;
            tttt.tipgo.transform.localPosition = Vector3.zero;
            tttt.singletip = tttt.tipgo.GetComponent<UISkillUseSingleTip>();
            tttt.singletip.ondisable = () =>
            {
                tttt.isFree = true;
            };
            skilltips.Add(tttt);
            tttt.isFree = false;
            st = tttt;
        }

        if (st == null)
        {
            return null;
        }
        st.singletip.tweenpos.to.x = -73 * hasUsedCount;
        st.singletip.Initial(spriteName, statename, onclick, isAngler);
        return st.tipgo;
    }
    /// <summary>
    /// Releases every in-use tip whose state name equals statetype, so duplicate names are all
    /// removed. Release runs ondisable, which marks each entry free for reuse.
    /// </summary>
    public void RemoveSkillUseTip(string statetype)
    {
        if (skilltips != null)
        {
            for (int i = 0; i < skilltips.Count; i++)
            {
                if (skilltips[i] != null && !skilltips[i].isFree && skilltips[i].statename.Equals(statetype))
                {
                    if (skilltips[i].singletip != null)
                    {
                        skilltips[i].singletip.Release();
                    }
                }
            }
        }
    }

    void OnDistroy()
    {

    }
}

#endregion

#region UISSingleSkillTip

public class UISkillUseSingleTip : MonoBehaviour
{
    public UISpriteAnimation FirstSpriteAnimation;
    public TweenPosition tweenpos;
    public UISprite sprite;
    public UILabel label;
    public UIEventListener listener;
    public Action ondisable;
    /// <summary>
    /// The tween is reset first, so calling this again replays the slide from its start. The click
    /// handler is replaced only when onclick is non-null; otherwise the one left by an earlier call
    /// stays, or null after a Release.
    /// </summary>
    public void Initial(string spritename, string labeltxt, Action onclick, bool isAngler = false)
    {
        
        //点一次重播一次
        ResetTween();


        //赋值
        if (sprite != null && label != null && listener != null)
        {
            if (GUIManager.Instance != null)
            {
                GUIManager.Instance._LoadTexture(spritename, sprite);
            }
            label.text = labeltxt;
            if (onclick != null)
            {
                listener.onClick = (o) =>
                {
                    onclick();
                    Release();
                };
            }
        }
        //设置显示
        gameObject.SetActive(true);
        // When isAngler is set, a finish handler runs tutorial guide 24 and plays the sprite
        // animation once, hiding it when done.
        if (isAngler)
        {
            tweenpos.AddOnFinished(() => 
            {
                int guideId = 24;
                GUIManager.TutorialPad.DoGuildById(guideId, true);
                FirstSpriteAnimation.gameObject.SetActive(true);
                FirstSpriteAnimation.Play();
                FirstSpriteAnimation.OnceDoneAction = () =>
                {
                    FirstSpriteAnimation.gameObject.SetActive(false);
                };
            });
        }
        tweenpos.PlayForward();
    }

    /// <summary>
    /// Clears the click handler and runs ondisable to free the pool slot. It then snaps the tween
    /// back and hides the object.
    /// </summary>
    public void Release()
    {
        listener.onClick = null;
        if (ondisable != null)
        {
            ondisable();
        }
        ResetTween();
        gameObject.SetActive(false);
    }
    void OnDisable()
    {
    }

    /// <summary>
    /// Moves the object to the tween's start position and rewinds the tween, so the next
    /// PlayForward starts from the beginning.
    /// </summary>
    void ResetTween()
    {
        transform.localPosition = tweenpos.from;
        tweenpos.ResetToBeginning();
    }
}


#endregion
