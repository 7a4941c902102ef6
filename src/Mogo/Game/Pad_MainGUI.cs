/*
 * Runs the main HUD panel: it fills the portrait, HP, MP, anger, power and experience bar from
 * PlayerManager.characterInfo, lists chat lines and queues horn messages, builds the quest tracker
 * from server task variants, shows red notification dots and bottom tips, and drives the team
 * member list with its follow, transfer, hand-over, kick and leave buttons. Unity calls Awake,
 * Start, OnEnable and Update, and the other public methods are called as data arrives or buttons
 * are clicked. Update advances the horn marquee, the collect countdown and the mount timer each
 * frame. Pooled chat, buff and mission rows, red-dot flags and the selected team row are shared
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Mogo.Util;
using ProtoBuf;
namespace Mogo.Game
{
    public class Pad_MainGUI :PadBase
    {   
        /// <summary>
        /// Padding appended after each copy of a horn message, so the repeated copies in the
        /// marquee are spaced apart.
        /// </summary>
        private const string Halfblank="                                  ";
        public UISprite VipSprite;
        public ShowPowerAndAdd showPower;//战力
        public GameObject MainArrow;
        // 动态添加的是这两个文件
        public TweenScale BuffBg;
        public TweenScale BagBg;
        public UISprite autoGame;
        public GameObject autoEffect;
        public UISprite autoffSprite;
        //third order UI//三图标组
        public GameObject _taskTrack;

        //head icons
        public GameObject FirstIcon;
        public GameObject[] FirstIcons;
        public GameObject[] needShowUI;
        public GameObject[] needHideUI;
        public GameObject IconAll;

        public GameObject _taskList;
        //end 三图标
        public GameObject _missionTemplate;
        public template_main_chat template_chat;
        public Transform buffParent;
        public template_main_buff template_buff;

        public UITable _taskTable;
        public GameObject talkList;
        public UIToggle tasktog;
        public UIToggle teamtog;
        public GameObject _smalltalkicon;
        public UITable _talkTable;
        public UILabel buffCount;
        public GameObject buffWindow;
        public RichText hornLabel;
        public UILabel pkstate;
        public GameObject hornBox;
        public Transform BranchStoryList;
        public GameObject mainLine;

        public GameObject[] SelfRedPoint;//头像红点
        public GameObject HeadRed;//头像红点
        public GameObject[] MessageRedPoint;//邮件红点
        public GameObject FsvJoy;

        public TweenScale MissionDoneEffect;
        public UISpriteAnimation MissionDoneEffect1;
        public UISprite Adbg;

        /// <summary>
        /// Seconds left on the mount timer. Start loads it from PlayerPrefs under the character id
        /// plus "_320", and Update counts it down once per tick.
        /// </summary>
        private int ridestimer;
        public UIWidget leftdepth;
        public GameObject genzhanzhong;

        private UIPanel  mainuipanel;

        /// <summary>
        /// Set the first time the portrait sprite is chosen. After that, SetCharacterInfo changes
        /// the sprite only when the camp differs from tempCamp.
        /// </summary>
        private bool isSetHead = false;
        public UISprite Sprite_HeadIcon;
        public UILabel Lable_Name;
        public UILabel Lable_FramLevel;
        public UILabel Lable_HpShow;

        public UISlider HpSlider;       //红
        public UISlider MpSlider;       //蓝

        private uint tempCamp = 0;
        public UISprite Sprite_Angry;   
        public UILabel Lable_Power;
        //经验
        public UISprite Sprite_Exp;     
        public UILabel Lable_Exp;

        /// <summary>
        /// ExpCurrentWidth is the bar width when an update starts and ExpGoalWidth is the target
        /// width. Their difference fixes the step size for the whole animation.
        /// </summary>
        private int ExpCurrentWidth = 0;
        private int ExpGoalWidth = 0;

        /// <summary>
        /// Width of the experience sprite at 100 percent. Experience is scaled to this width, and
        /// percentages are taken against it.
        /// </summary>
        private float maxExpWidth = 1136;

        /// <summary>
        /// Handle of the FrameTimerHeap timer that repeats ExpAnimation; 0 means no animation is
        /// running.
        /// </summary>
        private uint exptimer = 0;
        public GameObject Thumb;

        /// <summary>
        /// Written by SetAutoEffect and AutoGame. OnClickAutoGame reads it to decide which way to
        /// toggle.
        /// </summary>
        private bool isAuto = false;

        private List<missionTemplate> _missionList = new List<missionTemplate>();
        private List<template_main_buff> buffs = new List<template_main_buff>();
        /// <summary>
        /// The last ten chat messages, oldest first; ShowTalkMsg trims the list to ten.
        /// </summary>
        private List<NetSocket.Request.s2c_chat_msg> _mainChat = new List<NetSocket.Request.s2c_chat_msg>();
        /// <summary>
        /// Pool of ten chat rows, created on the first displayed message and reused for every later
        /// one.
        /// </summary>
        private List<template_main_chat> _initChat = new List<template_main_chat>();
        /// <summary>
        /// First-in, first-out queue of pending horn texts. Update takes the first entry only when
        /// the marquee label is parked at x 160.
        /// </summary>
        private List<HornStruct> hornList = new List<HornStruct>();
        private struct HornStruct
        {
            public string str;
            public uint time;
        }

        private float hornTime = 0;
        /// <summary>
        /// Distance the horn label moves left each frame.
        /// </summary>
        private Vector3 step = new Vector3(1, 0, 0);
        private bool hornStart;
        /// <summary>
        /// Interval in seconds between mount timer ticks in Update.
        /// </summary>
        private float timertick=1;

        /// <summary>
        /// Remaining seconds of the current collect. A value of 0 means no collect is running,
        /// which is what isInCollect and SetCollectBar test.
        /// </summary>
        private float collectTime=0;
        /// <summary>
        /// Total length of the current collect, kept so Update can turn the remaining time into a 0
        /// to 1 progress value.
        /// </summary>
        private float collectLastTime=0;
        private Action colletDo;

        /// <summary>
        /// Flags reset to true at the start of each SetTaskTrack call. Each turns false once a task
        /// of that kind is seen, and the 9, 10 and 11 flags also limit those kinds to one entry
        /// each.
        /// </summary>
        bool exMisType9= true;
        bool exMisType10= true;
        bool exMisType11= true;
        bool exMisType14= true;
        bool exMisType4= true;
        bool exMisType7= true;
        public UISlider collectBar;

        /// <summary>
        /// Raw text of the main task, kept by SetTaskTrack so OnClickMain can pull a link target
        /// out of it.
        /// </summary>
        string tempUrl;

        public Pad_MainGUI()
        {
            isOne = false;
        }

        void Awake()
        {
            // The twenty buff tiles are built here, before refreshStateTileInfo can run.
            AddBuffTemplate();
                JudgeOpenStrongerFunc();
        }

        // Use this for initialization
        void Start()
        {
            SetVipState(GameDataManager.vipInfoData.isVip());
            // PlayerPrefs.GetInt returns 0 when the key is absent, so a character with no saved
            // time starts at 0.
            ridestimer = PlayerPrefs.GetInt (PlayerManager.characterInfo.cid+"_320");
            InitFirstIconClick();
            // When the branch list stops scrolling, each row's desc collider is enabled only if
            // the row's y plus the list's own y stays at or above -121.7. For example, a row at
            // -150 with the list at 20 gives -130, so its collider is off; with the list at 40 it
            // gives -110 and the collider is on.
            BranchStoryList.GetComponent<UIScrollView>().onStoppedMoving =
            () =>
            {
                float scrollview_posy = BranchStoryList.localPosition.y;
                for (int i = 0; i < BranchStoryList.childCount; i++)
                {
                    if (BranchStoryList.GetChild(i).localPosition.y + scrollview_posy < -121.7f)
                    {
                        BranchStoryList.GetChild(i).FindChild("desc").GetComponent<BoxCollider>().enabled = false;
                    }
                    else
                    {
                        BranchStoryList.GetChild(i).FindChild("desc").GetComponent<BoxCollider>().enabled = true;
                    }
                }
            };
        }

        public void ChangeAlpha(bool show)
        {
            // Caches the panel on first use. If the object has no UIPanel, the call only logs a
            // warning.
            if(mainuipanel == null)
            {
                mainuipanel = GetComponent<UIPanel>();
            }
            if (mainuipanel == null)
            {
                Debug.LogWarning("can not get main ui panle");
                return;
            }

             if (show == true)
            {
                // Showing also re-sorts the widgets and marks the panel dirty; hiding only sets
                // alpha to 0.
                mainuipanel.alpha = 255;
                mainuipanel.SortWidgets();
                mainuipanel.SetDirty();
            }
            else
            {
                mainuipanel.alpha = 0;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Enabling the panel refreshes the arrow, portrait and stats. It also schedules the
            // red-dot check three seconds later and re-evaluates the first head icon.
            ShowArrow(true);
            SetCharacterInfo();
            Invoke("CheckSelfRedPoint", 3f);
            SetCbIconStatus();
        }

        public void SetCharacterInfo()
        {
            if (isSetHead == false)
            {
                isSetHead = true;
                tempCamp = PlayerManager.characterInfo.camp;
                // Camp 0 uses a sprite built from sex alone, e.g. "head_1". Any other camp uses
                // career, sex and camp: career 2, sex 1, camp 1 gives "head_2_1_1".
                if (tempCamp == 0)
                {
                    Sprite_HeadIcon.spriteName = "head_" + PlayerManager.characterInfo.sex.ToString();
                }
                else
                {
                    Sprite_HeadIcon.spriteName = "head_" + PlayerManager.characterInfo.carr.ToString() + "_" + PlayerManager.characterInfo.sex.ToString() + "_" + PlayerManager.characterInfo.camp.ToString();
                }
                Sprite_HeadIcon.MakePixelPerfect();
            }
            
            // Later calls redraw the portrait only when the camp has changed since the last call.
            if (tempCamp != PlayerManager.characterInfo.camp)
            {
                tempCamp = PlayerManager.characterInfo.camp;
                Sprite_HeadIcon.spriteName = "head_" + PlayerManager.characterInfo.carr.ToString() + "_" + PlayerManager.characterInfo.sex.ToString() + "_" + PlayerManager.characterInfo.camp.ToString();
                Sprite_HeadIcon.MakePixelPerfect();
            }

          
            string strTransfer = string.Empty;
            // The bracketed transfer text is looked up only when the career level is above 0.
            // Otherwise the name label shows the level followed by the camp text.
            if (PlayerManager.characterInfo.carrlvl > 0)
            {
                strTransfer = "(" + SystemManager.database.GetLanguagePark("transfer", "transfar_" + PlayerManager.characterInfo.carrlvl) + ")";
            }
            Lable_Name.text = PlayerManager.characterInfo.level + "레벨" + strTransfer + " " + SystemManager.database.GetLanguagePark("camp", string.Empty + PlayerManager.characterInfo.camp);

            Lable_FramLevel.text = PlayerManager.characterInfo.level.ToString();

            UpdateRoleValue();
        }
        /// <summary>
        /// 更改自身属性状态
        /// </summary>
        public void UpdateRoleValue()
        {
            // HP is clamped into 0..max_hp before display. For example, hp 1200 with max_hp 1000
            // shows "1000/1000" and a full slider, and negative hp shows 0.
            float hpValue = PlayerManager.characterInfo.hp;
            if (hpValue > PlayerManager.characterInfo.max_hp)
            {
                hpValue = PlayerManager.characterInfo.max_hp;
            }

            hpValue = hpValue < 0 ? 0 : hpValue;
            Lable_HpShow.text = hpValue.ToString() + "/" + PlayerManager.characterInfo.max_hp;

            HpSlider.value = hpValue / PlayerManager.characterInfo.max_hp;
            //mp bar only support 0 - 1, so need use percent
            MpSlider.value = PlayerManager.characterInfo.mp * 1.0f / PlayerManager.characterInfo.max_mp;
            // Chains into anger, power and experience, so one call refreshes the whole stat block.
            UpdateRoleInfo();
        }

        public void UpdateMp()
        {
            // Same ratio as in UpdateRoleValue, for callers that changed only MP.
            MpSlider.value = PlayerManager.characterInfo.mp * 1.0f / PlayerManager.characterInfo.max_mp;
        }

        /// <summary>
        /// 更改自身属性状态
        /// </summary>
        public void UpdateRoleInfo()
        {
            // Anger is read on a 0..1000 scale, so agry 250 fills a quarter of the sprite.
            Sprite_Angry.fillAmount = PlayerManager.characterInfo.agry / 1000f;
            UpdateRolePower();
            UpdateExp();
        }
        /// <summary>
        /// 更改总战斗力
        /// </summary>
        public void UpdateRolePower()
        {
            Lable_Power.text = PlayerManager.characterInfo.combpt.ToString();
        }

        public void UpdateExp()
        {
            ExpCurrentWidth = Sprite_Exp.width;
            // The target width is exp scaled to maxExpWidth: exp 500 of max_exp_ 1000 gives 568 of
            // 1136.
            ExpGoalWidth = (int)(PlayerManager.characterInfo.exp * maxExpWidth / PlayerManager.characterInfo.max_exp_);
            // Any running animation is stopped first, so two timers never grow the bar at the same
            // time.
            if (exptimer != 0)
            {
                Mogo.Util.FrameTimerHeap.DelTimer(exptimer);
                exptimer = 0;
            }

            if (ExpGoalWidth == ExpCurrentWidth)
                return;

            // A smaller target snaps the bar down at once; only growth is animated.
            if (ExpGoalWidth <= ExpCurrentWidth)
            {
                Sprite_Exp.width = ExpGoalWidth;
                // Percent label example: width 568 gives Floor(56800 / 1136) = 50, shown as "50%".
                Lable_Exp.text = Mathf.Floor(Sprite_Exp.width * 100 / maxExpWidth) + "%";
            }
            else
            {
                // The first step runs now, and the timer repeats it until ExpAnimation reaches the
                // goal and deletes the timer.
                ExpAnimation();
                exptimer = Mogo.Util.FrameTimerHeap.AddTimer(10, 10, () =>
                    {
                        ExpAnimation();
                    });
            }
        }

        public void ExpAnimation()
        {
            if (Thumb != null && Sprite_Exp != null && Lable_Exp != null)
            {
                if (!Thumb.activeSelf)
                {
                    Thumb.SetActive(true);
                }

                // Each step is the start-to-goal gap divided by 100 and rounded up, so growth
                // takes about 100 steps; from 100 to 600, each step adds 5. ExpCurrentWidth is
                // fixed when the update starts, so the step does not shrink as the bar fills.
                Sprite_Exp.width = Sprite_Exp.width + (int)Mathf.Ceil((ExpGoalWidth - ExpCurrentWidth) / 100f);
                Lable_Exp.text = Mathf.Floor(Sprite_Exp.width * 100 / maxExpWidth) + "%";
                // Any overshoot from rounding is clamped to the goal, after which the timer is
                // removed and the thumb hidden.
                if (Sprite_Exp.width >= ExpGoalWidth)
                {
                    Sprite_Exp.width = ExpGoalWidth;
                    Lable_Exp.text = Mathf.Floor(Sprite_Exp.width * 100 / maxExpWidth) + "%";

                    Mogo.Util.FrameTimerHeap.DelTimer(exptimer);
                    exptimer = 0;

                    Thumb.SetActive(false);
                }

                // The thumb follows the bar's right edge: its x is the bar's local x plus the
                // current width.
                Vector3 vet = Thumb.transform.localPosition;
                vet.x = Sprite_Exp.transform.localPosition.x + Sprite_Exp.width;
                Thumb.transform.localPosition = vet;
            }
        }

        public void AddBuffTemplate()
        {
            // Twenty tiles are pooled, and refreshStateTileInfo shows at most this many.
            for(int i =0 ;i<20;i++)
            {
                template_main_buff buff = Instantiate(template_buff) as template_main_buff;
                buff.transform.parent = buffParent;
                buff.transform.localPosition = Vector3.zero;
                buff.transform.localScale = Vector3.one;
                buffs.Add(buff);
            }
        }

        public void OnClickAutoGame()
        {
            // Toggles based on isAuto: a running AI is stopped, otherwise it is started, and
            // SetAutoEffect records the new state.
            if (isAuto)
            {
                PlayController.Instance.components.aiMgr.stop();
                SetAutoEffect(false);
            }
            else
            {
                PlayController.Instance.components.aiMgr.AutoGame();
                SetAutoEffect(true);
            }
        }

        public void AutoGame()
        {
            isAuto = true;
            PlayController.Instance.components.aiMgr.AutoGame();
            SetAutoEffect(true);
        }

        public void SetAutoEffect(bool Auto)
        {
            // The button fades to 0.01 alpha while auto is on. The side sprite name depends on
            // whether team_id is above 0.
            autoGame.alpha = Auto == false ? 1 : 0.01f;
            autoEffect.SetActive(Auto);
            if (GameDataManager.teamData.team_id > 0)
            {
                autoffSprite.spriteName = "组队经验加成中";
            } else
            {
                autoffSprite.spriteName = "组队有经验加成";
            }
            isAuto = Auto;
        }

        public bool isAutoFight()
        {
            return isAuto;
        }

        public void ChanegeAutoffSpriteWhenTidChanege(bool hasteam)
        {
 
            // The sprite name is swapped only while the sprite is active in the hierarchy. A
            // hidden sprite keeps its old name until SetAutoEffect sets it again.
            if (autoffSprite.gameObject.activeInHierarchy )
            {
                if (hasteam == true)
                {
                    autoffSprite.spriteName = "组队经验加成中";
                }
                else
                {
                    autoffSprite.spriteName = "组队有经验加成";
                }
            }
                                   
        }
        public void InitFirstIconClick()
        {
            for (int i = 0; i < FirstIcons.Length; i++)
            {
                // Each icon gets a 1-based index as its listener parameter, which FistIconClick
                // reads back.
                UIEventListener delegateClick = UIEventListener.Get(FirstIcons[i].gameObject);
                delegateClick.onClick = FistIconClick;
                delegateClick.parameter = (i + 1);
            }
        }

        public void FistIconClick(GameObject go)
        {
            int index = Convert.ToInt32(go.GetComponent<UIEventListener>().parameter);
            // Only index 1 has an action; clicks on other icons do nothing.
            if (index == 1)
            {
                GUIManager.CbPanel.ShowPad(true);//显示服务器共荣
            }
        }

        public void SetCbIconStatus()
        {
            int FesLenght = GUIManager.CbPanel.FesOpenStatus.Length;
            bool isFesOpen = false;

            // The icon is shown if any entry in FesOpenStatus equals 1; an empty array leaves it
            // hidden.
            for (int i = 0; i < FesLenght; i++)
            {
                if (GUIManager.CbPanel.FesOpenStatus[i] == 1)
                {
                    isFesOpen = true;
                }
            }
            FirstIcons[0].GetComponent<UISprite>().spriteName = "合服";
            FirstIcons[0].SetActive(isFesOpen);
        }

        public void OnClickVip()
        {
            // Opens the shop on toggle 3, then refreshes the VIP sprite.
            GUIManager.PadShop.SetCurrentToggle(3);
            GUIManager.PadShop.ShowPad(true);
            SetVipState(GameDataManager.vipInfoData.isVip());
        }


        public void OnClickFriend()
        {
           //第二个图标 ； 静态 （不是动态添加的图标）
            GUIManager.FriendPanel.ShowPad(true);
           
        }

        public void IconShake(int ShakeType)
        {
            // Type 1 replays the buff background tween from the start and type 2 the bag
            // background tween; any other value does nothing.
            switch (ShakeType)
            {
                case 1:
                    BuffBg.enabled = true;
                    BuffBg.ResetToBeginning();
                    BuffBg.PlayForward();
                    break;
                case 2:
                    BagBg.enabled = true;
                    BagBg.ResetToBeginning();
                    BagBg.PlayForward();
                    break;
            }
        }

        public void ShowTalkMsg(NetSocket.Request.s2c_chat_msg msg)
        {
            // Types 11 and 12 raise only a rolling tip or a middle pop tip, and never reach the
            // chat list or the horn queue.
            if (msg.tp == 11)
            {
                UIToolTipManager.Instance.ShowRollTipMessage(msg.msg, 1);
                return;
            }

            if (msg.tp == 12)
            {
                UIToolTipManager.Instance.ShowPopTipMessage(msg.msg, PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
                return;
            }

            talkList.SetActive(true);

            // Type 2 messages are queued for the horn marquee as well as shown in the chat list.
            if (msg.tp == 2)
            {
                String title =String.Empty;
                String name = String.Empty;

                // A sender id of 0 gives no name. The local player gets a fixed label, and anyone
                // else gets an underlined link carrying their name and id.
                if (msg.cid > 0)
                {
                    if (msg.cid == PlayerManager.characterInfo.cid)
                        name = "[u]내캐릭터[/u]";
                    else
                        name = "[u][url=openui_checkTip_" + msg.nm + "_" + msg.cid + "]" + msg.nm + "[/url][/u]";
                }
                var message = String.Empty;

                // Voice messages carry "yy=" followed by a length. The text after it is divided by
                // 1000 and shown with a quote mark, so "yy=4500" shows 4.
                if (msg.msg.Contains("yy="))
                {
                    string[] st = msg.msg.split("yy=");
                    message = "@ef99 "+(st[1].ToInt() / 1000) + "\"";
                }
                else
                {
                    message =msg.msg;
                }

                // The text is repeated three times with Halfblank after each copy, so one pass of
                // the marquee shows it three times.
                for (int i = 0; i < 3; i++)
                {
                    title = title + name + "：" + message + Halfblank;
                }
                HornStruct sr = new HornStruct();
                sr.str = title;
                // The entry is stamped with the server time in seconds.
                sr.time = (uint)NetSocket.Connection.cur_server_tm / 1000;
                
                hornList.Add(sr);
            }

            // The pool is built on the first displayed message. Layer 23 is set on each row and
            // all its children, and every row starts hidden.
            if (_initChat.Count == 0)
            {
                for (int i = 0; i < 10; i++)
                {
                    template_main_chat msgChat = Instantiate(template_chat) as template_main_chat;
                    msgChat.transform.parent = _talkTable.transform;
                    msgChat.transform.localPosition = Vector3.zero;
                    msgChat.transform.localScale = Vector3.one;

                    //防止nguitools set这里头像消失
                    NGUITools.SetLayer(msgChat.gameObject, 23);
                    NGUITools.SetChildLayer(msgChat.transform, 23);

                    NGUITools.SetActive(msgChat.gameObject, false);
                    _initChat.Add(msgChat);
                }
            }

            // Only the newest ten messages are kept: adding an eleventh drops the oldest.
            _mainChat.Add(msg);

            if (_mainChat.Count > 10)
            {
                _mainChat.RemoveAt(0);
            }

            // Messages map to rows in reverse, with _mainChat[i] going into row Count-1-i. With
            // three messages, rows 9, 8 and 7 hold messages 0, 1 and 2, and rows 0 to 6 are
            // hidden.
            for (int i = 0; i < _initChat.Count; i++)
            {
                if (i < _mainChat.Count)
                {

                    _initChat[_initChat.Count - i - 1].gameObject.SetActive(true);
                    _initChat[_initChat.Count - i - 1].UpdateMsg(_mainChat[i]);
                }
                else
                {
                    _initChat[_initChat.Count - i - 1].gameObject.SetActive(false);
                }
            }
            
            _talkTable.repositionNow = true;

            // Each shown message schedules closetalkicon through the app timer with a delay of
            // 30000.
            APP.Instance.timer.doOnce(30000, closetalkicon , true);
        }

        void closetalkicon()
        {
            talkList.SetActive(false);
        } 

        public bool isInCollect()
        {
            // A collect is in progress whenever collectTime is non-zero.
            if (collectTime == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public void SetCollectBar(float time, Action Do)
        {
            // A new collect is ignored while another is running. The bar starts at 0 and Update
            // fills it.
            if (collectTime == 0)
            {
                this.collectTime = time;
                this.collectLastTime = time;
                this.colletDo = Do;
                this.collectBar.value = 0;
                this.collectBar.gameObject.SetActive(true);
            }
        }
        public void StopCollect()
        {
            // Clears all collect state and hides the bar; Update also calls it after the callback
            // fires.
            this.collectTime = 0;
            this.collectLastTime = 0;
            this.colletDo = null;
            this.collectBar.value = 0;
            this.collectBar.gameObject.SetActive(false);
        }
        public void OnClickOpenChat()
        {
            GUIManager.chattingroomPanel.ShowPad(true);
        }
        void SetMissionEffFalse()
        {
            mainLine.SetActive(false);
        }

       

        public void SetTaskTrack(List<Cross.Variant> content)
        {
            // These flags start true on every call and are cleared below as task kinds are found.
            exMisType9 = true;
            exMisType10 = true;
            exMisType11 = true;
            exMisType14 = true;
            exMisType4 = true;
            exMisType7 = true;

            mainLine.SetActive(true);
            // The main-line effect shows for three seconds each time the tracker is rebuilt.
            Invoke("SetMissionEffFalse", 3);
            List<Cross.Variant> ls7 = new List<Cross.Variant>();
            List<Cross.Variant> ls12_13 = new List<Cross.Variant>();
            List<Cross.Variant> ls9 = new List<Cross.Variant>();
            List<Cross.Variant> ls10 = new List<Cross.Variant>();
            List<Cross.Variant> ls11 = new List<Cross.Variant>();
            List<Cross.Variant> ls14 = new List<Cross.Variant>();
            List<Cross.Variant> ls4 = new List<Cross.Variant>();
            List<Cross.Variant> ls_fill = new List<Cross.Variant>();
            Cross.Variant mainTask = new Cross.Variant();
            if (_taskList != null && _missionTemplate != null)
            {
                for (int i = 0; i < content.Count; i++)
                {
                    // Entries whose "wm" equals "0" are skipped entirely.
                    if (content[i].ContainsKey("wm") && (string)content[i]["wm"] == "0")
                        continue;

                    if (content[i].ContainsKey("type"))
                    {
                        // Type 2 is the main task; if several appear, the last one wins.
                        if (content[i]["type"]._int32 == 2)
                        {
                            mainTask = content[i];
                        }
                        else if (content[i]["type"]._int32 == 6)
                        {
                            // For type 6, the ExmistypeTemp value picks a bucket. Values 9, 10 and
                            // 11 keep only their first entry, 12 and 13 share one bucket, and 14
                            // keeps all entries and clears exMisType14.
                            if (content[i].ContainsKey("ExmistypeTemp") && (int)content[i]["ExmistypeTemp"] == 9)
                            {
                                if (exMisType9)
                                {
                                    ls9.Add(content[i]);
                                    exMisType9 = false;
                                }
                            }
                            else if (content[i].ContainsKey("ExmistypeTemp") && (int)content[i]["ExmistypeTemp"] == 10)
                            {
                                if (exMisType10)
                                {
                                    ls10.Add(content[i]);
                                    exMisType10 = false;
                                }
                            }
                            else if (content[i].ContainsKey("ExmistypeTemp") && (int)content[i]["ExmistypeTemp"] == 11)
                            {
                                if (exMisType11)
                                {
                                    ls11.Add(content[i]);
                                    exMisType11 = false;
                                }
                            }
                            else if (content[i].ContainsKey("ExmistypeTemp") && ((int)content[i]["ExmistypeTemp"] == 12 || (int)content[i]["ExmistypeTemp"] == 13))
                            {
                                ls12_13.Add(content[i]);
                            }
                            else if (content[i].ContainsKey("ExmistypeTemp") && content[i]["ExmistypeTemp"]._int == 14)
                            {
                                ls14.Add(content[i]);
                                exMisType14 = false;
                            }
                        }
                        else if (content[i]["type"]._int32 == 7)
                        {
                            // All type 7 and type 4 entries are kept and clear their flags.
                            // Clearing those flags later suppresses the 12/13 bucket, and a type 4
                            // entry also suppresses the clan row.
                            ls7.Add(content[i]);
                            exMisType7 = false;
                        }
                        else if (content[i]["type"]._int32 == 4)
                        {
                            ls4.Add(content[i]);
                            exMisType4 = false;
                        }
                    }
                }
                if (mainTask != null)
                {
                    if (mainTask.ContainsKey("str"))
                    {
                        // The main task always uses the first child of _taskList. Its text is
                        // split on '^' into title and description, so it needs at least one '^'.
                        missionTemplate temp = _taskList.transform.GetChild(0).GetComponent<missionTemplate>();
                        temp.gameObject.SetActive(true);
                        string[] ss = mainTask["str"]._str.Trim().Split('^');
                        temp.desc.text = ss[0];
                        temp.missiondesc.text = ss[1];
                        // Kept for OnClickMain, which extracts the link target from it.
                        tempUrl = mainTask["str"]._str.Trim();
                        temp.desc.ResizeCollider();
                        PlayerManager.characterInfo.cur_mainMission_id = mainTask["tp"]._int;

                        //如果支线任务完成 cur_mission_id 没有存值 就取本来任务的下一个数值
                        if (PlayerManager.characterInfo.cur_mission_id == 0)
                        {
                            Cross.Variant mainMisDic = new Cross.Variant();
                            mainMisDic = LoadConfigManager.svrMissionConfig.get_mis_by_line(1);
                            if (mainMisDic != null && mainMisDic.Count > 0 && mainMisDic.ContainsKey(mainTask["tp"]._int))
                            {
                                if (mainMisDic[mainTask["tp"]._int].ContainsKey("camp"))
                                {
                                    PlayerManager.characterInfo.cur_mission_id = mainMisDic[mainTask["tp"]._int]["camp"][(int)PlayerManager.characterInfo.camp]["accept"]["premis"]._int;
                                }
                                else
                                {
                                    PlayerManager.characterInfo.cur_mission_id = mainMisDic[mainTask["tp"]._int]["accept"]["premis"]._int; ;
                                }

                                LuaBindingManager.CallLuaFunction("Pad_MainUI.CheckLevelOrMission");

                            }
                        }
                    }
                }


                // A clan task row is added only when no type 4 entry arrived, the player is level
                // 48 or above, belongs to a clan and has finished fewer than 8 clan tasks. With 0
                // finished, the row links to details; otherwise it shows progress such as 3/8.
                if (ls7.Count >= 0 && exMisType4 && PlayerManager.characterInfo.level >= 48)//断层
                {
                    // GetClanTask is called before hasFinishNum is read.
                    GUIManager.ClanPanel._clanTask.GetClanTask();
                    if (PlayerManager.characterInfo._clanid != 0 &&  GUIManager.ClanPanel._clanTask.hasFinishNum < 8)//进度不满
                    {
                        string clanTaskValue = null;
                        if (GUIManager.ClanPanel._clanTask.hasFinishNum == 0)
                        {
                            clanTaskValue = (string)LoadConfigManager.clientGeneralConfig.taskColor["mainBranchColor"]["val"] + "[일일][-]" + (string)LoadConfigManager.clientGeneralConfig.taskColor["mainBranchColor"]["val"] + "길드퀘스트[-]^[url=openui_clantask][00ff00]상세내용 조회하기[-][/url]";
                        }
                        else
                        {
                            clanTaskValue = (string)LoadConfigManager.clientGeneralConfig.taskColor["mainBranchColor"]["val"] + "[일일][-]" +
                              (string)LoadConfigManager.clientGeneralConfig.taskColor["mainBranchColor"]["val"] + "길드퀘스트[-]^[url=openui_clantask]" + "[00ff00]완료：(" + GUIManager.ClanPanel._clanTask.hasFinishNum + "/8)[/url]";
                        }
                        // The row is a dictionary variant holding only a "str" key, so the display
                        // loop treats it like a server task.
                        Cross.Variant clanTask = new Cross.Variant();
                        clanTask.setToDct();
                        clanTask["str"] = clanTaskValue;
                        ls_fill.Add(clanTask);
                    }
                }
                // Final row order: type 7, then 14, then 12/13, then 4, then the clan row, then 9,
                // 10 and 11.
                if (ls14.Count > 0)
                {
                    for (int i = 0; i < ls14.Count; i++)
                    {
                        ls7.Add(ls14[i]);
                    }
                }

                // Type 12/13 tasks appear only when there is no type 14, 7 or 4 task and no clan
                // row.
                if (ls12_13.Count > 0 && exMisType14 && exMisType7 && exMisType4 && ls_fill.Count <= 0)
                {
                    for (int i = 0; i < ls12_13.Count; i++)
                    {
                        ls7.Add(ls12_13[i]);
                    }
                }

                if (ls4.Count > 0)
                {
                    for (int i = 0; i < ls4.Count; i++)
                    {
                        ls7.Add(ls4[i]);
                    }
                }
              

                if (ls_fill.Count > 0)
                {
                    for (int i = 0; i < ls_fill.Count; i++)
                    {
                        ls7.Add(ls_fill[i]);
                    }
                }
              

                if (ls9.Count > 0)
                {
                    for (int i = 0; i < ls9.Count; i++)
                    {
                        ls7.Add(ls9[i]);
                    }
                }
               
                if (ls10.Count > 0)
                {
                    for (int i = 0; i < ls10.Count; i++)
                    {
                        ls7.Add(ls10[i]);
                    }
                }

                if (ls11.Count > 0)
                {
                    for (int i = 0; i < ls11.Count; i++)
                    {
                        ls7.Add(ls11[i]);
                    }
                }       
                // Rows are pooled. The list grows until it has at least as many children as tasks,
                // and extra rows are hidden rather than destroyed.
                if (ls7.Count > 0)
                {
                    //克隆table对象
                    while (ls7.Count > BranchStoryList.childCount)
                    {
                       GameObject temp= GameObject.Instantiate(_missionTemplate) as GameObject;
                       temp.transform.gameObject.layer = 23;
                        temp.name = "mission";
                        temp.transform.parent = BranchStoryList.transform;
                        temp.transform.localScale = Vector3.one;
                    }
                    for (int i = 0; i < ls7.Count; i++)
                    {
                        var mission = ls7[i];
                        // An entry without "str" leaves its row untouched.
                        if (mission.ContainsKey("str"))
                        {
                            missionTemplate temp = BranchStoryList.GetChild(i).GetComponent<missionTemplate>();
                            
                            temp.gameObject.SetActive(true);
                            string[] ss = mission["str"]._str.Trim().Split('^');
                            temp.desc.text = ss[0];
                            temp.missiondesc.text = ss[1];
                            temp.desc.ResizeCollider();
                        }
                    }
                    for (int i = ls7.Count; i < BranchStoryList.childCount; i++)
                    {
                        BranchStoryList.GetChild(i).gameObject.SetActive(false);
                    }
                }
                else
                {
                    for (int i = 0; i < BranchStoryList.childCount; i++)
                    {
                        BranchStoryList.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }

            // After refilling, the grid repositions and the scroll resets to the top. The same
            // -121.7 collider rule used in Start is then applied immediately.
            BranchStoryList.GetComponent<UIGridAuto>().repositionNow = true;
            BranchStoryList.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
            //滑动后关闭碰撞体
            float scrollview_posy = BranchStoryList.localPosition.y;
            for (int i = 0; i < BranchStoryList.childCount; i++)
            {
                if (BranchStoryList.GetChild(i).localPosition.y + scrollview_posy < -121.7f)
                {
                    BranchStoryList.GetChild(i).FindChild("desc").GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    BranchStoryList.GetChild(i).FindChild("desc").GetComponent<BoxCollider>().enabled = true;
                }
            }
        }

        public void OnClickMain()
        {
            // The link target is the text between "[url=" and the next "]":
            // "go[url=openui_x]look[/url]" gives "openui_x". The arrow hides whenever "[url=" is
            // present, even if no closing bracket follows.
            if (tempUrl != null && tempUrl.IndexOf("[url=") > -1)
            {
                int beginNum = tempUrl.IndexOf("[url=") + 5;
                int endNum = tempUrl.IndexOf("]", beginNum);
                if (endNum > beginNum)
                {
                    string str = tempUrl.Substring(beginNum, endNum - beginNum);
                    UrlTrigger.Linkfun(str);
                }
                ShowArrow(false);
            }

            // The Lua tutorial hook runs on every click, whether or not a link was found.
            LuaBindingManager.CallLuaFunction("Pad_MainUI.TutorialSetHeadIcon", false);
        }
        public void OnPress(GameObject button, bool flag)
        {
            if (button.transform.parent.name == "mainmission")
            {
                if (mainLine != null)
                {
                }
            }
            else if (button.transform.parent.parent == BranchStoryList && mainLine != null)
            {
            }
        }

        public void OnClickTaskIcon()
        {
            GUIManager.TaskPanel.ShowPad(true, 1);
        }

        public void OnClickBuff()
        {
            // Toggles the buff window; the tiles are refreshed only when it opens.
            if (buffWindow.activeSelf)
            {
                buffWindow.SetActive(false);
            }
            else
            {
                buffWindow.SetActive(true);
                refreshStateTileInfo();
            }
        }

        public void refreshStateTileInfo()
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                template_main_buff t1 = buffs[i];
                // Self states fill the first tiles, then bless states. With 3 self and 2 bless
                // states, tiles 0 to 2 get kind 1, tiles 3 and 4 get kind 2, and the rest hide.
                // Beyond 20 states only 20 tiles show, but the count label shows the full total.
                if (i < (PlayerManager.characterInfo._selfStates.Count + PlayerManager.characterInfo._blessStates.Count))
                {
                    t1.gameObject.SetActive(true);
                    if (i < PlayerManager.characterInfo._selfStates.Count)
                    {
                        t1.UpdateBuff(1, PlayerManager.characterInfo._selfStates[i]);
                    }
                    else
                    {
                        t1.UpdateBuff(2, PlayerManager.characterInfo._blessStates[i - PlayerManager.characterInfo._selfStates.Count]);
                    }
                }
                else
                {
                    t1.gameObject.SetActive(false);
                }
            }
            buffCount.text = "X" + (PlayerManager.characterInfo._selfStates.Count + PlayerManager.characterInfo._blessStates.Count).ToString();
            buffParent.gameObject.GetComponent<UITable>().repositionNow = true;
        }

        public void OnClickPK()
        {
            // The minimum level comes from the "minpklevel" common config string, parsed with
            // int.Parse, which throws on non-numeric text.
            var minLv = int.Parse(LoadConfigManager.clientGeneralConfig.GetCommonConf("minpklevel")._str);

            if ((long)PlayerManager.characterInfo.level >= minLv)
                UIToolTipManager.ShowPK();
            else
                UIToolTipManager.Instance.ShowPopTipMessage(minLv + "레벨 후 사용가능", PopTipMsgType.SYSMSG_TYPE_MSGBOX, 0);
        }

        public void OnChangePkState()
        {
            uint pkStateNum = 0;
            if (UIPopupList.current != null)
            {
                // When the list is localized, the chosen value is localized first, so IndexOf
                // compares it in the same form as the items.
                string txt1 = !UIPopupList.current.isLocalized ? UIPopupList.current.value : Localization.Get(UIPopupList.current.value);
                pkStateNum = (uint)UIPopupList.current.items.IndexOf(txt1);
            }
            GameDataManager.generalData.SendPKState(pkStateNum, 1);
        }

        void Update()
        {
            // The background is hidden inside a level and shown elsewhere.
            if (GameDataManager.levelData.in_level)
            {
                Adbg.alpha = 0;
            }
            else
            {
                Adbg.alpha = 255;

            }
            // Alt+R reloads Lua in a fixed order: timers and cached listeners are cleared first,
            // then the bindings reload, then the module's OInit runs against the reloaded code.
            if (Input.GetKeyDown(KeyCode.R) && Input.GetKey(KeyCode.LeftAlt))
            {
                LuaTimerManager.StopAll();

                LuaHelper.RemoveAllCachedListenMessage();
                LuaBindingManager.Instance.reload();
                LuaBindingManager.CallLuaFunction(luaModelName + ".OInit");
            }

            // Alt+N forces a red-dot check.
            if (Input.GetKeyDown(KeyCode.N) && Input.GetKey(KeyCode.LeftAlt))
            {
                CheckSelfRedPoint();
            }
            // Horn marquee: x 160 means idle. When the label is idle and something is queued, the
            // first text is taken and the label moved to 159, which starts the leftward drift
            // below.
            if (hornLabel.transform.localPosition.x == 160 && hornList.Count > 0)
            {
                hornBox.SetActive(true);
                string str = hornList[0].str;
                hornLabel.SetText(str);
                hornList.RemoveAt(0);
                hornLabel.transform.localPosition = new Vector3(159, 95, 0);
            }
            // Each frame the label moves left by step until it is more than its own width past 0.
            // It then parks at 160 and the box hides.
            if (hornLabel.transform.localPosition.x < 160)
            {
                hornLabel.transform.localPosition -= step;
            }

            if (hornLabel.transform.localPosition.x < -hornLabel.width)
            {
                hornLabel.transform.localPosition = new Vector3(160, 95, 0);
                hornBox.SetActive(false);
            }
            // Collect progress is elapsed time over total: a total of 3 with 1.5 left gives 0.5.
            if (collectTime > 0)
            {
                this.collectTime -= Time.deltaTime;
                this.collectBar.value = (collectLastTime - collectTime) / collectLastTime;
                if (collectTime <= 0)
                {
                    // When the countdown ends, the callback runs and the collect is cleared. If a
                    // type 3 special mission matches the current mission, a particle then plays on
                    // the player, at most once.
                    if (this.colletDo != null)
                    {
                        this.colletDo();
                        StopCollect();

                        foreach (SpecialMissionData data in SystemManager.database.SpecialMissionDatas)
                        {
                            if (data.Type == 3)//NPC采集
                            {
                                if (PlayerManager.characterInfo.cur_mission_id == data.MissionId)
                                {
                                    GameManager.particle.PlayParticleWithNameEx("yanhua", PlayController.Instance.transform, 0, Vector3.zero, Vector3.zero);
                                    break;
                                }
                            }
                        }
                    }

                    // collectTime is also zeroed when there was no callback, so isInCollect turns
                    // false.
                    collectTime = 0;
                }
            }
            // Below level 50, while the mount timer is 0 or more, this ticks once every timertick
            // seconds. Each tick shows the time left, lowers the counter by one, and every
            // eleventh tick saves it. The early return skips only this block, because it is the
            // last step of Update.
            if (ridestimer >=0 &&PlayerManager.characterInfo.level < 50)
            {
                if (timer > Time.time) return;
                timer = Time.time + timertick;
                if (UIToolTipManager.Instance != null)
                {
                    UIToolTipManager.Instance.SetTipSprite2(true, UIUtility.get_time((uint)ridestimer, true).ToString());
                }
                ridestimer--;
                _timer++;
                if (_timer > 10)
                {
                    _timer = 0;
                    reinitTipTimer(ridestimer);
                }

            }
            else if (UIToolTipManager.Instance != null && UIToolTipManager.Instance.GetTipSpite2State())
            {
                // Otherwise the tip is hidden if it was showing.
                UIToolTipManager.Instance.SetTipSprite2(false, String.Empty);
            }
        }

        /// <summary>
        /// 坐骑托管时间
        /// </summary>
        public void setRidertimer()
        {
            // Reloads the mount time from the same PlayerPrefs key that Start reads.
            ridestimer = PlayerPrefs.GetInt(PlayerManager.characterInfo.cid + "_320");
    }
        /// <summary>
        ///重置坐骑托管时间
        /// </summary>
        /// <param name="_timer"></param>
        void reinitTipTimer(int _timer)
        {
            // Saves under the key that Start and setRidertimer read.
            PlayerPrefs.SetInt(PlayerManager.characterInfo.cid + "_320", _timer);
        }

        /// <summary>
        /// Time.time at which the next mount tick may run.
        /// </summary>
        float timer = 0f;

        /// <summary>
        /// Ticks since the last save; reaching 11 triggers reinitTipTimer and resets this to 0.
        /// </summary>
        int _timer = 0;
        public void SetMoveFinished(GameObject go, bool isUp)
        {
            // Objects without a SpringPanel are ignored. Otherwise the finish callback is
            // replaced, so only the latest call's Lua function runs.
            var comMove = go.GetComponent<SpringPanel>();
            if (comMove == null)
                return;

            // isUp true calls AllIconMoveDownOver, and false calls AllIconMoveUpOver.
            if (isUp)
            {
                comMove.onFinished = () =>
                {
                    LuaBindingManager.CallLuaFunction("Pad_MainUI.AllIconMoveDownOver");
                };
            }
            else
            {
                comMove.onFinished = () =>
                {
                    LuaBindingManager.CallLuaFunction("Pad_MainUI.AllIconMoveUpOver");
                };
            }
        }

        private bool taskonclick = true;
        private bool teamonclick = true;

        public void OnClickTask()
        {
            // Opens the task panel only if it is not already showing.
            if (GUIManager.TaskPanel.IsShow() == false)
            {
                GUIManager.TaskPanel.ShowPad(true);
                taskonclick = false;
            }
        }

        public void OnClickTeam()
        {
            if (GUIManager.Teampanel.IsShow() == false)
            {
                GUIManager.Teampanel.ShowPad(true, 1);
                teamonclick = false;
            }
        }

        public void HideMainUI()
        {
            // Hides the task track, every needHideUI entry and IconAll. ShowMainUI reverses this
            // and also shows FirstIcon.
            _taskTrack.SetActive(false);
            for (int i = 0; i < needHideUI.Length; i++)
            {
                needHideUI[i].SetActive(false);
            }
            IconAll.SetActive(false);
          
        }

        public void ShowMainUI()
        {
            // Re-enables the task toggle collider that ShowMainTrackUI turns off.
            tasktog.GetComponent<BoxCollider>().enabled = true;
            _taskTrack.SetActive(true);
            FirstIcon.SetActive(true);
            for (int i = 0; i < needHideUI.Length; i++)
            {
                needHideUI[i].SetActive(true);
            }
            IconAll.SetActive(true);
           
        }


        public void ShowMainTrackUI()
        {
            // Switches to the team toggle and informs Lua. It then locks the task toggle and hides
            // both icon groups while keeping the track visible.
            teamtog.Set(true);
            LuaBindingManager.CallLuaFunction("Pad_MainUI.changetasktog");
            tasktog.GetComponent<BoxCollider>().enabled = false;
            _taskTrack.SetActive(true);
            FirstIcon.SetActive(false);
            IconAll.SetActive(false);
        }

        /// <summary>
        /// The head dot is on when any of skillRed, ComposeRed, CloakRed, WuxunRed, XunshouRed,
        /// ClanRed, MailRed or FriendRed is true. The remaining flags drive only their own dots.
        /// </summary>
        private bool skillRed = false;
        private bool CloakRed = false;
        private bool ComposeRed = false;
        private bool WuxunRed = false;
        private bool XunshouRed = false;
        private bool ClanRed = false;
        private bool MailRed = false;
        private bool FriendRed = false;
        private bool WelfareRed = false;
        private bool ActiveRed = false;
        private bool BattleRandRed = false;
        private bool NewActiveRed = false;
        private bool ChargeBackRed = false;
        private bool FirstPayRed = false;
        private bool MarryRed = false;
        /// <summary>
        /// Blocks repeat checks for two seconds after each full run.
        /// </summary>
        bool isNeedCheck;
        /// <summary>
        /// Makes the challenge-player request go out only on the first full check.
        /// </summary>
        private bool isAsked;

        void SetCheckFalse()
        {
            isNeedCheck = false;
        }

        public void CheckSelfRedPoint()   //3秒之后调用
        {
            // Returns at once during the two-second window or when there is no loading object.
            // While the loading screen is active, the check retries every second.
            if (isNeedCheck || SystemManager.Loading==null)
            {
                return;
            }
            if (SystemManager.Loading.gameObject.activeSelf)
            {
                Invoke("CheckSelfRedPoint", 1f);
                return;
            }
            isNeedCheck = true;
            Invoke("SetCheckFalse", 2f);

            skillRed = GUIManager.SkillPanel.CheckRedPoint();
            CloakRed = GUIManager.PadCloak.CheckRedPoint();
            ComposeRed = GUIManager.ComposePanel.CheckRedPoint();
            WuxunRed = GUIManager.WuxunPanel.CheckRedPoint();
            XunshouRed = GUIManager.padXunshou.CheckRedPoint();

            // Each dot is set only when its parent is active, so hidden buttons keep their
            // previous dot state.
            if (SelfRedPoint[0].transform.parent.gameObject.activeSelf)
            {
                SelfRedPoint[0].SetActive(skillRed);
            }
            if (SelfRedPoint[1].transform.parent.gameObject.activeSelf)
            {
                SelfRedPoint[1].SetActive(CloakRed);
            }
            if (SelfRedPoint[2].transform.parent.gameObject.activeSelf)
            {
                SelfRedPoint[2].SetActive(ComposeRed);
            }
            if (SelfRedPoint[3].transform.parent.gameObject.activeSelf)
            {
                SelfRedPoint[3].SetActive(WuxunRed);
            }
            if (SelfRedPoint[4].transform.parent.gameObject.activeSelf)
            {
                SelfRedPoint[4].SetActive(XunshouRed);
            }
            if (SelfRedPoint[5].transform.parent.gameObject.activeSelf)
            {
                SelfRedPoint[5].SetActive(GUIManager.GetTreasure.CheckRedPoint());
            }
            // The marriage flag is checked only for characters with a marriage id above 0.
            if (PlayerManager.characterInfo.marryid > 0)
            {
                MarryRed = GUIManager.MarryPanel.CheckRedPoint();
            }
            // Each ask helper clears its dot through RedBack before sending its request.
            askClanRed();
            askWelfareRed();
            askNineTowerAndCopyMap();

            askFirstBuy();

            askChargeBack();

            if (!isAsked)
            {
                GameDataManager.activityData.sendGetchallengePlayerMsg(4, 0, 0);
            }
            isAsked = true;
        }

        private void askChargeBack()
        {
            LuaBindingManager.CallLuaFunction("Pad_FestivalActive.CheckRedPoint");
        }
        //-------计算显示红点次数，只在接受值时调用，避免每帧多次请求
        void SetHeadRed()
        {
            HeadRed.SetActive(skillRed || ComposeRed || CloakRed || WuxunRed || XunshouRed || ClanRed || MailRed ||
                            FriendRed);
        }

        private void askClanRed()
        {
            // The clan request goes out only when the player has a clan.
            RedBack(false, 1);
            if (PlayerManager.characterInfo._clanid > 0)
            {
                GameDataManager.clanData.get_clan_reqs();
            }
        }


        private void askNineTowerAndCopyMap()
        {
            // Dot 6 is cleared and the copy map checks run for 0 and 1. The dot is then turned on
            // when the level mission data shows reset_cnt or can_buy_reset_cnt above 0.
            RedBack(false, 6);
            GUIManager.pad_CopyMap.CheckRedPoint(0);
            GUIManager.pad_CopyMap.CheckRedPoint(1);

            var _lvMisData = GameDataManager.levelData.get_lvlmis_data();
            if (_lvMisData != null)
            {
                if (_lvMisData.reset_cnt > 0 || _lvMisData.can_buy_reset_cnt > 0)
                {
                    RedBack(true, 6);
                }
            }
        }

        private void askFirstBuy()
        {
            // Dot 8 follows whether getTcyb returns more than 0.
            if (GameDataManager.cardData.getTcyb() > 0)
            {
                RedBack(true, 8);
            }
            else
            {
                RedBack(false, 8);
            }
        }

        public void ChangePk(int state)
        {
            // Values 0 to 4 pick one of five mode labels. Any other value leaves the label
            // unchanged, but the label is still passed to the chooser.
            if (state == 0)
            {
                pkstate.text = "평화";
            }
            else if (state == 1)
            {
                pkstate.text = "전체";
            }
            else if (state == 2)
            {
                pkstate.text = "파티";
            }
            else if (state == 3)
            {
                pkstate.text = "길드";
            }
            else if (state == 4)
            {
                pkstate.text = "연맹";
            }
            // The chooser's list shows the mode too, so that each other mode is a change it sends.
            UIToolTipManager.Instance.ToolChangePk.GetComponentInChildren<UIPopupList>(true).Set(pkstate.text, false);
        }

        private void askWelfareRed()
        {
            // Clears dot 4, then sends four requests.
            RedBack(false, 4);
            GameDataManager.awardData.SendGetAwardInfo();
            GameDataManager.dmissionData.GetDmis();
            GameDataManager.olAwardData.GetChaOLTm();
            GameDataManager.olAwardData.GetUndoExp();
        }
      
        /// <summary>
        /// Set by the first NeedShowMail(false) call, so later non-new calls do not show the mail
        /// tip again.
        /// </summary>
        private bool isFirst;

        public void ShowUIRemind()
        {
            Dictionary<int, int> newServerTags = GameDataManager.newActivityData.cntKfCanGets;

            int count = 0;
            // Reads keys 0 through Count-1, so newServerTags must hold exactly those keys. Each
            // value is sent to Lua and added to the total.
            for (int i = 0; i < newServerTags.Count; i++)
            {
                LuaBindingManager.CallLuaFunction("Pad_NewServerActive.SetSevenDayTips", i, newServerTags[i]);
                count = count + newServerTags[i];
            }

            int chargeTips = 0;
            for (int i = 0; i < GameDataManager.lguiNewKfActivityData.ChargeBackRedTips.Length; i++)
            {
                LuaBindingManager.CallLuaFunction("Pad_NewServerActive.SetChargeTips", i, GameDataManager.lguiNewKfActivityData.ChargeBackRedTips[i]);
                chargeTips+=  GameDataManager.lguiNewKfActivityData.ChargeBackRedTips[i];
            }

            LuaBindingManager.CallLuaFunction("Pad_NewServerActive.SetRedTips");

            // Dot type 7 turns on when the new-server total is above 0, and type 9 when the
            // charge-back sum is; both share MessageRedPoint[3].
            if (count > 0)
            {
                RedBack(true, 7);
            }
            else
            {
                RedBack(false, 7);
            }

            if (chargeTips > 0)
            {
                RedBack(true, 9);
            }
            else
            {
                RedBack(false, 9);
            }

            Dictionary<int, int> festivalTags = GameDataManager.newActivityData.cntHfCanGets;
            // Festival tag 6 has its own check. Any other tag t sets table t+1 with its count.
            foreach (var tag in festivalTags.Keys)
            {
                if (tag == 6)
                {
                    GUIManager.CbPanel.CheckConten7Red();
                }
                else
                {
                    GUIManager.CbPanel.SetRedTable(tag + 1, festivalTags[tag]);
                }
            }
        }

        public void RedBack(bool isRed, int redType)
        {
            // Each type sets its flag and dot, and SetHeadRed always runs afterward. Types 10 to
            // 13 have no flag and never affect the head dot.
            switch (redType)
            {
                case 1:
                    // The clan dot never shows below level 44. At 44 or above, it shows when isRed
                    // is true or clanawd is not 1.
                    if (PlayerManager.characterInfo.level < 44)//低等级不显示
                    {
                        ClanRed = false;
                    }
                    else
                    {
                       ClanRed = isRed;
                       if (ClanRed == false && PlayerManager.characterInfo.clanawd != 1)
                       {
                           ClanRed = true;
                       }
                    }
                    MessageRedPoint[5].SetActive(ClanRed);
                    break;
                case 2:
                    MailRed = isRed;
                    MessageRedPoint[6].SetActive(MailRed);
                    break;
                case 3:
                    FriendRed = isRed;
                    break;
                case 4:
                    WelfareRed = isRed;
                    MessageRedPoint[0].SetActive(WelfareRed);
                    break;
                case 5:
                    ActiveRed = isRed;
                    MessageRedPoint[1].SetActive(ActiveRed);
                    break;
                case 6:
                    BattleRandRed = isRed;
                    MessageRedPoint[2].SetActive(BattleRandRed);
                    break;
                case 7:
                    NewActiveRed = isRed;
                    // Types 7 and 9 share dot 3, which shows when either flag is set.
                    MessageRedPoint[3].SetActive(NewActiveRed || ChargeBackRed);
                    break;
                case 8:
                    FirstPayRed = isRed;
                    MessageRedPoint[4].SetActive(FirstPayRed);
                    break;
                case 9:
                    ChargeBackRed = isRed;
                    MessageRedPoint[3].SetActive(NewActiveRed || ChargeBackRed);
                    break;
                case 10://野外是否快捷挂机画线
                    MessageRedPoint[7].SetActive(isRed);
                    break;
                case 11://面板设置提示红点
                    MessageRedPoint[8].SetActive(isRed);
                    break;
                case 12://商店按钮红点
                    MessageRedPoint[9].SetActive(isRed);
                    break;
                case 13://屌丝按钮红点
                    MessageRedPoint[10].SetActive(isRed);
                    break;
            }
            SetHeadRed();
        }

        public UIGrid BottomTipList;
        public GameObject[] BottomTips;

        public void ShowBottomTip(int index, bool isshow)
        {
            // Indexes 0 to 8 are accepted, one for each tip click handler below. Larger indexes
            // are ignored, but the grid is still repositioned.
            if (BottomTips != null && index <= 8)
            {
                if (isshow == true)
                {
                    BottomTips[index].SetActive(true);
                }
                else
                {
                    BottomTips[index].SetActive(false);

                }
            }
            BottomTipList.repositionNow = true;
        }

        public void NeedShowMail(bool isNew = false)
        {
            // A new mail always shows the tip.
            if (isNew)
            {
                ShowBottomTip(0, true);
            }
            else
            {
                if (!isFirst)
                {
                    ShowBottomTip(0, true);
                }
                isFirst = true;
            }
        }

        public void OnClickMail()
        {
            // Each tip handler performs its action and then hides its own tip index.
            GUIManager.MailPanel.ShowPad(true);
            ShowBottomTip(0, false);
        }

        public void OnClickRide()
        {
            ShowBottomTip(1, false);
        }

        public void OnClickPanda()
        {
            GUIManager.PadShop.ShowPad(true);
            ShowBottomTip(2, false);
        }

        public void OnClickTipTeam()
        {
            //暂时显示队伍列表存储天魔令状态列表
            GameDataManager.teamData.ShowInviteTip();
            ShowBottomTip(3, false);
        }

        public void OnClickTipFriend()
        {
            ShowBottomTip(4, false);
        }

        public void OnClickWing()
        {
            GUIManager.ExperiencePanel.notifyCloakTimeOutCallback();
            ShowBottomTip(5, false);
        }

        public void OnClickAttTeam()
        {
            GameDataManager.teamData.Add_join_req();
            ShowBottomTip(6, false);
        }

        public void OnClickVipTip()
        {
            GUIManager.PadShop.SetCurrentToggle(3);
            GUIManager.PadShop.ShowPad(true);
            ShowBottomTip(7, false);
        }

        public void OnClickMarryTip()
        {
            GUIManager.MarryPanel._toDivorce.OpenDivorceSelect();
            ShowBottomTip(8, false);
        }

        public GameObject[] HidePart;

        public void HideMainUIPart(int type, bool show)
        {
            // Only type 1 is handled: every HidePart entry is set to the opposite of show.
            switch (type)
            {
                case 1:
                    for (int i = 0; i < HidePart.Length; i++)
                    {
                        HidePart[i].SetActive(!show);
                    }
                    break;
            }
        }

        public void ShowArrow(bool isShow)
        {
            // The arrow is forced off from level 45 on.
            if (PlayerManager.characterInfo.level < 45)
            {
                MainArrow.SetActive(isShow);
            }
            else
            {
                MainArrow.SetActive(false);
            }
        }
        public void ShowMissionDoneEffect()
        {
            MissionDoneEffect.gameObject.SetActive(true);
            MissionDoneEffect.ResetToBeginning();
            MissionDoneEffect.PlayForward();

            MissionDoneEffect1.gameObject.SetActive(true);
            MissionDoneEffect1.ResetToBeginning();
            MissionDoneEffect1.Play();
            // Both effects restart from the beginning and are hidden one second later by
            // MissionEffectOver.
            Invoke("MissionEffectOver", 1f);
        }

        private void MissionEffectOver()
        {
            MissionDoneEffect.gameObject.SetActive(false);
            MissionDoneEffect1.gameObject.SetActive(false);
        }

        public template_main_team[] hasTeamList;
        public GameObject template_main_team;
        public GameObject noTeam;
        public GameObject hasTeam;
        public GameObject arrBtnGo;   //点击按钮界面
        public GameObject[] ArrButton;   //点击按钮界面

        /// <summary>
        /// CurrentInfo is the row last selected and is used by every arrow button handler;
        /// CurrentGenShuiInfo is the row being followed.
        /// </summary>
        private template_main_team CurrentInfo;
        private template_main_team CurrentGenShuiInfo;

        /// <summary>
        /// 设置队伍信息列表
        /// </summary>
        public void set_Team_reqs(List<team_teammate> teamJoins)
        {
            // All rows are cleared first, then the sorted list fills rows from the top, so
            // teamJoins must not be longer than hasTeamList. Row 0 is marked leader after sorting.
            for (int i = 0; i < hasTeamList.Length; i++)
            {
                hasTeamList[i].SetPlayerData(null);
            }
            SotrTeamList(teamJoins);
            for (int i = 0; i < teamJoins.Count; i++)
            {
                hasTeamList[i].SetPlayerData(teamJoins[i]);
                // The click handler is attached only once per row.
                if(hasTeamList[i].ActionOnClick == null)
                {
                    hasTeamList[i].ActionOnClick = this.OnClickItemInfo;
                }
                hasTeamList[i].SetSelectbg(false);
                if (i == 0)
                {
                    hasTeamList[i].SetTeamLeader();
                }
            }
        }

        private void OnClickItemInfo(template_main_team item)//选择条目
        {
            // Clicking a row whose buttons are showing closes them. Otherwise the row becomes
            // CurrentInfo, its buttons are set, and it alone is highlighted.
            if (item.isShowArrBtn == true)
            {
                item.SetSelectbg(false);
                arrBtnGo.SetActive(false);
                return;
            }
            CurrentInfo = item;

            _setArrButtonState(item);

            arrBtnGo.SetActive(true);
            for (int i = 0; i < hasTeamList.Length; i++)
            {
                hasTeamList[i].SetSelectbg(false);
            }
            item.SetSelectbg(true);
        }

        public void refresh_teamRemotePlayerData(NetSocket.Request.s2c_member_att_change data)
        {
            for (int i = 0; i < hasTeamList.Length; i++)
            {
                // The change is passed to every row.
                hasTeamList[i]._setRemotePlayerData(data);
            }
        }
        private void _setArrButtonState(template_main_team item)
        {
            //ArrButton[0] 跟随  1 喊话   2 传送    3 移交队长    4 清理  5 离开   6 取消跟随
            if (PlayerManager.characterInfo.cid == GameDataManager.teamData.team_leader)
            {
                // A leader sees buttons 0 to 3, while a non-leader viewing another member sees
                // only 0 and 1.
                ArrButton[0].SetActive(true);
                ArrButton[1].SetActive(true);
                ArrButton[2].SetActive(true);
                ArrButton[3].SetActive(true);
                ArrButton[4].SetActive(false);
                ArrButton[5].SetActive(false);
            }
            else if (PlayerManager.characterInfo.cid != item.data.cid)
            {
                ArrButton[0].SetActive(true);
                ArrButton[1].SetActive(true);
                ArrButton[2].SetActive(false);
                ArrButton[3].SetActive(false);
                ArrButton[4].SetActive(false);
                ArrButton[5].SetActive(false);
            }

            // Viewing oneself overrides both cases: only buttons 4 and 5 show.
            if (PlayerManager.characterInfo.cid == item.data.cid)
            {
                ArrButton[0].SetActive(false);
                ArrButton[1].SetActive(false);
                ArrButton[2].SetActive(false);
                ArrButton[3].SetActive(false);
                ArrButton[4].SetActive(true);
                ArrButton[5].SetActive(true);
            }
            // Button 6 replaces button 0 when the player is already following this member, meaning
            // the follow id is non-zero and equals the member's iid. Otherwise button 0 shows for
            // others and hides for oneself.
            uint iid = RemotePlayerManager.Instance.get_iid_by_cid(item.data.cid);
            if (RemotePlayerManager.Instance.GetFollowId() != 0 && RemotePlayerManager.Instance.GetFollowId() == iid)
            {
                ArrButton[6].SetActive(true);
                ArrButton[0].SetActive(false);
            }
            else
            {
                ArrButton[6].SetActive(false);
                if (PlayerManager.characterInfo.cid == item.data.cid)
                {
                    ArrButton[0].SetActive(false);
                }
                else
                {
                    ArrButton[0].SetActive(true);
                }
            }
        }

        /// <summary>
        /// 取消跟随
        /// </summary>
        public void OnClickArrbtnQuxiao()
        {
            QuXiaoGenSui();
            arrBtnGo.SetActive(false);
        }

        /// <summary>
        /// 跟随
        /// </summary>
        public void OnClickArrbtnGensui()
        {
            uint iid = RemotePlayerManager.Instance.get_iid_by_cid(CurrentInfo.data.cid);
            // iid 0 means the member has no local instance, so a dialog offers a transfer instead
            // of following.
            if (iid == 0)//传送
            {
                UIToolTipManager.Instance.ShowDialogTip("파티원이 너무 멀리있습니다,파티원 근처로 이동하시겠습니까？",
                                                        _yesGen,
                                                        null,
                                                        true,
                                                        "확인",
                                                        "취소");

            }
            else
            {
                _genSui(iid);
            }
        }
  
        private bool isGenSui = false;
        private bool isChuanSong = false;

        private void _yesGen()
        {
                // Confirming marks a transfer as pending and sends it; SetChuanAndGen acts on the
                // reply.
                isChuanSong = true;
                SendMsgChuanSong();
                arrBtnGo.SetActive(false);
        }


        public void QuXiaoGenSui()
        {
            // Acts only while following: clears the follow target, the row mark, the indicator and
            // both selections.
            if (isGenSui == true)
            {
                RemotePlayerManager.Instance.SetFollowTarget(0);
                if (CurrentGenShuiInfo != null)
                {
                    CurrentGenShuiInfo.SetGenSui(false);
                }
                genzhanzhong.SetActive(false);
                CurrentGenShuiInfo = null;
                CurrentInfo = null;

            }
        }
        private void _genSui(uint iid)
        {

            // Clears every row's follow mark before marking the selected one, so only one row
            // shows it.
            for (int i = 0; i < hasTeamList.Length; i++)
            {
                hasTeamList[i].SetGenSui(false);
            }
            CurrentGenShuiInfo = CurrentInfo;
            CurrentGenShuiInfo.SetGenSui(true);
            genzhanzhong.SetActive(true);
            isGenSui = true;




            RemotePlayerManager.Instance.SetFollowTarget(iid);
            arrBtnGo.SetActive(false);

        }
        /// <summary>
        /// 传送
        /// </summary>
        public void OnClickArrbtnChuansong()
        {
            isChuanSong = true;
            SendMsgChuanSong();
            arrBtnGo.SetActive(false);
        }
        private void SendMsgChuanSong()
        {
            // Uses the cid of CurrentInfo, so a row must already be selected.
            GameDataManager.teamData.msg_set_chuansong(CurrentInfo.data.cid);
        }

        public void SetChuanAndGen(NetSocket.Request.s2c_create_team_res msg)
        {
            // Runs only while a transfer is pending. The player moves when the target map's camp
            // is 0 or matches the player's camp, with coordinates scaled by 0.01, so x 12345
            // becomes 123. Otherwise an error tip shows.
            if (isChuanSong == true)
            {
                if (_mapCamp(msg.map_id) == 0 || (_mapCamp(msg.map_id) == PlayerManager.characterInfo.camp))
                {
                        isChuanSong = false;
                    AImgr.goto_map(msg.map_id, (uint)(msg.x*0.01), (uint)(msg.y*0.01), true, null);
                }
                else
                {
                    UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("ServerErrorCode", "-1219"), PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
                }
            }
        }

        private uint _mapCamp(uint mapid)
        {
            // Returns the map's "camp" value from config, or 0 when the entry has none.
            var _camp = LoadConfigManager.svrGeneralConfig.get_entermaplvl(mapid);
            if (_camp.ContainsKey("camp"))
            {
                var _campval = _camp["camp"]._uint;
                return _campval;
            }
            return 0;
        }
        /// <summary>
        /// 移交
        /// </summary>
        public void OnClickArrbtnYijiao()
        {
            // A confirmation dialog; _yes then hands leadership to CurrentInfo's member.
            UIToolTipManager.Instance.ShowDialogTip("파티장을 위임하시겠습니까 [ffff00]" + CurrentInfo.data.name + "[-]？",
                _yes,
                null,
                true,
                "확인",
                "취소");


        }
        private void _yes()
        {
            arrBtnGo.SetActive(false);
            GameDataManager.teamData.change_team_leader(CurrentInfo.data.cid);
            UIToolTipManager.Instance.SetToolTipsHide();
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
        }

        public void OnClickArrbtnQingli()
        {
            // A confirmation dialog; _kickyes then removes CurrentInfo's member from the team.
            UIToolTipManager.Instance.ShowDialogTip("[ffff00]" + CurrentInfo.data.name + "[-] 를 강퇴하시겠습니까?",
                _kickyes,
                null,
                true,
                "확인",
                "취소");

        }
        private void _kickyes()
        {
            arrBtnGo.SetActive(false);
            GameDataManager.teamData.kick_team_member(CurrentInfo.data.cid);
            UIToolTipManager.Instance.SetToolTipsHide();
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
        }

        public void OnClickArrbtnFasong()
        {
            MapInfoConfig tempConfig = SystemManager.database.GetMapInfo((int)PlayerManager.characterInfo.map_id);
            // Sends the map name with the player's x and z, cast to integers, to chat channel 3.
            String str = "[00ff00]<" + tempConfig.name + "(" + (int)PlayController.Instance.GetReadyBc().CacheTrans.position.x + "," + (int)PlayController.Instance.GetReadyBc().CacheTrans.position.z + ")>[-]현재위치";
            GameDataManager.chatData.chat_msg(3, str, 0);
            arrBtnGo.SetActive(false);

        }

        public void OnClickArrbtnLikai()
        {
            // A confirmation dialog; _yesLeave then leaves the team.
            UIToolTipManager.Instance.ShowDialogTip("파티를 나가시겠습니까？",
                _yesLeave,
                null,
                true,
                "확인",
                "취소");
        }
        private void _yesLeave()
        {
            arrBtnGo.SetActive(false);
            GameDataManager.teamData.leave_team();
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
        }

        /// <summary>
        /// 切换任务
        /// </summary>
        public void OnClickToggleTask()
        {
            arrBtnGo.SetActive(false);
        }

        void SotrTeamList(List<team_teammate> TempList)
        {
            // Gives each member a sort key: the leader 0, members before the leader i+1, and
            // members after the leader i. For [A, B, L, C] with L as leader this yields 1, 2, 0,
            // 3, so the sorted order is L, A, B, C.
            if (TempList != null && TempList.Count > 0)
            {
                bool bit = false;
                for (int i = 0; i < TempList.Count; i++)
                {
                    var item = TempList[i];
                    if (item.idx > 0)
                    {
                        item.idx = 0;
                    }
                    if (GameDataManager.teamData.team_leader == item.cid)
                    {
                        bit = true;
                    } else if (bit == true)
                    {
                        item.idx = i;
                    }
                    else
                    {
                        item.idx = i + 1;
                    }
                }
            }

            TempList.Sort(
                       delegate(team_teammate a, team_teammate b)
                       {
                           return a.idx.CompareTo(b.idx);
                       }
                   );
        }

        /// <summary>
        /// 队伍列表
        /// </summary>
        public void OnClickTeamBtnWithoutLUA()
        {
            // A team_id of 0 or less shows the no-team view.
            if (GameDataManager.teamData.team_id <= 0)
            {
                hasTeam.SetActive(false);
                noTeam.SetActive(true);
            }
            else
            {
                hasTeam.SetActive(true);
                noTeam.SetActive(false);
            }
        }

        /// <summary>
        /// 坐骑
        /// </summary>
        public void OnClickRideUPorDown()
        {
            // Below level 29 a tip is shown and the mount toggle below does not run.
            if (PlayerManager.characterInfo.level < 29)
            {
                UIToolTipManager.Instance.ShowPopTipMessage("탈것기능은  29레벨에 개방됩니다. ", PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0);
                return;

            }

            // Dismounts when the ready state is Mount; otherwise mounts.
            if (PlayController.Instance.readyState == eReadyState.Mount)//坐骑下马
            {
                PlayController.Instance.HideMount();

            }
            else  //上马
            {
                PlayController.Instance.ShowMount();
            }
        }

        public void SetFsvJoyState(bool IsShow)
        {
            if (IsShow)
            {
                NGUITools.SetActive(FsvJoy, true);
            }
            else
            {
                NGUITools.SetActive(FsvJoy, false);
            }
        }

        public GameObject otherPlayerHead;
        public UISprite otherPlayerHeadSp;
        public UILabel otherPlayerName;
        public UILabel otherPlayerHp;
        public UILabel otherLvl;
        public UISprite otherCamp;
        public void ShowOtherPlayerHead(bool active, RemotePlayerInfo ro = null)
        {
            // Visibility is set first. Showing also refreshes the boss bar when the boss head is
            // active, and a null ro stops the method there.
            otherPlayerHead.SetActive(active);
            if (active == true && bossHead.activeSelf)
            {
                Nordarix.Health.UpdateBossBlood(Nordarix.Health.CurrentBossBloodGuid, true, null, null, 0, 0);
            }
            if (ro == null)
            {
                return;
            }

            // The sprite is built from career, sex and camp, as on the player's own portrait. Camp
            // 0 then overrides it with the sex-only sprite and the neutral camp icon. The HP fill
            // is hp divided by max_hp.
            var headImage = "head_"+ro.carr+"_"+ro.sex+"_"+ro.camp;
              
            otherPlayerHeadSp.spriteName = headImage;
            otherPlayerName.text = ro.name;
            otherPlayerHp.text = ro.hp + "/" + ro.max_hp;
            hpSpirt.fillAmount =(float)ro.hp/(float)ro.max_hp;
            otherLvl.text = ro.level.ToString();
            otherCamp.spriteName = ro.camp!=1?"邪1":"正1";

            if (ro.camp == 0)
            {
                otherPlayerHeadSp.spriteName = "head_" + ro.sex;
                otherCamp.spriteName = "中立";
            }
        }

        public void OnClickOtherHead()
        {
            GUIManager.TradPanel.ShowPanel(true, trade_panel_type.SeeTip);
        }

        public void JoinTeam(bool join)
        {
            // With join true and the track visible, the team toggle is selected; in every other
            // case the task toggle is. Lua is informed either way.
            if (join && this._taskTrack.activeSelf)
            {
                teamtog.Set(true);
                LuaBindingManager.CallLuaFunction("Pad_MainUI.changetasktog");
            }
            else
            {
                tasktog.Set(true);
                LuaBindingManager.CallLuaFunction("Pad_MainUI.changetasktog");
            }
        }

        public GameObject bossHead;

        public UISprite hpSpirt;

        public void OnClickWantoStronger()
        {
            GUIManager.pad_GetStronger.ShowPad(true);
        }


        public GameObject getStrongerObj;

        public void JudgeOpenStrongerFunc()
        {            
        }

        public void SetVipState(bool isVip)
        {
            // A non-VIP player shows "vip2", and a VIP shows "vip".
            VipSprite.spriteName = !isVip ? "vip2" : "vip";
        }
    }

}
