/*
 * Acts as the scene's single hub for tooltips, pop-up messages, dialogs and the activity countdown
 * icon, reached through the static Instance set in Start. Most Show methods turn on the shared
 * background object bg, hide the floating pop tip and forward their data to one sub-tip component,
 * while SetToolTipsHide closes most of them at once and turns bg off. OnClick, attached to that
 * background, decides whether a click closes the open tips. Update ticks the timed tips each frame
 * and, once GetTodayActivityData has loaded the day's activities, UpdateActivityProcess drives the
 * countdown icon through OpenTipSprite.
 */
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using Cross;
using UnityEngine;

public class UIToolTipManager : PadBase
{    
	/// <summary>
	/// Set only in Start, so Instance returns null until this component's Start has run.
	/// </summary>
	private static UIToolTipManager _instance;
	public UIToolUseRndTitem useRndItem;
	public UIToolTipBase ToolTipEquip;
	public UIToolSkilltip ToolTipSkill;
	public UIToolTipBase ToolTipItem;
	public UIToolPopTip ToolPopTip;
	public UIToolInfoTip ToolInfoTip;
	public UIToolDialogTip ToolDialogTip;
	public UIToolTipShop ToolTipShop;
	public UIToolPvpBuyCountTip ToolPvpBuyCountTip;
	public UIToolMarketBuy ToolTipMarketBuy;
	public UIToolHelpTip ToolHelpTip;
	public UIToolBatchUseTip ToolBatchUse;
	public UIToolBatchUnbindTip ToolBatchUnbind;
	public UIToolWriteTip ToolWriteTip;
	public UIToolCheckInfoTip ToolCheckInfoTip;
	public UIToolChangePK ToolChangePk;
	public UIToolSystemTip ToolSystemTip;
	public UIToolRightBottonTip ToolRightBottonTip;
	public UISKillUseTipManager ToolSkillUseTip;
	public UIToolRollTip ToolRollTip;	
	public UIToolmissonTip ToolmissonTip;
    public UIToolTextTip ToolTextTip;
    public UIToolLinkBag ToollinkbagTip;
    public UIToolReconnect ToolReconnect;
    public UIToolTeamTip ToolTeamTip;
    public UIToolBuffTip ToolBuffTip;
    /// <summary>
    /// Shared backdrop behind the tips; most Show methods activate it and SetToolTipsHide
    /// deactivates it, and its click handler is OnClick.
    /// </summary>
    public GameObject bg;
    public UIToolDeathTip ToolDeathTip;
    public UIToolTipEquipShow ToolEquipShow;
    public UIToolApplyPanel ToolApplyPanelTip;
    public UIToolInvitePanel ToolInvitePanelTip;
    public UIToolTeamPanel ToolTeamPanelTip;
    public ItemOrigion ToolItemOri;
    public ToolSettlementTip Toolsettlementtip;
    public UIToolSystemConutDownTip ToolSystemConutDown;
    public RichManTip ToolRichManTip;

    /// <summary>
    /// Activity countdown icon; its spriteName is set from the current activity's "name" entry and
    /// is later matched by OpenActivity and OpenTargetOnline.
    /// </summary>
    public UISprite TipSprite;
    public UIGrid TipSpriteGrid;
    public UILabel TipLabel;
    /// <summary>
    /// Second countdown icon, driven from outside through SetTipSprite2 with index 1 of
    /// OpenTipSprite.
    /// </summary>
    public UISprite TipSprite2;
    public UILabel TipLabel2;
	public ToolQuickTip ToolQuickTip;

    private struct ActivityTime {
        int year;
        int month;
        int day;
        int hour;
        int min;
    }


    /// <summary>
    /// When true, type 4 pop messages also add their number to the battle guide's expNum;
    /// SetToolTipsHide resets it to false.
    /// </summary>
    public bool isbattle;
    /// <summary>
    /// Today's activity list, taken from the activity hall panel by GetTodayActivityData; Update
    /// only runs the countdown once it is non-null.
    /// </summary>
    private List<Cross.Variant> _actDatas;
    /// <summary>
    /// Weekday (0 to 6) whose activities are loaded; the start value of -1 matches no weekday, so
    /// the first GetTodayActivityData call always fetches.
    /// </summary>
    private int cacheWeek = -1;
    /// <summary>
    /// Per-frame count of activities not currently showing, rebuilt by UpdateActivityProcess and
    /// compared with the list length.
    /// </summary>
    private int _num;
    /// <summary>
    /// Lookup of start and end times, keyed by the sum of year, month, day, hour and minute;
    /// UpdateActivityProcess reads it before computing a time.
    /// </summary>
    private Dictionary<int, long> cacheTime;



    public UIToolTipManager()
    {
		// isOne is a PadBase member; it is cleared here, before any Unity callback runs.
		isOne = false;
    }
    private void Start()
    {
        _instance = this; 
    }

    /// <summary>
    /// Runs every frame: the quick, pop and roll tips advance their timers first, then the activity
    /// icon is refreshed or hidden.
    /// </summary>
    void Update()
    {
		this.ToolQuickTip.UpdateState ();
        ToolPopTip.UpdateTime();
        ToolRollTip.UpdateTime();

        // The countdown needs all three: outside a level, character level 39 or higher, and
        // activity data already loaded; failing any of them hides a visible icon.
        if (!GameDataManager.levelData.in_level && PlayerManager.characterInfo.level >= 39 && _actDatas != null)
        {
            UpdateActivityProcess();
        }
        else if (TipSprite.gameObject.activeSelf)
        {
            OpenTipSprite(false);
        }
    }

    public void GetTodayActivityData()
    {
        // The server time is divided by 1000f before conversion to a date, and the date's weekday
        // picks the activity set.
        DateTime tempTime = APP.Instance.timer.ConvertIntDateTime(NetSocket.Connection.cur_server_tm / 1000f);

        // Maps Monday to Saturday to 1..6 and Sunday to 0, the same numbering as the DayOfWeek
        // enum values.
        int week = 0;
        if (tempTime.DayOfWeek == DayOfWeek.Monday)
            week = 1;
        else if (tempTime.DayOfWeek == DayOfWeek.Tuesday)
            week = 2;
        else if (tempTime.DayOfWeek == DayOfWeek.Wednesday)
            week = 3;
        else if (tempTime.DayOfWeek == DayOfWeek.Thursday)
            week = 4;
        else if (tempTime.DayOfWeek == DayOfWeek.Friday)
            week = 5;
        else if (tempTime.DayOfWeek == DayOfWeek.Saturday)
            week = 6;
        else if (tempTime.DayOfWeek == DayOfWeek.Sunday)
            week = 0;

        // Refetches only when the weekday differs from the cached one, so repeated calls on the
        // same day reuse _actDatas.
        if (cacheWeek != week)
        {
            cacheWeek = week;
            GUIManager.ActivityHallPanel.getActsData(tempTime);
            _actDatas = GUIManager.ActivityHallPanel._actDatas;
        }
    }




    /// <summary>
    /// UIToolTipManager Instance is UIToolTipManager
    /// </summary>
    public static UIToolTipManager Instance
    {
        get
        {
            return _instance;
        }
    }




    #region GUI

    /// <summary>
    /// ToolPad is open for this function
    /// </summary>
    /// <param name="isShow"></param>
    /// <param name="bi"></param>
    public void ShowPad(bool isShow, BagItem bi)
    {
        // With isShow true and a null item it returns before reaching the single-argument ShowPad;
        // with isShow false it goes straight to that call.
        if (isShow)
        {
            if (bi == null)
                return;

            bg.SetActive(true);
            // ShowTip calls SetToolTipsHide, which turns bg off, and then turns it back on at its
            // end.
            ShowTip(bi);
            ToolPopTip.Hide();
        }

        ShowPad(isShow);
    }

    /// <summary>
    /// ToolPad is open for this function
    /// </summary>
    /// <param name="isShow"></param>
    /// <param name="o"></param>
    public void ShowPad(bool isShow, skillsInfo o)
    {
        // Same flow as the BagItem overload: a null skill returns early when showing, and hiding
        // only forwards to ShowPad(false).
        if (isShow)
        {
            if (o == null)
                return;

            bg.SetActive(true);            
            ToolTipSkill.Show(o, isShow);
            ToolPopTip.Hide();          
        }

        ShowPad(isShow);
    }

	/// <summary>
	/// Unlike ShowPad, this never calls the single-argument ShowPad, and with isShow false it does
	/// nothing.
	/// </summary>
	public void ShowShopSecondPad(bool isShow,TempShop o){
		if (isShow) {
			
			if (o == null)
				return;

			bg.SetActive(true);
			ToolTipShop.Show(o,isShow);
			// The bag's buy callback is replaced only when the shop data carries one, so a null
			// callback leaves the previous one in place.
			if (o.buyCallback != null) {								
				PlayerManager.bagPacks._buy_callback = o.buyCallback;			
			}
		}
	}

    public void ShowBatchUseTip(bool isShow, BagItem bi)
    {
        if (isShow)
        {
            if (bi == null)
                return;

            // SetToolTipsHide turns bg off, so bg must be activated after it, not before.
            SetToolTipsHide();
            bg.SetActive(true);
            ToolBatchUse.Show(bi, isShow);
            ToolPopTip.Hide();
        }
    }
    public void ShowBatchUnbindTip(bool isShow, BagItem bi, int itemnum)
    {
        if (isShow)
        {
            if (bi == null)
                return;

            SetToolTipsHide();
            bg.SetActive(true);
            ToolBatchUnbind.Show(bi, isShow, itemnum);
            ToolPopTip.Hide();
        }
    }

	/// <summary>
	/// Does not call SetToolTipsHide first, so tips already open stay open under the market buy
	/// tip.
	/// </summary>
	public void ShowMarketBuy(bool isShow,NetSocket.Request.auc_itm auc){
		if (isShow) {
            bg.SetActive(true);
			ToolTipMarketBuy.Show(auc,true);
            ToolPopTip.Hide();
		}
		
		ShowPad(isShow);
	}

	/// <summary>
	/// Static shortcut through Instance; it hides the backdrop and opens the PK change pad.
	/// </summary>
	public static void ShowPK()
	{
		Instance.bg.SetActive(false);
		Instance.ToolChangePk.showPad(true);
	}


    public void ShowSettlementTip(List<string> bagItemList, bool show, int win)
    {
        if (show)
        {
            // The list is passed only when showing; hiding deactivates the settlement object
            // directly instead of calling Show(false).
            Instance.Toolsettlementtip.Show(show, win, bagItemList, 1);
        }
        else
        {
            Instance.Toolsettlementtip.gameObject.SetActive(false);
        }

    }



    /// <summary>
    /// tip int tooltip
    /// </summary>
    /// <param name="bi"></param>
    public void ShowTip(BagItem bi)
    {
        // Everything else is closed first, so only the tip chosen below is visible; this also
        // turns bg off until the last line.
        SetToolTipsHide();
        // A missing template still shows the plain item tip, and returns before bg is switched on.
        if (bi.baseItemTemp == null)
        {
            Debug.Log("baseItemTemplate is null");
            ToolTipItem.Show(bi, true);
            return;
        }
        // Only template type id 3 uses the equipment tip; ids 1, 2, 4 and all other values use the
        // item tip.
        if (bi.GetBaseItemTempTpid() == 1)
        {
            ToolTipItem.Show(bi, true);
        }
        else if (bi.GetBaseItemTempTpid() == 2)
        {
            ToolTipItem.Show(bi, true);
        }
        else if (bi.GetBaseItemTempTpid() == 3)
        {
            ToolTipEquip.Show(bi, true);
        }
        else if (bi.GetBaseItemTempTpid() == 4)
        {
            ToolTipItem.Show(bi, true);
        }
        else 
        {
            ToolTipItem.Show(bi, true);
        }
        bg.SetActive(true);
    }

    /// <summary>
    /// Closes the item, skill, dialog, shop, batch, system, team, buff, origin and rich tips among
    /// others, but leaves the pop, roll, write, death and right-bottom tips as they are.
    /// </summary>
    public void SetToolTipsHide()
    {
        ToolTipEquip.Show(null, false);
        ToolTipItem.Show(null, false);
        ToolTipSkill.Show(null, false);
        ToolInfoTip.Show(false);
        ToolDialogTip.Show(false);
        ToolTipShop.Show(null,false);
        ToolPvpBuyCountTip.Show(false);
        ToolTipMarketBuy.Show(null,false);
        ToolHelpTip.show(null, false, string.Empty);
        ToolBatchUse.Show(null, false);
        ToolBatchUnbind.Show(null, false, 0);
        ToolCheckInfoTip.Show(null, string.Empty, 0, false, null);
        ToolChangePk.showPad(false);
        ToolSystemTip.Show(false);
        ToolSystemConutDown.Show(false);
        ToolApplyPanelTip.Show(false);
        ToolInvitePanelTip.Show(false);
        Toolsettlementtip.Show(false,1,null,1);
        // Clearing isbattle here stops type 4 pop messages from adding to the battle guide's
        // expNum.
        isbattle = false;
        ToolTeamPanelTip.Show(false);
        ToolTextTip.show(string.Empty, string.Empty, false, false);
        ShowBuffPad(false, null, null);        
        bg.SetActive(false);
        this.ToolQuickTip.Show(null, 0f);
        ToolEquipShow.Hide();
        ToollinkbagTip.show(null, null, false, string.Empty);
        ShowItemOrigian(false, null);
        ShowRichTip(false, string.Empty);
    }

    /// <summary>
    /// bg add this function
    /// </summary>
    public void OnClick()
    {     
        // A pending shop close callback takes priority: it runs once, is cleared so the next click
        // cannot repeat it, closes only the item and equipment tips, and skips the full hide.
        if (ToolTipShop._buyitemData != null && ToolTipShop._buyitemData.closeCallback != null)
        {
            ToolTipShop._buyitemData.closeCallback();
            ToolTipShop._buyitemData.closeCallback = null;
            ToolTipItem.Show(null, false);
            ToolTipEquip.Show(null, false);
            return;
        }

        // Everything closes unless the dialog tip is showing while none of the listed panels is
        // open; with such a panel open, a click closes the dialog too.
        if((!ToolDialogTip.gameObject.activeSelf || GUIManager.ClanPanel.gameObject.activeSelf||
            GUIManager.CloakConvertPanel.gameObject.activeSelf || GUIManager.ActivityHallPanel._Pvp.activeSelf
            || GUIManager.pad_CopyMap.gameObject.activeSelf || GUIManager.PadPlayCraps.gameObject.activeSelf))
        {
            SetToolTipsHide();
        }

        // With no active pads left, the control manager is moved back to the local origin.
        int count = PadBase.activePadBaseListClone.Count;
        if (count <= 0)
        {
           GUIManager.Instance.controlmanager.transform.localPosition = new Vector3(0, 0, 0);               
        }
    }

    /// <summary>
    /// Expects arry[0] as the message text and arry[1] as a numeric display mode; int.Parse throws
    /// if arry[1] is not a number.
    /// </summary>
    public void showErrTipByType(string[] arry)
    {        
        int TipsId = int.Parse(arry[1]);

        // Values outside 1..9 are dropped; 8 and 9 pass this check but match no case below, so
        // nothing is shown for them.
        if (TipsId > 9 | TipsId < 1)
            return;

        // One chat message object serves every case that posts to the chat room, always with tp 6.
        NetSocket.Request.s2c_chat_msg NullChat = new NetSocket.Request.s2c_chat_msg();
        switch (TipsId)
        {
            // Modes combine three outputs: 1 pop tip, 2 roll tip, 3 chat, 4 pop and chat, 5 roll
            // and chat, 6 roll and pop, 7 all three.
            case 1://flow
                ToolPopTip.Show(arry[0]);  
             break;
            case 2://roll
                ShowRollTipMessage(arry[0]);    
             break;
            case 3:
                NullChat.msg = arry[0];
                NullChat.tp = 6;
                GUIManager.chattingroomPanel.ShowChatMessage(NullChat); 
             break;
            case 4:
                ToolPopTip.Show(arry[0]);
                NullChat.msg = arry[0];
                NullChat.tp = 6;
                GUIManager.chattingroomPanel.ShowChatMessage(NullChat); 
             break;
            case 5:
                ShowRollTipMessage(arry[0]);  
                NullChat.msg = arry[0];
                NullChat.tp = 6;
                GUIManager.chattingroomPanel.ShowChatMessage(NullChat); 
             break;
            case 6:
                ShowRollTipMessage(arry[0]);
                ToolPopTip.Show(arry[0]);
             break;
            case 7:
                ToolPopTip.Show(arry[0]);
                ShowRollTipMessage(arry[0]);
                NullChat.msg = arry[0];
                NullChat.tp = 6;
                GUIManager.chattingroomPanel.ShowChatMessage(NullChat); 
                break;
        }
    }

    /// <summary>
    /// TipsType picks the format: 0 plain text or "text_mode", 1 to 4 money-style pop tips, 5 an
    /// item pop tip; other values show nothing.
    /// </summary>
    public void ShowPopTipMessage(string msg, PopTipMsgType type = PopTipMsgType.SYSMSG_TYPE_MIDMSG, int TipsType = 0,bool isMon = false)
    {
        if (TipsType == 0)
        {           
            if (!msg.IsNullOrEmpty())
            {
                // A message with one underscore, such as "Not enough gold_4", is split into text
                // and mode and shows as pop tip plus chat; more than one underscore shows nothing.
                string[] str = msg.Split('_');
                if (str.Length == 1)
                {
                    ToolPopTip.Show(msg);
                }
                else if (str.Length == 2)
                {
                    showErrTipByType(str);
                }
            }
        }
        else if (TipsType == 1 || TipsType == 2 || TipsType == 3 || TipsType == 4)
        {
            ToolPopTip.ShowMoney(msg,TipsType,isMon);

            if (TipsType == 4)
            {
	            // Only in battle or when the copy guide's copyType is 2 is the shown value also
	            // counted into the guide's expNum.
	            if (isbattle || GUIManager.CopyGuidePanel.copyType == 2)
	            {
		            string num = string.Empty;
		            // Every '+' and 'e' character is removed and the rest parsed, so "+120" adds
		            // 120; any other non-digit character makes int.Parse throw.
		            char[] strs = msg.ToCharArray();
		            for (int i = 0; i < strs.Length;i++)
		            {
			            if (strs[i] != '+' && strs[i] != 'e')
			            {
				            num += strs[i];
			            }
		            }
		            GUIManager.CopyGuidePanel._battleGuide.expNum += int.Parse(num);
	            }              
            }
        }
        else if (TipsType == 5)
        {
            // Expects three comma-separated parts, for example "name,3,10": the first goes through
            // as text and the other two are parsed as integers.
            string[] strs = msg.split(",");
            ToolPopTip.ShowItem(strs[0], int.Parse(strs[1]), int.Parse(strs[2]));
        }
    }

    public void showlotteryitem(List<lotterylogsC> items)
    {
        ToolPopTip.ShowlotteryItem(items);
    }

    public void ShowQuickTip(string msg, float time = 5f)
    {
        this.ToolQuickTip.Show (msg, time);
    }

    public void ShowRollTipMessage(string msg,int times = 1)
    {
        ToolRollTip.Show(msg,times);
    }

    /// <summary>
    /// An empty title goes through as string.Empty, so both branches hand over the same values.
    /// </summary>
    public void ShowHelpTip(string str, string title = "")
    {
        bg.SetActive(true);
        ToolPopTip.Hide();
        if (title != string.Empty)
        {
            ToolHelpTip.show(str, true, title); ;
        }
        else
        {
            ToolHelpTip.show(str, true, string.Empty); ;
        }
        
    }

    public void ShowInfoTip(string title, string info)
    {
        bg.SetActive(true);
        ToolPopTip.Hide();
        ToolInfoTip.Show(title, info);
    }

    /// <summary>
    /// Unlike ShowSystemTip, this also activates bg and the single-argument ShowPad before showing
    /// the dialog.
    /// </summary>
    public void ShowDialogTip(string title, Action sure, Action cancel = null, bool isCancle = false, string surStr = "확인", string cacelStr = "취소")
    {
        bg.SetActive(true);
        ShowPad(true);
        ToolPopTip.Hide();
        ToolDialogTip.Show(title, sure, cancel, isCancle, surStr, cacelStr);
    }

    public void ShowSystemTip(string desc, Action sure, Action cancel, string surelabel = "확인", string cancellabel = "취소")
    {
        ToolPopTip.Hide();
        ToolSystemTip.Show(desc, sure, cancel, surelabel, cancellabel);
    }


    public void ShowSystemCountDownTip(string desc, Action sure, string surelabel = "확인",float time=3)
    {
        ToolPopTip.Hide();
        ToolSystemConutDown.Show(desc, sure, surelabel,time);
    }

    /// <param name="desc"></param>
    /// <param name="sure"></param>
    /// <param name="cancel"></param>
    public void ShowDeathTip(string desc, Action sure, Action cancel)
    {
        // Does not touch bg; the description argument is not passed on, only the two callbacks.
        ShowPad(true);
        ToolPopTip.Hide();
        ToolDeathTip.Show(sure, cancel);
    }

    public void ShowInvitePanelTip()
    {
        ToolPopTip.Hide();
        ToolInvitePanelTip.Show(true);
    }

    public void ShowToolPvpBuyCountTip()
    {
        ToolPopTip.Hide();
        bg.SetActive(true);
        ToolPvpBuyCountTip.Show(true);
    }


    public void ShowTeamPanelTip()
    {
        ToolPopTip.Hide();
        ToolTeamPanelTip.Show(true);
    }

    public void ShowApplyPanelTip()
    {
        ToolPopTip.Hide();
        ToolApplyPanelTip.Show(true);
    }

    public void ShowWriteTip(string title, string titleBtn, string msg, Action<string> act)
    {
        // The write tip is shown with the backdrop off, so a background click cannot close it.
        bg.SetActive(false);
        ToolPopTip.Hide();
        ToolWriteTip.Show(title, titleBtn, msg, act);
    }

    public void ShowCheckTip(List<TipsEnum> BtnName, string name, uint cid, bool IsShow,Action OnClose = null)
    {
        bg.SetActive(true);
        ToolPopTip.Hide();
        ToolCheckInfoTip.Show(BtnName, name, cid, IsShow, OnClose);
    }

    public void ShowRightBottonTip(List<SisterNoticeData> Sisterdata, bool IsShow)
    {
        // Runs with the backdrop off; the given entries are appended to the tip's existing list,
        // so repeated calls accumulate entries.
        bg.SetActive(false);
        ToolRightBottonTip.gameObject.SetActive(true);
        ToolPopTip.Hide();
        for (int i = 0; i < Sisterdata.Count; i++)
        {
            ToolRightBottonTip.Sisterdata.Add(Sisterdata[i]);
        }
        ToolRightBottonTip.SetShowData();
    }

    public void ShowMissTransTip(uint id, bool IsShow)
    {
        ShowPad(true);
        ToolPopTip.Hide();
        ToolmissonTip.Show(id, IsShow);
    }

    public void ShowBagLinkInfos(string title, BagLinkInfo info, bool isshow,string notopen="")
    {
        bg.SetActive(true);
        ToolPopTip.Hide();
        ToollinkbagTip.show(title, info, isshow, notopen);
    }

    public void ShowTextTip(string title, string txt, bool IsShow, bool isbaglink = false)
    {
        bg.SetActive(true);  
        ToolPopTip.Hide();
        ToolTextTip.show(title, txt, true, isbaglink);
    }


    /// <summary>
    /// Scans all activities each frame: any one inside today's time window with showicon set
    /// updates the label and icon, so when several are active the last in the list wins; if none is
    /// active the icon is hidden.
    /// </summary>
    private void UpdateActivityProcess()
    {
        _num = 0;

        // x gives today's date for building timestamps, and _curTime is the server time divided by
        // 1000 for comparison with them.
        var x = APP.Instance.timer.ConvertIntDateTime(NetSocket.Connection.cur_server_tm / 1000);
        long _curTime = NetSocket.Connection.cur_server_tm / 1000;
        for (int i = 0; i < _actDatas.Count; i++)
        {

            // Only the first time-check entry of each activity is read; dtb holds the start hour
            // and minute, dte the end.
            Variant v = _actDatas[i]["act_tmchk"][0];
            if (cacheTime == null)
                cacheTime = new Dictionary<int, long>();

            long _startTime = 0;
            long _endTime = 0;
            if (!cacheTime.ContainsKey(x.Year + x.Month + x.Day + v["dtb"]["h"]._int + v["dtb"]["min"]._int))
            {
                // The start stamp is today's date at the dtb hour and minute with zero seconds.
                _startTime = APP.Instance.timer.createByYMDHMS(x.Year, x.Month, x.Day, v["dtb"]["h"]._int, v["dtb"]["min"]._int, 0, 0);
            }
            else
            {
                _startTime = cacheTime[x.Year + x.Month + x.Day + v["dtb"]["h"]._int + v["dtb"]["min"]._int];
            }

            if (!cacheTime.ContainsKey(x.Year + x.Month + x.Day + v["dte"]["h"]._int + v["dte"]["min"]._int))
            {
                _endTime = APP.Instance.timer.createByYMDHMS(x.Year, x.Month, x.Day, v["dte"]["h"]._int, v["dte"]["min"]._int, 0, 0);
            }
            else
            {
                _endTime = cacheTime[x.Year + x.Month + x.Day + v["dte"]["h"]._int + v["dte"]["min"]._int];
            }

            // The window is inclusive at both ends; for example a start of 600, end of 2400 and
            // now of 1200 is inside and leaves 1200 for get_time.
            if (_curTime >= _startTime && _curTime <= _endTime && _actDatas[i]["showicon"]._bool)
            {
                string t = UIUtility.get_time((uint)(_endTime - _curTime), true);
                TipLabel.text = t;
                TipSprite.spriteName = _actDatas[i]["name"]._str;
                if (_actDatas[i]["showicon"]._bool)
                {
                    if (!TipSprite.gameObject.activeSelf)
                    {
                        OpenTipSprite(true);
                    }
                }
                else
                {
                    _num++;
                }
            }
            else
            {//exit
                _num++;
            }
        }

        // The icon is hidden only when every activity was counted as not showing.
        if (_num == _actDatas.Count)
        {
            if (TipSprite.gameObject.activeSelf)
                OpenTipSprite(false);
        }
    }

    /// <summary>
    /// Index 0 toggles the activity icon and makes it pixel-perfect when shown; index 1 toggles the
    /// second icon; other values toggle nothing.
    /// </summary>
    private void OpenTipSprite(bool isShow,int index = 0 )
    {
        if (isShow)
        {
            if (index == 0)
            {
                TipSprite.gameObject.SetActive(isShow);
                TipSprite.MakePixelPerfect();
            }
            if(index == 1)
            {
                TipSprite2.gameObject.SetActive(isShow);
            }
        }
        else
        {
            if (index == 0)
            {
                TipSprite.gameObject.SetActive(isShow);
            }
            if (index == 1)
            {
                TipSprite2.gameObject.SetActive(isShow);
            }
        }
       
        // The grid is repositioned after every call so the visible icons close up their gaps.
        TipSpriteGrid.repositionNow = true;
    }

    public void SetTipSprite2(bool isShow,string timer = "")
    {
        // The label text is set even when hiding, so a default call clears it.
        TipLabel2.text = timer;
        OpenTipSprite(isShow, 1);
    }

    public bool GetTipSpite2State()
    {
        // activeInHierarchy is false when a parent is inactive, even if the sprite's own active
        // flag is set.
        return TipSprite2.gameObject.activeInHierarchy;
    }

    public void OpenActivity()
    {
        GUIManager.OpenWindow(open_window_type.ActivityHallPanel, true);
        // The current icon's sprite name is compared with localized activity names from the
        // database to choose the hall tab.
        if (TipSprite.spriteName == SystemManager.database.GetLanguagePark("activity_view_xml", "a_546"))
        {//PVP
            GUIManager.ActivityHallPanel.ChangeToPVP();
            return;
        }
        else if (TipSprite.spriteName == SystemManager.database.GetLanguagePark("activity_view_xml", "a_501"))
        {// js
            GUIManager.ActivityHallPanel.ChangeToInfluence();
            return;
        }
        else if (TipSprite.spriteName == SystemManager.database.GetLanguagePark("activity_view_xml", "a_502"))
        {// xy
            GUIManager.ActivityHallPanel.ChangeToSchool();
            return;
        }
        else
        {//online
            GUIManager.ActivityHallPanel.ChangeToOnline();
            // Invoke calls OpenTargetOnline by its name 0.2 seconds later, after ChangeToOnline,
            // so the string must match the method name.
            Invoke("OpenTargetOnline", 0.2f);
        }
    }

    private void OpenTargetOnline()
    {
        ActivityPrefab _targetClikc = null;
        int len = GUIManager.ActivityHallPanel.OnlineList.transform.childCount;
        UICenterOnClick centerOnClick = null;
        // Looks in the first child of each online list entry and takes the first whose _Uitexture
        // equals the icon's sprite name.
        for (int i = 0; i < len; i++)
        {
            ActivityPrefab ap = GUIManager.ActivityHallPanel.OnlineList.transform.GetChild(i).GetChild(0).GetComponent<ActivityPrefab>();
            if (TipSprite.spriteName.Equals(ap._Uitexture))
            {
                _targetClikc = ap;
                centerOnClick = GUIManager.ActivityHallPanel.OnlineList.transform.GetChild(i).GetChild(0).GetComponent<UICenterOnClick>();
                break;
            }
        }
        // The matched entry is clicked and then centered in the list.
        _targetClikc.OnClickAct();
        centerOnClick.OnClick();
    }

    public void ShowMainGuiTeamTip(int index, List<team_join_reqs> teamJoins = null, NetSocket.Request.s2c_invite_join_team inviteJoin = null)
    {
        ToolPopTip.Hide();
        ToolTeamTip.SetData(index, teamJoins, inviteJoin);
    }

    #region buff Show

    /// <summary>
    /// Showing places the buff tip at pos and refreshes the right-bottom tip data; hiding clears
    /// the buff tip with null data and position and leaves bg as it is.
    /// </summary>
    public void ShowBuffPad(bool isShow, msg_state_par o, Transform pos)
    {
        if (isShow)
        {
            bg.SetActive(true);
            ToolRightBottonTip.SetShowData();
            ToolBuffTip.ShowData(isShow, o, pos);
            ToolPopTip.Hide();
        }
        else
        {
            ToolBuffTip.ShowData(isShow, null, null);
        }
    }

    public void OpenRidePanel()
    {
        GUIManager.ExperiencePanel.OpenRidePanel();
    }
    #endregion
    #endregion


    /// <summary>
    /// Hiding clears the origin tip with null data and does not touch bg.
    /// </summary>
    public void ShowItemOrigian(bool isShow, BagItem bagitem)
    {
        if (isShow)
        {
            bg.SetActive(true);
            ToolItemOri.SetOriData(bagitem, isShow);
            ToolPopTip.Hide();
        }
        else
        {
            ToolItemOri.SetOriData(null, false);
        }
    }

    /// <summary>
    /// Hiding calls CloseTip and leaves bg as it is; showing passes the data string to the tip
    /// unchanged.
    /// </summary>
    public void ShowRichTip(bool ishow, string data)
    {
        if (ishow)
        {
            bg.SetActive(true);
            ToolRichManTip.ShowRichManTip(data);
            ToolPopTip.Hide();
        }
        else
        {
            ToolRichManTip.CloseTip();
        }
    }


    /// <summary>
    /// Button kinds passed as a list to ShowCheckTip, which hands them to the check-info tip.
    /// </summary>
    public enum TipsEnum
    {
        lookInfo,
        addFriend,
        privateChat,
        addTeam,
        promoteToCap,
        kickTeam,
        addBlack,
        cloakInfo,
        back,
    }

}
