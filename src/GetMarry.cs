/*
 * Drives the proposal page of the marriage panel. It fills a drop-down of friend rows from a buddy
 * list, tracks the chosen friend, and hands a proposal to GUIManager.MarryPanel once the level and
 * selection checks pass. Two countdowns work the same way: a deadline in server seconds is stored
 * in PlayerPrefs under the character id, a TimerHeap callback ticks once a second, and an isdoing
 * flag stops a second timer from starting while one is running. reflushFriendComBox must run
 * before showPopup can open the list, because it is what sets canOpen.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetMarry : MonoBehaviour
{
    public GameObject PopPage;
    public Transform popupList;
    /// <summary>
    /// showRingTile fills these by index, so there must be at least as many entries as ring data
    /// items.
    /// </summary>
    public MarryRingitem[] Rings;

    public GameObject temp_friend_info;
    public UISprite SELHeadIcon;
    public UILabel SELName;
    public GameObject hiedselect;
    public UILabel BottomDesc;
    public UILabel freeProposal;
    public UIButton getMarryBtn;
    public UITexture bg;

    public UISprite PopBg;

    public UILabel TimerLabel;//求婚提示文字
    public UILabel TimerLabe2;//发言提示 冷却时间提示
    public GameObject eff;

    List<msg_buddy> firendarr;

    msg_buddy selectedFirend;
    /// <summary>
    /// Bounds for the popup background height; reflushFriendComBox picks a value between them from
    /// the friend count.
    /// </summary>
    private int maxHeight = 159;
    private int minHeight = 42;
    /// <summary>
    /// Set true only when reflushFriendComBox gets a non-empty list; showPopup refuses to open the
    /// list otherwise.
    /// </summary>
    private bool canOpen = false;

    public void reflushFriendComBox(List<msg_buddy> arr)
    {
        // Resets the selection and labels first, but only while the page is active in the
        // hierarchy.
        OpenMarryPage();
        firendarr = arr;

        // A null list leaves canOpen and the existing rows unchanged.
        if (firendarr == null)
            return;

        if (arr.Count <= 0)
        {
            canOpen = false;
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("marry", "freeProposalmessage"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);           
        }
        else 
        {        
            _reflushFriends(arr.Count);
            if (arr.Count < 5 && arr.Count >0)
            {
                // Integer steps of (159-42)/4 = 29 per extra friend, e.g. 3 friends give 42 + 2*29
                // = 100 and 4 give 129.
                PopBg.height = minHeight + (arr.Count - 1) * ((maxHeight - minHeight) / 4);
            }
            else 
            {
                PopBg.height = maxHeight;
            }
            // Rows are matched to friends by child order; _reflushFriends has already ensured at
            // least arr.Count children exist.
            for (int i = 0; i < arr.Count; i++)
            {
                msg_buddy info = arr[i];
                popupList.GetChild(i).GetComponent<temp_friend_info>().SetData(info);
            }
            canOpen = true;
        }
    }

    public void OpenMarryPage()
    {
        if (gameObject.activeInHierarchy)
        {
            init();
        }
    }

    void init()
    {
        hiedselect.SetActive(true);
        SELHeadIcon.gameObject.SetActive(false);
        SELName.gameObject.SetActive(false);
        PopPage.SetActive(false);
        selectedFirend = null;
        TimerLabe2.gameObject.SetActive(false);
        BottomDesc.text = SystemManager.database.GetLanguagePark("marry", "mdlg_prounderhelp");
        freeProposal.text = SystemManager.database.GetLanguagePark("marry", "freeProposal");

        if (_buddyFr != null)
        {
            SetSelectionFriend2(_buddyFr);
        }
    }

    public void showPopup()
    {
        if (PopPage.activeInHierarchy)
        {
            PopPage.SetActive(false);
            for (int i = 0; i < popupList.childCount; i++)
            {
                popupList.GetChild(i).GetComponent<temp_friend_info>().closeSelection();
            }
            // Closing the list also asks the server for the buddy list again.
            GameDataManager.buddyData.c2sGetBuddy(1);
        }
        else
        {
            GUIManager.MarryPanel.setFriendComBoxInfo(false);
            if (canOpen)
            {
                PopPage.SetActive(true);
               
            }
        }
    }

    public void _reflushFriends(int count)
    {
        // Number of rows to add, or the number of surplus rows when the list shrank.
        var diff = Mathf.Abs(count - popupList.childCount);
        if (count > popupList.childCount)
        {
            for (int i = 0; i < diff; i++)
            {
                _setPrefab();
            }
        }
        else
        {
            // Surplus rows are not destroyed; closeSelection is called on the first diff children
            // instead.
            for (int i = 0; i < diff; ++i)
            {
                popupList.GetChild(i).GetComponent<temp_friend_info>().closeSelection();
            }
        }

        // Enabling the UIGrid lets it lay out any rows just instantiated.
        popupList.GetComponent<UIGrid>().enabled = true;
    }

    public void SetSelectionFriend(msg_buddy info)
    {
        selectedFirend = info;
        SELHeadIcon.gameObject.SetActive(true);
        SELHeadIcon.spriteName = "head_" + info.carr+"_"+info.sex+"_"+info.camp;
        SELName.gameObject.SetActive(true);
        hiedselect.SetActive(false);
        SELName.text = info.name;

        // showPopup toggles, so picking a friend from the open list closes it and triggers a buddy
        // refresh.
        showPopup();

    }

    /// <summary>
    /// Same as SetSelectionFriend but leaves the popup alone; init uses it to apply a preset
    /// _buddyFr.
    /// </summary>
    public void SetSelectionFriend2(msg_buddy info)
    {
        selectedFirend = info;
        SELHeadIcon.gameObject.SetActive(true);
        SELHeadIcon.spriteName = "head_" + info.carr + "_" + info.sex + "_" + info.camp;
        SELName.gameObject.SetActive(true);
        hiedselect.SetActive(false);
        SELName.text = info.name;
    }

    public void showRingTile(List<Cross.Variant> ringdata)
    {
        for(int i=0;i<ringdata.Count;i++)
        {
            Rings[i].SetRing(ringdata[i]);
        }
    }

    void _setPrefab()
    {
        GameObject obj = (GameObject)Instantiate(temp_friend_info);
        obj.transform.parent = popupList;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
    }

    public void OnClickMarry()
    {
        // The level check comes before the selection check, so low-level players never reach the
        // proposal call.
        if (PlayerManager.characterInfo.level<46)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("marry", "levelneed"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);           
            return;
        }
        if (selectedFirend != null)
        {
            GUIManager.MarryPanel._onEvtBack("proposal", selectedFirend);
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("marry", "propose"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);           
        }
    }

    public void SetMarryBtn(bool flag)
    {
        if (flag)
        {
            TimerLabel.gameObject.SetActive(false);
            getMarryBtn.GetComponent<UISprite>().SetGray(false);
            getMarryBtn.isEnabled = true;
            // A fresh list replaces any earlier handler, so repeated calls leave exactly one click
            // handler.
            getMarryBtn.onClick = new List<EventDelegate>();
            getMarryBtn.onClick.Add(new EventDelegate(() =>
            {
                OnClickMarry();
            }));
        }
        else
        {
            TimerLabel.gameObject.SetActive(true);
            getMarryBtn.GetComponent<UISprite>().SetGray(true);
            getMarryBtn.isEnabled = false;         
            SetTimer();
                     
        }
    }

    public void SetTimer()
    {
        // A missing key reads as 0, which makes nexttime negative, so no countdown starts.
        int newTime = PlayerPrefs.GetInt(PlayerManager.characterInfo.cid + "sendMarryTm");
        // Dividing cur_server_tm by 1000 puts it in the same seconds unit as the stored deadline.
        int curTime = (int)(NetSocket.Connection.cur_server_tm / 1000l);
        int nexttime = newTime - curTime;        
        if (nexttime > 0 && isdoing)
        {
            isdoing = false;
            // The closure keeps its own nexttime and counts it down; with 10 seconds left it shows
            // 10 down to 0, then at -1 DoTimer stops the timer.
            timeindexl=Mogo.Util.TimerHeap.AddTimer(0, 1000, () =>
            {
                DoTimer(nexttime);
                nexttime--;
            });
        }             
        
    }

    public void SetTimer2()
    {
        int newTime = PlayerPrefs.GetInt(PlayerManager.characterInfo.cid+"_maySend");
        int curTime = (int)(NetSocket.Connection.cur_server_tm / 1000l);
        int nexttime = newTime - curTime;
        if (nexttime > 0 && isdoing2)
        {
            isdoing2 = false;
            TimerLabe2.gameObject.SetActive(true);
            timeindex2 = Mogo.Util.TimerHeap.AddTimer(0, 1000, () =>
            {
                DoTimer2(nexttime);
                nexttime--;
            });
        }

    }

    bool isdoing = true;
    bool isdoing2= true;
    /// <summary>
    /// A negative time ends the countdown: the timer is removed, isdoing is cleared for the next
    /// run, and the marry button is enabled again.
    /// </summary>
    void DoTimer(int time)
    {
        if (time >= 0)
        {
            TimerLabel.text = UIUtility.get_time((uint)time, true);
        }
        else 
        {
            Mogo.Util.TimerHeap.DelTimer(timeindexl);
            isdoing = true;
            SetMarryBtn(true);
        }

    }

    void DoTimer2(int time)
    {
        if (time >= 0)
        {
            if (!TimerLabe2.gameObject.activeInHierarchy)
            {
                TimerLabe2.gameObject.SetActive(true);
            }
            TimerLabe2.text = UIUtility.get_time((uint)time, true);
        }
        else 
        {
            Mogo.Util.TimerHeap.DelTimer(timeindex2);
            isdoing2 = true;
            TimerLabe2.gameObject.SetActive(false);
        }
    }

    protected string _sendMsg = string.Empty;
    bool _maySend = true;

    public void OnClickSendMsg()
    {
        // The message is built only once per component and then reused on every send.
        if (_sendMsg == string.Empty)
        {
            RoleInfo ri = PlayerManager.characterInfo;
            string carr = SystemManager.database.GetLanguagePark("viewPlayerInfo", "carr");
            carr = DebugTrace.Printf(carr, new string[] { SystemManager.database.GetLanguagePark("carr", "carr_" + ri.camp + "_" + ri.carr + "_" + ri.carrlvl) });
            // sex 1 picks the contentTxtGirl template; any other value uses contentTxtboy. Both
            // are filled with the career name and combpt.
            if (ri.sex == 1)
            {
                _sendMsg = SystemManager.database.GetLanguagePark("marry", "contentTxtGirl");
                _sendMsg = DebugTrace.Printf(_sendMsg, new string[] { carr,ri.combpt.ToString()});
            }
            else
            {
                _sendMsg = SystemManager.database.GetLanguagePark("marry", "contentTxtboy");
                _sendMsg = DebugTrace.Printf(_sendMsg, new string[] { carr, ri.combpt.ToString() });
            }

        }

        // Allowed when no deadline is stored yet or the stored deadline has already passed.
        if (GetPlayerPrefab(PlayerManager.characterInfo.cid + "_maySend"))
        {
            _maySend = true;
        }
        else 
        {
            _maySend = false;
        }

        if (_maySend)
        {
            GameDataManager.chatData.chat_msg(10u, _sendMsg, 0u, false, 0u, null);
            // Stores a deadline 60 seconds ahead, which both GetPlayerPrefab and SetTimer2 read
            // back.
            int curTime = (int)(NetSocket.Connection.cur_server_tm / 1000l) + 60;
            PlayerPrefs.SetInt(PlayerManager.characterInfo.cid + "_maySend", curTime);
            SetTimer2();
            _maySend = false;
        }
        else 
        {
            string toquick = SystemManager.database.GetLanguagePark("marry", "toquick");
            UIToolTipManager.Instance.ShowPopTipMessage(toquick, PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);           
        }

        
    }


    private bool GetPlayerPrefab(string str)
    {
        bool result = false;

        // PlayerPrefs.GetInt returns 0 for a missing key, so a first send is always allowed.
        if (PlayerPrefs.GetInt(str) == 0) 
        {
            result = true;
        }
        else if(PlayerPrefs.GetInt(str)<= (int)(NetSocket.Connection.cur_server_tm / 1000l))
        {
            result = true;
        }

        return result;
        
    }

    void disableOnclick()
    {
        UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("newpanel", "GetMarryCD"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
    }

    public bool isOpen()
    {
        return gameObject.activeInHierarchy;
    }

    public void CloseGetMarry()
    {
        gameObject.SetActive(false);
        // Only the marry countdown is stopped here; the chat cooldown timer in timeindex2 keeps
        // running.
        Mogo.Util.TimerHeap.DelTimer(timeindexl);
        isdoing = true;
        GUIManager.MarryPanel.ShowPad(false);
    }

    public void OnEnable()
    {
        // The background texture arrives through _setTexture, which ignores a null result.
        LuaHelper.LoadTexture("qhd", _setTexture);
        
    }

    public void OnDisable()
    {
        SELHeadIcon.gameObject.SetActive(false);
        LuaHelper.UnloadObject("qhd");
        // Clearing the preset friend means init applies it to one opening of the page only.
        if (_buddyFr != null)
        {
            _buddyFr = null;
        }
    }

    private void _setTexture(Texture2D texture)
    {
        if (texture != null)
        {
            bg.mainTexture = texture;
        }
    }


    /// <summary>
    /// Preset friend that init selects without opening the popup; cleared again in OnDisable.
    /// </summary>
    public msg_buddy _buddyFr;
    uint timeindexl;
    uint timeindex2;
}
