/*
 * A tabbed event panel with eight sections: FesOpenStatus decides which left-hand buttons appear,
 * and FestivalClick swaps the visible content panel and then either asks the server for data or
 * renders from local config. Server replies come back through InitFestivalContent,
 * InitDayContent23 and InitConten6, which fill labels, reward slots and claim buttons from config
 * tables and from the reply's state flags. The claim and compose handlers send a request and then,
 * after a delay, ask again for the same tab's data so the view redraws. Red-dot badges are kept in
 * redTable and set through SetRedTable, which also pushes one combined badge to the main panel.
 * Textures are loaded on demand, remembered, and unloaded when the panel is disabled; the
 * wish-compose tab keeps a per-recipe use counter in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cross;
using Mogo.Game;
using Mogo.Util;
using LitJson;
using System.Text;

public class Pad_CbAcitve : PadBase
{
    /*center*/
    public int[] FesOpenStatus = new int[8];
    /// <summary>
    /// Badge state per tab, one slot per left button, holding only 0 or 1. It is addressed 1-based
    /// through SetRedTable, so slot 0 belongs to tab index 0. FesOpenStatus above uses the same
    /// 0..7 tab order and holds 1 for an open tab.
    /// </summary>
    private int[] redTable = new int[8];
    /// <summary>
    /// Set to 0 once InitContent1 has drawn the first tab.
    /// </summary>
    private int CurrentRunningStatus = -1;
    /// <summary>
    /// Names of every texture handed to the texture loader by LoadTextrue. OnDisable unloads them
    /// all and clears the list, so each enable starts empty.
    /// </summary>
    private List<string> loadedTextureNames = new List<string>();
    public UITexture MainBg;
    private bool isInit;
    public GameObject[] Contents;
    public UIGrid leftBtnGrid;
    public UISprite[] LeftButton;
    public GameObject[] LeftButtonRed;
    public Transform LeftButtonFrame;
    private int TimeGone;
    /// <summary>
    /// Index of the tab the player is looking at, set only by FestivalClick. Every data callback
    /// compares its own index with this value and drops data for any other tab.
    /// </summary>
    private int CurrentFesIndex;
    private int totalConsumeYb;
    /// <summary>
    /// While true, CheckRedPoint forces the local badges of tabs 4 and 8 on. It is cleared only
    /// after the tab 8 badge has been set.
    /// </summary>
    private bool firstSetLocalRed = true;
    /// <summary>
    /// 1 or 2, chosen by whichever of InitContent2_1 or InitContent3_1 drew last. It tells
    /// Content2GetBtnClick which config table and act id a claim belongs to.
    /// </summary>
    private int smallGroup = 1;
    private int MoveLength = 6;
    /// <summary>
    /// One-shot guards so click handlers and list layout for tabs 4 and 6 are set up only the first
    /// time each tab is drawn.
    /// </summary>
    private bool firstSetContent4 = true;
    private bool firstSetContent6 = true;
    /// <summary>
    /// Award ids for the cost-ranking tab, in the same order as the rows of Content6_itemList. A
    /// row's button name is its index into this list.
    /// </summary>
    private List<uint> ContentAwdID = new List<uint>();
    /// <summary>
    /// One-shot guards: firstSet7 makes the recipe list build once, and fitset8 wires the tab 8
    /// button once.
    /// </summary>
    private bool firstSet7 = true;
    private bool fitset8 = true;

    /// <summary>
    /// Editor-only helper from the component context menu that fills the serialized UI arrays by
    /// walking the prefab hierarchy. Every lookup goes by child position, so reordering children in
    /// the prefab breaks the mapping. The content-2 arrays are reallocated at eight entries, so
    /// Content2Parent needs at least eight children.
    /// </summary>
    [ContextMenu("SetPrefab")]
    public void SetPrefab()
    {
        for (int i = 0; i < LeftButton.Length; i++)
        {
            // Child 1 of each left button is taken as its badge object, which SetRedTable toggles.
            LeftButtonRed[i] = LeftButton[i].transform.GetChild(1).gameObject;
        }

        for (int i = 0; i < Content1Parent.childCount; i++)
        {
            Content1_Obj[i] = Content1Parent.GetChild(i).gameObject;
            Content1_GetBtn[i] = Content1_Obj[i].transform.GetChild(1).GetComponent<UIButton>();
        }

        Content2Obj = new GameObject[8];
        Content2Bg = new UISprite[8];
        Content2BgLine = new UISprite[8];
        Content2Title = new UILabel[8];

        Content2Grid = new UIGrid[8];
        Content2Item1 = new GuiBagItem[8];
        Content2Item2 = new GuiBagItem[8];
        Content2Item3 = new GuiBagItem[8];
        Content2GetBtn = new GameObject[8];
        Content2GetBtnLabel = new UILabel[8];
        Content2LeftTitleLable = Content2LeftTitle.transform.GetChild(0).GetComponent<UILabel>();
        Content2RightTitleLable = Content2LRightTitle.transform.GetChild(0).GetComponent<UILabel>();
        for (int i = 0; i < 8; i++)
        {
            Content2Obj[i] = Content2Parent.GetChild(i).gameObject;
            Content2Bg[i] = Content2Obj[i].GetComponent<UISprite>();
            Content2BgLine[i] = Content2Obj[i].transform.GetChild(3).GetComponent<UISprite>();
            Content2Title[i] = Content2Obj[i].transform.GetChild(0).GetComponent<UILabel>();
            Content2Grid[i] = Content2Obj[i].transform.GetChild(1).GetComponent<UIGrid>();
            Content2Item1[i] = Content2Grid[i].transform.GetChild(0).GetComponent<GuiBagItem>();
            Content2Item2[i] = Content2Grid[i].transform.GetChild(1).GetComponent<GuiBagItem>();
            Content2Item3[i] = Content2Grid[i].transform.GetChild(2).GetComponent<GuiBagItem>();
            Content2GetBtn[i] = Content2Obj[i].transform.GetChild(2).gameObject;
            // Each content-2 claim button is renamed to its row index. Content2GetBtnClick parses
            // this name back to choose the config row, so the name must stay a plain integer.
            Content2GetBtn[i].gameObject.name = i.ToString();
            Content2GetBtnLabel[i] = Content2GetBtn[i].transform.GetChild(0).GetComponent<UILabel>();
        }

        for (int i = 0; i < Content5_Obj.Length; i++)
        {
            Content5_Obj[i] = Content5Parent.GetChild(i).gameObject;
            Content5_GetBtn[i] = Content5_Obj[i].transform.GetChild(1).GetComponent<UIButton>();
            Content5_Title[i] = Content5_Obj[i].transform.GetChild(0).GetComponent<UILabel>();
            Content5_GetBtnLabel[i] = Content5_GetBtn[i].transform.GetChild(0).GetComponent<UILabel>();
        }

        for (int i = 0; i < Content8Parent.childCount; i++)
        {
            // Reward slots for tab 8, in child order; initConten8 fills slot i from item field i+1
            // of the config row.
            Conotent8_items[i] = Content8Parent.GetChild(i).GetComponent<GuiBagItem>();
        }

        for (int i = 0; i < Content7objs.Length; i++)
        {
            Content7objs[i] = Content7Parent.GetChild(i).gameObject;
            Content7_GetBtn[i] = Content7objs[i].transform.GetChild(1).gameObject;
            // Child 3 holds the material grid and child 6 the in-between markers. SetContent7Trs
            // moves both according to how many materials a recipe needs.
            Content7GridItem[i] = Content7objs[i].transform.GetChild(3);
            Content7AddGrid[i] = Content7objs[i].transform.GetChild(6);
        }
    }
    /*Use On Content1*/
    private int Conetnt1GoalTime;
    public UILabel Content1_TimeLabel;
    public UITexture Content1_Texture;
    public GameObject[] Content1_Obj;
    public UIButton[] Content1_GetBtn;
    public UIScrollView Content1_ScrollView;
    public Transform Content1Parent;

    /*Use On Content2&3*/
    public Transform Content2Parent;
    public UITexture Content2_Texture;
    public UILabel Content2_MyRank;
    public GameObject[] Content2Obj;

    public GameObject Content2LeftTitle;
    public GameObject Content2LRightTitle;
    public GameObject Content2LeftTitleBtnRed;
    public GameObject Content2RightTitleBtnRed;

    public UIGrid Content2ScrollGrid;
    public UILabel Content2LeftTitleLable;
    public UILabel Content2RightTitleLable;
    public UISprite Content2LeftTitleBtn;
    public UISprite Content2RightTitleBtn;
    public UIScrollView Content2ScrollView;
    public UISprite[] Content2Bg;
    public UISprite[] Content2BgLine;
    public UILabel[] Content2Title;
    public UIGrid[] Content2Grid;
    public GuiBagItem[] Content2Item1;
    public GuiBagItem[] Content2Item2;
    public GuiBagItem[] Content2Item3;
    public GameObject[] Content2GetBtn;
    public UILabel[] Content2GetBtnLabel;
    public UILabel Content2TimeLab;

    /*Use On Content4*/
    public GameObject Content4_Button;
    public UITexture Content4_Texture;
    public UITexture Content4_TextureBig;


    /*Use On Content5*/
    private int Conetnt3GoalTime;
    public Transform Content5Parent;
    public UIButton[] Content5_GetBtn;
    public UILabel[] Content5_GetBtnLabel;
    public UITexture Content5_Texture;
    public UILabel Content5_TimeLabel;
    public GameObject[] Content5_Obj;
    public UILabel[] Content5_Title;
    public List<GuiBagItem[]> Content5_Item = new List<GuiBagItem[]>();
    private List<msg_cards> Content5Msg;

    /*Use On Content6*/
    private int Conetnt4GoalTime;
    public UITexture Content6_Texture;
    public UILabel Content6_MyRank;
    public UILabel Content6_TimeLabel;
    public Transform Content6_itemList;
    public UILabel Content6_MyCost;
    public Transform Content6Rankbg;
    public Transform Content6RankPanel;
    public Transform Content6RankBtn;
    public Transform Content6RankList;
    public UILabel Content6MyRank;

    /*Use On Content7*/
    private int Conetnt5GoalTime;
    public UITexture Content7_Texture;
    public UILabel Content7_TimeLabel;
    public Transform Content7Parent;
    public UIScrollView Content7SrollView;
    public GameObject[] Content7objs;
    private List<GuiBagItem[]> Content7_Item = new List<GuiBagItem[]>();
    private List<GuiBagItem> Content7_RecipeItem = new List<GuiBagItem>();
    public Transform[] Content7GridItem;
    public Transform[] Content7AddGrid;
    public GameObject[] Content7_GetBtn;

    /*Use On Content8*/
    private int Conetnt6GoalTime;
    public UITexture Content8_Texture;
    public UILabel Content8_TimeLabel;
    public UITexture Content8_TextureBig;
    public Transform Content8Parent;
    public GuiBagItem[] Conotent8_items;
    public GameObject Content8_btn;

    private int Conetnt7GoalTime;
    private int Conetnt8GoalTime;

    #region ct7
    /// <summary>
    /// Recipe descriptions for the wish-compose tab, built once by InitContent7Cost and shared by
    /// rendering, badge checks and click handling.
    /// </summary>
    private List<Itm_compose> Content7CostItems;
    private List<Variant> itemsConf;
    /// <summary>
    /// Snapshot taken just before a compose request. SetItemMerge records the product type and the
    /// product count in the bag. ItemMergeRes compares against this count later, and the flag stops
    /// one merge from being counted twice.
    /// </summary>
    private bool item_mergeRes = false;
    private int lasteTpid = 0;
    private int lasteCnt = 0;
    private int lastRePice = 0;
    #endregion

    /// <summary>
    /// Sets a title label under a fixed child path to one of two language texts, depending on
    /// whether combracttm is positive. It then binds every content-2 claim button to
    /// Content2GetBtnClick, which reads the row from the button name.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        if (GameDataManager.activityData.combracttm <= 0)
        {
            transform.GetChild(2).GetChild(0).GetChild(2).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("festival", "text13");
        }
        else
        {
            transform.GetChild(2).GetChild(0).GetChild(2).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("festival", "text12");
        }

        for (int i = 0; i < Content2GetBtn.Length; i++)
        {
            UIEventListener.Get(Content2GetBtn[i].gameObject).onClick = Content2GetBtnClick;
        }
    }
    /*检查红点*/
    public override bool CheckRedPoint()
    {
        // For each open tab, fires the same data request that opening that tab would fire, so the
        // reply callbacks can refresh badges. Tabs 4 and 8 have no request and instead get their
        // local badge set while firstSetLocalRed holds. The result is always false; the badges
        // themselves arrive asynchronously.
        for (int i = 0; i < FesOpenStatus.Length; i++)
        {
            if (FesOpenStatus[i] == 1)
            {
                //检查相应功能的红点
                if (i == 0)
                {
                    GameDataManager.lguiNewKfActivityData.SendTitleMessage(100, "awdact", 11, i);
                    continue;
                }
                else if (i == 1)
                {
                    // Tab 1 uses one of two rank acts depending on camp: 6 for camp 1 and 7 for
                    // any other camp. Content2GetBtnClick and InitContent2_1 use the same split.
                    if (PlayerManager.characterInfo.camp == 1)
                    {
                        GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 6);
                    }
                    else
                    {
                        GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 7);
                    }
                    continue;
                }
                else if (i == 2)
                {
                    GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 5);
                    continue;
                }
                else if (i == 3)
                {
                    if (firstSetLocalRed)
                    {
                        SetRedTable(4, 1);
                    }
                    continue;
                }
                else if (i == 4)
                {
                    GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 13, CurrentFesIndex);
                    continue;
                }
                else if (i == 5)
                {
                    GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 11);
                    continue;
                }
                else if (i == 6)
                {
                    // Passing 6 as msgIndex only redraws tab 7 if it is the tab currently shown;
                    // otherwise InitFestivalContent returns at once.
                    InitFestivalContent(null, null, null, 6, null);//第七节
                    continue;
                }
                else if (i == 7)
                {
                    if (firstSetLocalRed)
                    {
                        SetRedTable(8, 1);
                        firstSetLocalRed = false;
                    }
                    continue;
                }

            }
        }
        return false;
    }

    /*设置红点*/
    public void SetRedTable(int index, int value)
    {
        // Any non-zero value is stored as 1, and the 1-based index is shifted to the array slot.
        // For example, SetRedTable(7, 1) writes redTable[6] = 1. Index 0 or anything above 8 goes
        // out of range.
        value = (value == 0) ? 0 : 1;
        redTable[index - 1] = value;
        // The index parameter is reused here as a count of lit slots. The main panel badge with id
        // 13 shows whenever at least one tab is lit.
        index = 0;
        for (int i = 0; i < redTable.Length; i++)
        {
            if (redTable[i] == 1)
            {
                index++;
            }
            // Per-button badges are only touched while the panel's object is active, but the
            // stored state and the main-panel badge still update when it is hidden. The buttons
            // pick up the stored state through later calls.
            if (gameObject.activeSelf)
            {
                LeftButtonRed[i].SetActive(redTable[i] == 1);
            }
        }
        GUIManager.MainGUIPanel.RedBack(index > 0, 13);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Asks for rank list 11, entries 0 to 15, on every open; this list feeds the cost-ranking
        // tab's rows.
        GameDataManager.newActivityData.get_rank_list(11, 0, 15);
        initGO();
        // Left buttons are shown only for open tabs, and the grid is repositioned so hidden
        // buttons leave no gaps. The first open tab is then selected, which also fires its data
        // request. If no tab is open, nothing is selected.
        for (int i = 0; i < LeftButton.Length; i++)
        {
            LeftButton[i].gameObject.SetActive(FesOpenStatus[i] == 1);
        }
        leftBtnGrid.Reposition();
        for (int i = 0; i < FesOpenStatus.Length; i++)
        {
            if (FesOpenStatus[i] == 1)
            {
                FestivalClick(i);
                break;
            }
        }

        // Clears the compose snapshot so a result check left over from an earlier session cannot
        // count a merge.
        item_mergeRes = false;
        lasteTpid = 0;
        lasteCnt = 0;
        lastRePice = 0;
    }
    protected override void OnDisable()
    {
        // The rank popup is closed before disable so it never reappears open on the next enable.
        Content6RankPanel.gameObject.SetActive(false);
        base.OnDisable();
        for (int i = 0; i < loadedTextureNames.Count; i++)
        {
            LuaHelper.UnloadObject(loadedTextureNames[i]);
        }
        loadedTextureNames.Clear();
        // Cancels this component's pending Invoke calls when the panel closes.
        CancelInvoke();

        item_mergeRes = false;
        lasteTpid = 0;
        lasteCnt = 0;
        lastRePice = 0;
    }

    /// <summary>
    /// Called on every enable. Handlers are assigned rather than added, so running it again
    /// replaces them instead of stacking duplicates. The fixed indices expect at least ten
    /// content-1 buttons, seven content-5 buttons and eight content-7 buttons.
    /// </summary>
    public void initGO()
    {
        Content6RankPanel.gameObject.SetActive(false);
        AddClick(transform.FindChild("LeftUp/Title/Close").gameObject, () => { ShowPad(false); });
        AddClick(LeftButton[0].gameObject, () => { FestivalClick(0); });
        AddClick(LeftButton[1].gameObject, () => { FestivalClick(1); });
        AddClick(LeftButton[2].gameObject, () => { FestivalClick(2); });
        AddClick(LeftButton[3].gameObject, () => { FestivalClick(3); });
        AddClick(LeftButton[4].gameObject, () => { FestivalClick(4); });
        AddClick(LeftButton[5].gameObject, () => { FestivalClick(5); });
        AddClick(LeftButton[6].gameObject, () => { FestivalClick(6); });
        AddClick(LeftButton[7].gameObject, () => { FestivalClick(7); });
        AddClick(Content1_GetBtn[0].gameObject, () => { Content1GetBtnClick(0); });
        AddClick(Content1_GetBtn[1].gameObject, () => { Content1GetBtnClick(1); });
        AddClick(Content1_GetBtn[2].gameObject, () => { Content1GetBtnClick(2); });
        AddClick(Content1_GetBtn[3].gameObject, () => { Content1GetBtnClick(3); });
        AddClick(Content1_GetBtn[4].gameObject, () => { Content1GetBtnClick(4); });
        AddClick(Content1_GetBtn[5].gameObject, () => { Content1GetBtnClick(5); });
        AddClick(Content1_GetBtn[6].gameObject, () => { Content1GetBtnClick(6); });
        AddClick(Content1_GetBtn[7].gameObject, () => { Content1GetBtnClick(7); });
        AddClick(Content1_GetBtn[8].gameObject, () => { Content1GetBtnClick(8); });
        AddClick(Content1_GetBtn[9].gameObject, () => { Content1GetBtnClick(9); });
        // The reward-slot arrays for tabs 5 and 7 are rebuilt from each row's Item child. In tab
        // 7, the first item under awd is taken as the recipe product slot.
        Content5_Item.Clear();
        for (int i = 0; i < Content5_Obj.Length; i++)
        {
            Transform temp = Content5_Obj[i].transform.FindChild("Item");
            GuiBagItem[] gui = temp.GetComponentsInChildren<GuiBagItem>();
            Content5_Item.Add(gui);
        }

        Content7_Item.Clear();
        Content7_RecipeItem.Clear();
        for (int i = 0; i < Content7objs.Length; i++)
        {
            Transform temp = Content7objs[i].transform.FindChild("Item");
            GuiBagItem[] gui = temp.GetComponentsInChildren<GuiBagItem>();
            Content7_Item.Add(gui);

            Transform temp2 = Content7objs[i].transform.FindChild("awd");
            GuiBagItem recipe = temp2.GetComponentInChildren<GuiBagItem>();
            Content7_RecipeItem.Add(recipe);
        }

        for (int i = 0; i < 8; i++)
        {
            UIEventListener ev = UIEventListener.Get(Content7_GetBtn[i]);
            ev.onClick = Content7Click;
        }

        AddClick(Content5_GetBtn[0].gameObject, () => { Content5GetBtnClick(0); });
        AddClick(Content5_GetBtn[1].gameObject, () => { Content5GetBtnClick(1); });
        AddClick(Content5_GetBtn[2].gameObject, () => { Content5GetBtnClick(2); });
        AddClick(Content5_GetBtn[3].gameObject, () => { Content5GetBtnClick(3); });
        AddClick(Content5_GetBtn[4].gameObject, () => { Content5GetBtnClick(4); });
        AddClick(Content5_GetBtn[5].gameObject, () => { Content5GetBtnClick(5); });
        AddClick(Content5_GetBtn[6].gameObject, () => { Content5GetBtnClick(6); });

        AddClick(Content6RankBtn.gameObject, OnClickRankPanel);
        AddClick(Content6Rankbg.gameObject, OnClickRankPanel);
    }
    /// <summary>
    /// Replaces the object's click handler with one that plays the shared UI click sound and then
    /// runs the action, if any. If no listener comes back, it logs an error and leaves the object
    /// unbound.
    /// </summary>
    public static void AddClick(GameObject go, Action action)
    {
        UIEventListener lis = UIEventListener.Get(go);
        if (lis == null)
        {
            Debug.LogError("there is no UIEventListener on " + go.name);
            return;
        }

        lis.onClick = (GameObject o) =>
        {
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
            if (action != null)
            {
                action();
            }
        };
    }

    /*左侧Btn点击*/
    public void FestivalClick(int index)
    {
        // Tabs map to content panels as follows: 0 to 0, 1 and 2 to 1, and 3..7 to 2..6. Tabs 1
        // and 2 share panel 1, so when one of them is selected the other's deselect branch must
        // not hide that panel. For example, choosing tab 2 skips the hide for i == 1.
        for (int i = 0; i < LeftButton.Length; i++)
        {
            if (i == index)
            {
                LeftButton[i].spriteName = "选中框";
                // The selection frame is reparented under the chosen button so it moves with the
                // grid layout, sitting 3 units above the button's centre.
                LeftButtonFrame.parent = LeftButton[i].transform;
                LeftButtonFrame.localPosition = new Vector3(0, 3, 0);
                if (i == 1 || i == 2)
                {
                    Contents[1].SetActive(true);
                }
                else if (i == 3)
                {
                    Contents[2].SetActive(true);
                }
                else if (i == 4)
                {
                    Contents[3].SetActive(true);
                }
                else if (i == 5)
                {
                    Contents[4].SetActive(true);
                }
                else if (i == 6)
                {
                    Contents[5].SetActive(true);
                }
                else if (i == 7)
                {
                    Contents[6].SetActive(true);
                }
                else
                {
                    Contents[i].SetActive(true);
                }
            }
            else
            {
                LeftButton[i].spriteName = "活动分按钮_0";
                if (i == 0)
                {
                    Contents[0].SetActive(false);
                }
                else if (i == 1)
                {
                    if (index != 2)
                    {
                        Contents[1].SetActive(false);
                    }
                }
                else if (i == 2)
                {
                    if (index != 1)
                    {
                        Contents[1].SetActive(false);
                    }
                }
                else if (i == 3)
                {
                    Contents[2].SetActive(false);
                }
                else if (i == 4)
                {
                    Contents[3].SetActive(false);
                }
                else if (i == 5)
                {
                    Contents[4].SetActive(false);
                }
                else if (i == 6)
                {
                    Contents[5].SetActive(false);
                }
                else if (i == 7)
                {
                    Contents[6].SetActive(false);
                }
            }
        }

        // After the panel switch, each tab either requests server data, whose reply later reaches
        // one of the Init methods, or renders straight from local config. Tabs 4 and 8 also clear
        // their local badge when visited.
        CurrentFesIndex = index;//当前页面的index  全局的
        if (index == 0)
        {
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(100, "awdact", 11, CurrentFesIndex);
        }
        else if (index == 1)
        {
            if (PlayerManager.characterInfo.camp == 1)
            {
                GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 6);
            }
            else
            {
                GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 7);
            }
        }
        else if (index == 2)
        {
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 5);
        }
        else if (index == 3)
        {
            SetRedTable(4, 0);
            InitFestivalContent(null, null, null, 3, null);
        }
        else if (index == 4)
        {
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 13, CurrentFesIndex);
        }
        else if (index == 5)
        {
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 11);
        }
        else if (index == 6)
        {
            InitFestivalContent(null, null, null, 6, null);//第七节
        }
        else if (index == 7)
        {
            InitFestivalContent(null, null, null, 7, null);
            SetRedTable(8, 0);
        }
    }
    /*切换Tab 刷新*/
    public void RefreshFestival()
    {
        // Re-requests data for whatever tab is shown, much like FestivalClick but without
        // switching panels or clearing badges. Tab 2 here sends an onRadio event with id 10,
        // whereas FestivalClick requests rank act 5.
        if (CurrentFesIndex == 0)
        {
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(100, "awdact", 11, CurrentFesIndex);
        }
        else if (CurrentFesIndex == 1)
        {
            if (PlayerManager.characterInfo.camp == 1)
            {
                GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 6);
            }
            else
            {
                GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 7);
            }
        }
        else if (CurrentFesIndex == 2)
        {
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 10, CurrentFesIndex);
        }
        else if (CurrentFesIndex == 3)
        {
            InitFestivalContent(null, null, null, 3, null);
        }
        else if (CurrentFesIndex == 4)
        {
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 13, CurrentFesIndex);
        }
        else if (CurrentFesIndex == 5)
        {
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 11);
        }
        else if (CurrentFesIndex == 6)
        {
            InitFestivalContent(null, null, null, 6, null);//第七节
        }
        else if (CurrentFesIndex == 7)
        {
            InitFestivalContent(null, null, null, 7, null);//第八节
        }
    }

    /// <summary>
    /// Shared entry point for reply data. A call is ignored unless msgIndex names the tab on
    /// screen, so late replies for a tab the player has left do nothing. Tabs 1 and 2 are not drawn
    /// here; InitDayContent23 handles them. Tab 6 needs a non-null thridMode.
    /// </summary>
    public void InitFestivalContent(List<int> msg, List<msg_cards> msg_card,ybract msgyb=null, int msgIndex = -1, third_mode thridMode =null, List<msg_level_info> level=null)
    {
        if (msgIndex == -1 || msgIndex != CurrentFesIndex)
        {
            return;
        }
        if (CurrentFesIndex == 0)//第一节
        {
            InitContent1(msg);
        }
        else if (CurrentFesIndex == 1 || CurrentFesIndex == 2)//第二节  和第3节是一样的
        {
        }
        else if (CurrentFesIndex == 3)
        {
            InitContent4();
        }
        else if (CurrentFesIndex == 4)
        {
            InitContent5(msg_card);
        }
        else if (CurrentFesIndex == 5)
        {
            if (thridMode != null) InitConten6(thridMode);
        }
        else if (CurrentFesIndex == 6)//第七节
        {
            InitConten7();
        }
        else if (CurrentFesIndex == 7)//第八节
        {
            initConten8();
        }
        
    }

    /// <summary>
    /// Only index 1 stores an end time, clamped so negatives become 0; other indices just reset
    /// TimeGone. InitContent1 reads this value for its countdown text.
    /// </summary>
    public void SetFestivalOverTime(int index, int overTime)
    {
        if (index == 1)
        {
            Conetnt1GoalTime = overTime >= 0 ? overTime : 0;
        }
        TimeGone = 0;
    }

    /// <summary>
    /// Draws the login-reward list. Config rows of type 11 give titles and up to six reward items,
    /// and msg holds one state per row. Rows past msg.Count stay hidden, so a short reply shows
    /// fewer rows. State 1 enables the button, state 2 shows the already-claimed label, and any
    /// other state leaves a disabled button with the claim label.
    /// </summary>
    public void InitContent1(List<int> msg)
    {
        if (!gameObject.activeSelf || msg == null || msg.Count == 0)
        {
            return;
        }
        LoadTextrue(Content1_Texture, "Fes_lxdl");
        for (int j = 0; j < Content1_Obj.Length; j++)
        {
            Content1_Obj[j].SetActive(false);
        }
        // A stored end time of 0 or less shows a fixed text instead of a countdown.
        if (Conetnt1GoalTime <= 0)
        {
            Content1_TimeLabel.text = SystemManager.database.GetLanguagePark("festival", "text10");
        }
        else
        {
            Content1_TimeLabel.text = SystemManager.database.GetLanguagePark("festival", "text1") + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)Conetnt1GoalTime, false);
        }
        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(11);

        int downToIndex = -1;
        for (int i = 0; i < datas.Length; i++)
        {
            if (i < msg.Count)
            {
                Content1_Obj[i].SetActive(true);
                Content1_Obj[i].GetComponentInChildren<UILabel>().text = datas[i].title;
                GuiBagItem item1 = Content1_Obj[i].transform.FindChild("Item/01:GuiBagItem").GetComponent<GuiBagItem>();
                // An item id of 0 in the config hides that slot, so a row can show anywhere from
                // zero to six rewards.
                if (datas[i].item1Id != 0)
                {
                    item1.gameObject.SetActive(true);
                    item1.SetValue(datas[i].item1Id);
                    item1.ShowSpecialNum(datas[i].item1Numb.ToString());
                }
                else
                {
                    item1.gameObject.SetActive(false);
                }
                GuiBagItem item2 = Content1_Obj[i].transform.FindChild("Item/02:GuiBagItem").GetComponent<GuiBagItem>();
                if (datas[i].item2Id != 0)
                {
                    item2.gameObject.SetActive(true);
                    item2.SetValue(datas[i].item2Id);
                    item2.ShowSpecialNum(datas[i].item2Numb.ToString());
                }
                else
                {
                    item2.gameObject.SetActive(false);
                }

                GuiBagItem item3 = Content1_Obj[i].transform.FindChild("Item/03:GuiBagItem").GetComponent<GuiBagItem>();
                if (datas[i].item3Id != 0)
                {
                    item3.gameObject.SetActive(true);
                    item3.SetValue(datas[i].item3Id);
                    item3.ShowSpecialNum(datas[i].item3Numb.ToString());
                }
                else
                {
                    item3.gameObject.SetActive(false);
                }

                GuiBagItem item4 = Content1_Obj[i].transform.FindChild("Item/04:GuiBagItem").GetComponent<GuiBagItem>();
                if (datas[i].item4Id != 0)
                {
                    item4.gameObject.SetActive(true);
                    item4.SetValue(datas[i].item4Id);
                    item4.ShowSpecialNum(datas[i].item4Numb.ToString());
                }
                else
                {
                    item4.gameObject.SetActive(false);
                }

                GuiBagItem item5 = Content1_Obj[i].transform.FindChild("Item/05:GuiBagItem").GetComponent<GuiBagItem>();
                if (datas[i].item5Id != 0)
                {
                    item5.gameObject.SetActive(true);
                    item5.SetValue(datas[i].item5Id);
                    item5.ShowSpecialNum(datas[i].item5Numb.ToString());
                }
                else
                {
                    item5.gameObject.SetActive(false);
                }

                GuiBagItem item6 = Content1_Obj[i].transform.FindChild("Item/06:GuiBagItem").GetComponent<GuiBagItem>();
                if (datas[i].item6Id != 0)
                {
                    item6.gameObject.SetActive(true);
                    item6.SetValue(datas[i].item6Id);
                    item6.ShowSpecialNum(datas[i].item6Numb.ToString());
                }
                else
                {
                    item6.gameObject.SetActive(false);
                }

                Transform btn = Content1_Obj[i].transform.FindChild("GetBtn");
                btn.GetComponent<UIButton>().isEnabled = (msg[i] == 1);
                btn.GetComponentInChildren<UILabel>().text = (msg[i] == 2) ? SystemManager.database.GetLanguagePark("awd_sub","login_award_1") : SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");

                // With more than four rows, the first claimable row seeds a scroll drag value so
                // the list can move toward it. Only the first match is used, and -1 means no
                // scroll.
                if (msg.Count>4 && msg[i] == 1)
                {
                    if (downToIndex == -1)
                    {
                        downToIndex = 1 / (msg.Count - 4) * i;
                    }
                }
                
            }
        }
        if (downToIndex != -1)
            Content1_ScrollView.SetDragAmount(0f, downToIndex, false);
        CurrentRunningStatus = 0;
    }

    /// <summary>
    /// Sends the claim for row index as event text "id,1,awdid", where the id is index + 11; for
    /// index 0 the text is "11,1," followed by that row's award id. After a delay of 20 it
    /// re-requests tab 0 data so the button states refresh.
    /// </summary>
    public void Content1GetBtnClick(int index)
    {
        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(11);

        GameDataManager.lguiNewKfActivityData._onEvtBack("Active_Festival_Title", (index + 11).ToString()+",1,"+ datas[index].awdid);
        DelayAction(20, () =>
        {
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(100, "awdact", 11, CurrentFesIndex);
        });
    }

    /// <summary>
    /// Rank-day replies reach tabs 1 and 2 here. Data is drawn only when the reply's index matches
    /// the tab on screen, but the list scroll is reset to the top either way.
    /// </summary>
    public void InitDayContent23(third_mode msg, int fesindex)
    {
        if (CurrentFesIndex == 1 && fesindex == 1)
        {
            InitContent2_1(msg);
        }
        else if (CurrentFesIndex == 2 && fesindex == 2)
        {
            InitContent3_1(msg);
        }
        Content2ScrollView.SetDragAmount(0, 0, false);
    }

    /// <summary>
    /// Draws the camp ranking day. It sets smallGroup to 1 so claims use config type 14, and shows
    /// the rank act time for the player's camp. Row 0 is the highlighted first-place row and shows
    /// the top player's name, or a fallback text when there is no entry or the name is "0". Row 0
    /// reads finAwdState[0]; rows 1 and up read encAwdState[i - 1].
    /// </summary>
    public void InitContent2_1(third_mode msg)//Content2  Content3 是两天的奖励项目
    {
        LoadTextrue(Content2_Texture, "wcmpzdz_02");
        smallGroup = 1;
        NewServerActiveData[] datas = SystemManager.database.getNewServerActiveDatasbyType(14);
        int sum = datas.Length;
        InitDay(datas, 1);

        Content2LeftTitleLable.text = SystemManager.database.GetLanguagePark("active_name", "rankact_25");
        Variant rankAct_conf;
        if (PlayerManager.characterInfo.camp == 1)
        {
            rankAct_conf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId("rankact", 6);
        }
        else
        {
            rankAct_conf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId("rankact", 7);
        }
        if (rankAct_conf != null)
        {
            Content2TimeLab.text = setActTimeShowCBtm(rankAct_conf);
        }
        for (int i = 0; i < 8; i++)
        {
            if (i < sum)
            {
                Content2Obj[i].SetActive(true);
                Content2Title[i].text = datas[i].titleName;
                if (i == 0)
                {
                    Content2Bg[i].spriteName = "长条拉伸底板紫红";
                    Content2BgLine[i].spriteName = "渐变线1";
                    string namecity = SystemManager.database.GetLanguagePark("tranlive", "none");
                    if (msg.top.Count > 0)
                    {
                        if (msg.top[0].name != "0")
                        {
                            namecity = msg.top[0].name;
                        }
                    }
                    
                    Content2Title[i].text = datas[i].titleName + "\n[2c7400]" + namecity;
                }
                else
                {
                    Content2Bg[i].spriteName = "长条拉伸底板";
                    Content2BgLine[i].spriteName = "渐变线3";
                }
                // Child 1 of a claim button is hidden only when the reward is finished and still
                // claimable. A finished but unclaimable reward shows the already-claimed label; an
                // unfinished one keeps child 1 shown with the claim label.
                if (i < 1)
                {
                    if (msg.finAwdState[0].isFin)
                    {
                        if (msg.finAwdState[0].isCanGet)
                        {
                            Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(false);
                            Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                        }
                        else
                        {
                            Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(true);
                            Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
                        }
                    }
                    else
                    {
                        Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(true);
                        Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                    }

                }
                else
                {
                    if (msg.encAwdState[i - 1].isFin)
                    {
                        if (msg.encAwdState[i - 1].isCanGet)
                        {
                            Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(false);
                            Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                        }
                        else
                        {
                            Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(true);
                            Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
                        }
                    }
                    else
                    {
                        Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(true);
                        Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                    }
                }
                Content2GetBtn[i].gameObject.SetActive(true);
            }
            else
            {
                Content2Obj[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Same layout as the camp ranking day, but with config type 15, rank act 5 and smallGroup 2.
    /// The first three rows read finAwdState[i], and every later row reads the single
    /// encAwdState[0] entry, so those rows all share one state.
    /// </summary>
    public void InitContent3_1(third_mode msg)//Content2  Content3 是两天的奖励项目
    {
        LoadTextrue(Content2_Texture, "zxslz_02");
        smallGroup = 2;
        NewServerActiveData[] datas = SystemManager.database.getNewServerActiveDatasbyType(15);
        int sum = datas.Length;
        InitDay(datas, 1);
        Content2LeftTitleLable.text = SystemManager.database.GetLanguagePark("active_name", "rankact_3");
        Variant rankAct_conf = LoadConfigManager.svrGeneralConfig.GetActConfByTypeId("rankact", 5);
        if (rankAct_conf != null)
        {
            Content2TimeLab.text = setActTimeShowCBtm(rankAct_conf);
        }
        for (int i = 0; i < 8; i++)
        {
            if (i < sum)
            {
                Content2Obj[i].SetActive(true);
                Content2Title[i].text = datas[i].titleName;
                if (i == 0)
                {
                    Content2Bg[i].spriteName = "长条拉伸底板紫红";
                    Content2BgLine[i].spriteName = "渐变线1";

                    string namecity = SystemManager.database.GetLanguagePark("tranlive", "none");
                    if (msg.top.Count > 0)
                    {
                        if (msg.top[0].name != "0")
                        {
                            namecity = msg.top[0].name;
                        }
                    }
                    Content2Title[i].text = datas[i].titleName + "\n[2c7400]" + namecity;
                }
                else
                {
                    Content2Bg[i].spriteName = "长条拉伸底板";
                    Content2BgLine[i].spriteName = "渐变线3";
                }

                if (i < 3)
                {
                    if (msg.finAwdState[i].isFin)
                    {
                        if (msg.finAwdState[i].isCanGet)
                        {
                            Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(false);
                            Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                        }
                        else
                        {
                            Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(true);
                            Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
                        }
                    }
                    else
                    {
                        Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(true);
                        Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                    }
                }
                else
                {
                    if (msg.encAwdState[0].isFin)
                    {
                        if (msg.encAwdState[0].isCanGet)
                        {
                            Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(false);
                            Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                        }
                        else
                        {
                            Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(true);
                            Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
                        }
                    }
                    else
                    {
                        Content2GetBtn[i].transform.GetChild(1).gameObject.SetActive(true);
                        Content2GetBtnLabel[i].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                    }
                }
                Content2GetBtn[i].gameObject.SetActive(true);
            }
            else
            {
                Content2Obj[i].SetActive(false);
            }
        }
    }
    #region ct4 中的调用函数
    /// <summary>
    /// Fills up to eight rows with three reward slots each from the config array. Rows past the
    /// array length are hidden. An item id of 0 hides a slot, and a count is printed only when it
    /// is above 1. The first item can also carry an enhancement level. The index argument does not
    /// change the result.
    /// </summary>
    private void InitDay(NewServerActiveData[] data, int index)
    {
        int sum = data.Length;
        Content2_MyRank.text = string.Empty;
        if (index == 1)
        {
        }
        else if (index == 2)
        {

        }
        for (int i = 0; i < 8; i++)
        {
            if (i < sum)
            {
                Content2Obj[i].SetActive(true);
                // The row object is renamed "0" plus its index; the click handler reads the
                // button's name, not the row's.
                Content2Obj[i].name = "0" + i;
                if (data[i].itemId1 != 0)
                {
                    Content2Item1[i].gameObject.SetActive(true);
                    Content2Item1[i].SetValue(data[i].itemId1);
                    if (data[i].itemId1Flvl != 0)
                    {
                        Content2Item1[i].bagItem.info.flvl = (uint)data[i].itemId1Flvl;
                        Content2Item1[i].Showstrengthen();
                    }

                    if (data[i].itemId1Cnt > 1)
                        Content2Item1[i].ShowSpecialNum(data[i].itemId1Cnt.ToString());

                }
                else
                {
                    Content2Item1[i].gameObject.SetActive(false);
                }
                if (data[i].itemId2 != 0)
                {
                    Content2Item2[i].gameObject.SetActive(true);
                    Content2Item2[i].SetValue(data[i].itemId2);
                    if (data[i].itemId2Cnt > 1)
                        Content2Item2[i].ShowSpecialNum(data[i].itemId2Cnt.ToString());
                }
                else
                {
                    Content2Item2[i].gameObject.SetActive(false);
                }

                if (data[i].itemId3 != 0)
                {
                    Content2Item3[i].gameObject.SetActive(true);
                    Content2Item3[i].SetValue(data[i].itemId3);
                    if (data[i].itemId3Cnt > 1)
                        Content2Item3[i].ShowSpecialNum(data[i].itemId3Cnt.ToString());
                }
                else
                {
                    Content2Item3[i].gameObject.SetActive(false);
                }

                Content2Grid[i].Reposition();
            }
            else
            {
                Content2Obj[i].SetActive(false);
            }
        }
        Content2ScrollGrid.Reposition();
    }

    /// <summary>
    /// The clicked button's name is its row index from SetPrefab, which picks the award id in the
    /// config table chosen by smallGroup. The request text is "act,awdid", with act 6 or 7 by camp
    /// for group 1 and 5 for group 2. After a delay of 20 the same rank act is requested again to
    /// redraw.
    /// </summary>
    public void Content2GetBtnClick(GameObject go)
    {
        if (smallGroup == 1)
        {
            NewServerActiveData[] datas = SystemManager.database.getNewServerActiveDatasbyType(14);   
            int rankact_one=6;
            if (PlayerManager.characterInfo.camp == 1)
            {
                rankact_one = 6;
            }
            else
            {
                rankact_one = 7;
            }
            GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetRankAwd", rankact_one + "," + datas[System.Convert.ToInt32(go.name)].awdid);
            DelayAction(20, () =>
            {
                if (PlayerManager.characterInfo.camp == 1)
                {
                    GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 6);
                }
                else
                {
                    GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 7);
                }
            });
        }
        else if (smallGroup == 2)
        {
            NewServerActiveData[] datas = SystemManager.database.getNewServerActiveDatasbyType(15);
            GameDataManager.lguiNewKfActivityData._onEvtBack("clkGetRankAwd", "5," + datas[System.Convert.ToInt32(go.name)].awdid);
            DelayAction(20, () =>
            {
                GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 5);
            });
        }
    }

    #endregion  ct4 中的调用函数


    /// <summary>
    /// Tab 4 has no server data: it loads its two textures and binds the button only on the first
    /// draw, guarded by firstSetContent4.
    /// </summary>
    public void InitContent4()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        LoadTextrue(Content4_Texture, "cb_bossup");
        LoadTextrue(Content4_TextureBig, "cb_bossdown");
        if (firstSetContent4)
        {
            AddClick(Content4_Button.gameObject, Content4Click);
            firstSetContent4 = false;
        }
    }

    /// <summary>
    /// Moves the player to the map and position in the first config row of type 13; an empty table
    /// would fail on datas[0].
    /// </summary>
    public void Content4Click()
    {
        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(13);
        GameDataManager.lguiNewKfActivityData.GotoPos(datas[0].mapID, datas[0].posX, datas[0].posY);
    }

    /// <summary>
    /// Every row is hidden before the null and empty check, so an empty reply leaves only the
    /// background texture. The reply is kept in Content5Msg for the click handler. The time label
    /// uses the fifth app-act entry when at least five exist. Card state 1 enables the button, and
    /// -1 swaps in the already-claimed label.
    /// </summary>
    public void InitContent5(List<msg_cards> msg)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        LoadTextrue(Content5_Texture, "Fes_mrlc");
        for (int i = 0; i < Content5_Obj.Length; i++)
        {
            Content5_Obj[i].SetActive(false);
        }
        if (!gameObject.activeSelf || msg == null || msg.Count == 0)
        {
            return;
        }
        Content5Msg = msg;
        List<msg_app_act> ActList= GameDataManager.playerFunData.GetCbAppActData();
        if (ActList.Count >= 5)
        {
            int starT = (int)ActList[4].starttm;
            int endT = (int)ActList[4].endtm;
            Content5_TimeLabel.text = setActTimeByTrick(starT, endT);
        }
        for (int j = 0; j < Content5_Obj.Length; j++)
        {
            if (j < msg.Count)
            {
                Content5_Obj[j].SetActive(true);
                Content5_Title[j].text = "[2f1603]" + SystemManager.database.GetLanguagePark("festival", "text15") +"\n[2c7400]"+ msg[j].num;
                Content5_Title[j].transform.GetChild(0).gameObject.SetActive(true);
                bool btnCondition = false;
                Content5_GetBtnLabel[j].text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                if (j < msg.Count)
                {
                    for (int i = 0; i < Content5_Item[j].Length; i++)
                    {
                        Content5_Item[j][i].gameObject.SetActive(false);
                        if (i < msg[j].awd.Count)
                        {

                            msg_itm itm = msg[j].awd[i];
                            Content5_Item[j][i].gameObject.SetActive(true);
                            // bnd == 1 shows the reward as bound/locked.
                            Content5_Item[j][i].isLock = (itm.bnd == 1) ? true : false;
                            Content5_Item[j][i].SetValue((int)itm.id);
                            Content5_Item[j][i].ShowSpecialNum(itm.cnt.ToString());
                        }
                    }
                    btnCondition = (msg[j].st == 1);
                    if (msg[j].st == -1)
                    {
                        Content5_GetBtnLabel[j].text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
                    }

                }
                Content5_GetBtn[j].isEnabled = btnCondition;
            }
        }
    }

    /// <summary>
    /// Claims by the card type of the stored reply row, so it needs InitContent5 to have run with a
    /// reply covering that index. After a delay of 10 it re-requests tab 5.
    /// </summary>
    public void Content5GetBtnClick(int index)
    {
        GameDataManager.lguiNewKfActivityData.evtCallBack("get", (int)Content5Msg[index].tp, -1);
        DelayAction(10, () =>
        {
            GameDataManager.lguiNewKfActivityData.evtCallBack("onRadio", 13, CurrentFesIndex);
        });
    }


    #region ct6的数据处理
    #region ct6数据比较是否到时间
    /// <summary>
    /// Fills the rank list rows and the player's own rank label, and returns the consumption text
    /// to show. The returned text comes from the player's cost-rank entry whose id equals actid, or
    /// is empty when there is none. Once the server time is at least 24 hours past endTime, the
    /// text becomes a wait message.
    /// </summary>
    public string setCostCurIndex(int actid, List<pls> plslist, Transform list, int endTime, UILabel myRank)
    {
        string myCost = string.Empty;
        string rankInfo = string.Empty;
        bool showOver = true;
        // With endTime 1000, a server time of 87400 gives a difference of 86400, which is 24 *
        // 3600, so showOver becomes false.
        if (GameDataManager.lguiNewKfActivityData.getServerTime() - endTime >= 24 * 3600)
        {
            showOver = false;
        }
        if (PlayerManager.characterInfo.yb_cost_rnk_pt_arr != null)
        {
            List<msg_yb_cost_rnk_pt_arr> yb_cost_rank = PlayerManager.characterInfo.yb_cost_rnk_pt_arr;
            for (int i = 0; i < yb_cost_rank.Count; i++)
            {
                if (actid == yb_cost_rank[i].id)
                {
                    rankInfo = "[dff6ff]" + SystemManager.database.GetLanguagePark("compose", "dircomp_1") + yb_cost_rank[i].yb + SystemManager.database.GetLanguagePark("equip", "t_yb");
                    break;
                }
            }
        }
        if(!showOver)
        {
            rankInfo = "[dff6ff]" + SystemManager.database.GetLanguagePark("compose", "dircomp_1") + SystemManager.database.GetLanguagePark("newpanel", "wait");
        }
        #region 9.2改
        // Defaults to the out-of-rank text; it is replaced only if the player's cid is found in
        // plslist.
        string myrank = SystemManager.database.GetLanguagePark("ui_text", "mdlg_scriptWarInfo_1") + "[ff0000]" + SystemManager.database.GetLanguagePark("crosswar", "outOfRank");
        if (plslist != null && plslist.Count > 0)
        {
            for (int i = 0; i < list.childCount; i++)
            {
                list.GetChild(i).GetChild(0).GetComponent<UILabel>().text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("kfact_actname", "ybract_awds_1"), (i + 1).ToString());
                list.GetChild(i).GetChild(1).GetComponent<UILabel>().fontStyle = FontStyle.Normal;

                // Each list row gets a 1-based rank label. Rows beyond the reply hold the wait
                // text. The player's own row is bold, and GM characters also see each entry's rank
                // value after the name.
                if (i <= plslist.Count - 1)
                {
                    pls p = plslist[i];
                    if (p.cid == PlayerManager.characterInfo.cid)
                    {
                        myrank = SystemManager.database.GetLanguagePark("ui_text","mdlg_scriptWarInfo_1") + "[ffff00]" + (i + 1).ToString();
                        list.GetChild(i).GetChild(1).GetComponent<UILabel>().fontStyle = FontStyle.Bold;
                    }
                    if (PlayerManager.characterInfo.gm > 0)
                    {
                        list.GetChild(i).GetChild(1).GetComponent<UILabel>().text = plslist[i].name + "   " + plslist[i].rnkv;
                    }
                    else
                    {
                        list.GetChild(i).GetChild(1).GetComponent<UILabel>().text = plslist[i].name;
                    }
                }
                else
                {
                    list.GetChild(i).GetChild(1).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "wait");
                }
            }
        }
        else
        {
            for (int i = 0; i < list.childCount; i++)
            {
                list.GetChild(i).GetChild(0).GetComponent<UILabel>().text = DebugTrace.Printf(SystemManager.database.GetLanguagePark("kfact_actname", "ybract_awds_1"), (i + 1).ToString());
                list.GetChild(i).GetChild(1).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "wait");
            }
        }
        myRank.text = myrank;
        #endregion
        myCost = rankInfo;
        return myCost;
    }
    /// <summary>
    /// Draws the cost-ranking tab from the rankact config entry named by msg.ractid and does
    /// nothing more if that entry is missing. act_over is in milliseconds and is divided by 1000
    /// before the rank list is filled. On the first draw only, the rows are shown or hidden, their
    /// buttons are renamed to row indices, and ContentAwdID is filled in row order.
    /// </summary>
    public void InitConten6(third_mode msg)
    {
        LoadTextrue(Content6_Texture, "Fes_qrlc");

        Variant actConf = LoadConfigManager.svrGeneralConfig.rankact;

        Content6_MyCost.text = string.Empty;
        if (actConf.ContainsKey(msg.ractid))
        {
            Variant thisAct = actConf[msg.ractid];
            if (thisAct.ContainsKey("tmchk"))
            {
                Content6_TimeLabel.text =setActTime(thisAct);
                Variant timeVar = GameDataManager.activityData.set_time_str(thisAct);
                if (timeVar.ContainsKey("act_over"))
                {
                    long endTime = long.Parse(timeVar["act_over"]._str) / 1000;
                    string rankInfo= setCostCurIndex(11, msg.rnk_pls, Content6RankList, (int)endTime , Content6MyRank);
                    Content6_MyRank.text = rankInfo;
                }
            }
            if (firstSetContent6)
            {
                ContentAwdID = new List<uint>();
                for (int i = 0; i < Content6_itemList.childCount; i++)
                {
                    if (i <= thisAct["finawds"]._arr.Count - 1)
                    {
                        Content6_itemList.GetChild(i).gameObject.SetActive(true);
                        Content6_itemList.GetChild(i).GetChild(2).gameObject.name = i.ToString();
                        UIEventListener.Get(Content6_itemList.GetChild(i).GetChild(2).gameObject).onClick = OnClickCostRankGetAwd;
                        if (thisAct["finawds"]._arr[i]["awd"]._arr[0].ContainsKey("awdid"))
                        {
                            ContentAwdID.Add(Convert.ToUInt32(thisAct["finawds"]._arr[i]["awd"]._arr[0]["awdid"]._int32));
                        }
                    }
                    else
                    {
                        Content6_itemList.GetChild(i).gameObject.SetActive(false);
                    }
                }

                if (thisAct.ContainsKey("encourage_awd"))
                {
                    // The encouragement row sits right after the ranked rows, at index finawds
                    // count. With three ranked rows it is row 3, and its award id is appended as
                    // ContentAwdID[3].
                    int Key = thisAct["finawds"]._arr.Count;
                    Content6_itemList.GetChild(Key).gameObject.SetActive(true);
                    Content6_itemList.GetChild(Key).GetChild(2).gameObject.name = Key.ToString();
                    UIEventListener.Get(Content6_itemList.GetChild(Key).GetChild(2).gameObject).onClick = OnClickCostRankGetAwd;
                    if (thisAct["encourage_awd"]._arr[0]["awd"]._arr[0].ContainsKey("awdid"))
                    {
                        ContentAwdID.Add(Convert.ToUInt32(thisAct["encourage_awd"]._arr[0]["awd"]._arr[0]["awdid"]._int32));
                    }
                }
                Content6_itemList.GetComponent<UIGrid>().repositionNow = true;
                firstSetContent6 = false;
            }
            if (thisAct.ContainsKey("finawds"))
            {
                for (int i = 0; i < thisAct["finawds"]._arr.Count; i++)
                {
                    if (thisAct["finawds"]._arr[i].ContainsKey("rnk_begin") && thisAct["finawds"]._arr[i].ContainsKey("rnk_end"))
                    {
                        // Each ranked row shows the consumption threshold from its first
                        // getawd_chk entry.
                        string consumeyb = "\n" + DebugTrace.Printf(SystemManager.database.GetLanguagePark("comactivity", "needCostYb"), thisAct["finawds"]._arr[i]["getawd_chk"][0]["rnkv"]._str);
                        //显示时间
                        if (thisAct["finawds"]._arr[i]["rnk_begin"]._int == thisAct["finawds"]._arr[i]["rnk_end"]._int)
                        {
                            string info=string.Empty;
                            info = DebugTrace.Printf("[823801]" + SystemManager.database.GetLanguagePark("kfact_actname", "rankact_awd1_26"), UIUtility.TransNumberToTxt(thisAct["finawds"]._arr[i]["rnk_begin"]._str)) + consumeyb;
                            string cityName=SystemManager.database.GetLanguagePark("tranlive", "none");
                            if (msg.top.Count > 0 && (i<=msg.top.Count-1))
                            {
                                if (msg.top[i].name != "0")
                                {
                                    cityName = msg.top[i].name;
                                }
                            }

                            info = info + "\n[2c7400]" + cityName;
                            Content6_itemList.GetChild(i).GetChild(0).GetComponent<UILabel>().text = info;
                        }
                        else
                        {
                            Content6_itemList.GetChild(i).GetChild(0).GetComponent<UILabel>().text = DebugTrace.Printf("[823801]" + SystemManager.database.GetLanguagePark("kfact_actname", "rankact_awd2_26"), UIUtility.TransNumberToTxt(thisAct["finawds"]._arr[i]["rnk_begin"]._str), UIUtility.TransNumberToTxt(thisAct["finawds"]._arr[i]["rnk_end"]._str)) + consumeyb;
                        }

                        if (thisAct["finawds"]._arr[i].ContainsKey("awd"))
                        {

                            Variant awditms = thisAct["finawds"]._arr[i]["awd"]._arr[0]["itm"];
                            // Reward slots past the configured item count are hidden.
                            for (int j = 0; j < Content6_itemList.GetChild(i).GetChild(1).transform.childCount; j++)
                            {
                                if (j <= awditms._arr.Count - 1)
                                {
                                    Content6_itemList.GetChild(i).GetChild(1).GetChild(j).gameObject.SetActive(true);
                                    Content6_itemList.GetChild(i).GetChild(1).GetChild(j).GetComponent<GuiBagItem>().SetValue(awditms._arr[j]["id"]._int);
                                    Content6_itemList.GetChild(i).GetChild(1).GetChild(j).GetComponent<GuiBagItem>().ShowSpecialNum(awditms._arr[j]["cnt"]._str);
                                }
                                else
                                {
                                    Content6_itemList.GetChild(i).GetChild(1).GetChild(j).gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                    // A row is claimable only when finished, claimable and msg.fget <= 0. In that
                    // case child 1 is hidden and the tab 6 badge is set; this method never clears
                    // that badge.
                    if (msg.finAwdState[i].isFin)
                    {
                        if (msg.finAwdState[i].isCanGet && msg.fget <= 0)
                        {
                            Content6_itemList.GetChild(i).GetChild(2).GetComponent<UIButton>().enabled = true;
                            Content6_itemList.GetChild(i).GetChild(2).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                            Content6_itemList.GetChild(i).GetChild(2).GetChild(1).gameObject.SetActive(false);
                            SetRedTable(6, 1);
                        }
                        else
                        {
                            Content6_itemList.GetChild(i).GetChild(2).GetComponent<UIButton>().enabled = false;
                            Content6_itemList.GetChild(i).GetChild(2).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
                            Content6_itemList.GetChild(i).GetChild(2).GetChild(1).gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        Content6_itemList.GetChild(i).GetChild(2).GetComponent<UIButton>().enabled = false;
                        Content6_itemList.GetChild(i).GetChild(2).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                        Content6_itemList.GetChild(i).GetChild(2).GetChild(1).gameObject.SetActive(true);
                    }
                }
            }

            // The encouragement row follows the same claim rules as the ranked rows, using
            // encAwdState[0] and the threshold in encourage_awd[0].
            if (thisAct.ContainsKey("encourage_awd"))
            {
                int Key = thisAct["finawds"]._arr.Count;
                string consumeyb = "\n" + DebugTrace.Printf(SystemManager.database.GetLanguagePark("comactivity", "needCostYb"), thisAct["encourage_awd"]._arr[0]["rnkv"]._str);
                string encourage = SystemManager.database.GetLanguagePark("kfact_actname", "rankact_awd6_26");
                Content6_itemList.GetChild(Key).GetChild(0).GetComponent<UILabel>().text = "[823801]"+encourage + consumeyb;

                if (thisAct["encourage_awd"]._arr[0].ContainsKey("awd"))
                {
                    Variant awditms = thisAct["encourage_awd"]._arr[0]["awd"]._arr[0]["itm"];
                    for (int j = 0; j < Content6_itemList.GetChild(Key).GetChild(1).transform.childCount; j++)
                    {
                        if (j <= awditms._arr.Count - 1)
                        {
                            Content6_itemList.GetChild(Key).GetChild(1).GetChild(j).gameObject.SetActive(true);
                            Content6_itemList.GetChild(Key).GetChild(1).GetChild(j).GetComponent<GuiBagItem>().SetValue(awditms._arr[j]["id"]._int);
                            Content6_itemList.GetChild(Key).GetChild(1).GetChild(j).GetComponent<GuiBagItem>().ShowSpecialNum(awditms._arr[j]["cnt"]._str);
                        }
                        else
                        {
                            Content6_itemList.GetChild(Key).GetChild(1).GetChild(j).gameObject.SetActive(false);
                        }
                    }
                }

                if (msg.encAwdState[0].isFin)
                {
                    if (msg.encAwdState[0].isCanGet && msg.fget <= 0)
                    {
                        Content6_itemList.GetChild(Key).GetChild(2).GetComponent<UIButton>().enabled = true;
                        Content6_itemList.GetChild(Key).GetChild(2).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                        Content6_itemList.GetChild(Key).GetChild(2).GetChild(1).gameObject.SetActive(false);
                        SetRedTable(6, 1);
                    }
                    else
                    {
                        Content6_itemList.GetChild(Key).GetChild(2).GetComponent<UIButton>().enabled = false;
                        Content6_itemList.GetChild(Key).GetChild(2).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
                        Content6_itemList.GetChild(Key).GetChild(2).GetChild(1).gameObject.SetActive(true);
                    }
                }
                else
                {
                    Content6_itemList.GetChild(Key).GetChild(2).GetComponent<UIButton>().enabled = false;
                    Content6_itemList.GetChild(Key).GetChild(2).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
                    Content6_itemList.GetChild(Key).GetChild(2).GetChild(1).gameObject.SetActive(true);
                }

            }
        }
    }

    /// <summary>
    /// Builds the day-list time text for a rank act. cb_optm and cb_cltm are each raised by 1 and
    /// their difference picks 1 to 4 consecutive days. For example, optm 2 and cltm 5 become 3 and
    /// 6, so the days shown are 3, 4, 5 and 6. A difference outside 0..3 leaves the list empty.
    /// Color follows server time: yellow before the start, green while running, red over text after
    /// the end.
    /// </summary>
    private string setActTimeShowCBtm(Variant data)
    {
        //"tmchk":{"cb_cltm":5, "cb_frtm":5, "cb_optm":2}
        string day1 = string.Empty;
        string day2 = string.Empty;
        string day3 = string.Empty;
        string day4 = string.Empty;
        int havedayCount = 0;
        if (data != null && data.ContainsKey("tmchk"))
        {
            if (data["tmchk"].ContainsKey("cb_optm") && data["tmchk"].ContainsKey("cb_cltm"))
            {
                int cb_optm = data["tmchk"]["cb_optm"]._int32 + 1;
                int cb_cltm = data["tmchk"]["cb_cltm"]._int32 + 1;
                if ((cb_cltm - cb_optm) == 1)
                {
                    day1 = cb_optm.ToString();
                    day2 = (cb_optm + 1).ToString();
                    havedayCount = 1;
                }
                else if ((cb_cltm - cb_optm) == 2)
                {
                    day1 = cb_optm.ToString();
                    day2 = (cb_optm + 1).ToString();
                    day3 = (cb_optm + 2).ToString();
                    havedayCount = 2;
                }
                else if ((cb_cltm - cb_optm) == 3)
                {
                    day1 = cb_optm.ToString();
                    day2 = (cb_optm + 1).ToString();
                    day3 = (cb_optm + 2).ToString();
                    day4 = (cb_optm + 3).ToString();
                    havedayCount = 3;
                }
                else if ((cb_cltm - cb_optm) == 0)
                {
                    day1 = cb_optm.ToString();
                    havedayCount = 0;
                }
            }
        }
        // set_time_str yields millisecond strings, converted here to seconds to compare with the
        // server time.
        Variant time_str = GameDataManager.activityData.set_time_str(data);
        long starTime = long.Parse(time_str["act_start"]._str) / 1000;
        long endTime = long.Parse(time_str["act_over"]._str) / 1000;
        long serverTime = GameDataManager.lguiNewKfActivityData.getServerTime();
        string timeString = string.Empty;
        string allday = string.Empty;
        if (havedayCount == 0)
        {
            allday = UIUtility.TransNumberToTxt(day1);
        }
        else if (havedayCount == 1)
        {
            allday = UIUtility.TransNumberToTxt(day1) + "," + UIUtility.TransNumberToTxt(day2);
        }
        else if (havedayCount == 2)
        {
            allday = UIUtility.TransNumberToTxt(day1) + "," + UIUtility.TransNumberToTxt(day2) + "," + UIUtility.TransNumberToTxt(day3);
        }
        else if (havedayCount == 3)
        {
            allday = UIUtility.TransNumberToTxt(day1) + "," + UIUtility.TransNumberToTxt(day2) + "," + UIUtility.TransNumberToTxt(day3) + "," + UIUtility.TransNumberToTxt(day4);
        }
        if (serverTime < starTime)
        {
            timeString = "[ffff00]" + SystemManager.database.GetLanguagePark("ui_text", "mdlg_script_activity_0") + DebugTrace.Printf(SystemManager.database.GetLanguagePark("kfact_actname", "awdact_5"), allday);
        }
        else if (serverTime >= starTime && serverTime <= endTime)
        {
            timeString = "[00ff00]" + SystemManager.database.GetLanguagePark("ui_text", "mdlg_script_activity_0") + DebugTrace.Printf(SystemManager.database.GetLanguagePark("kfact_actname", "awdact_5"), allday);
        }
        else if (serverTime > endTime)
        {
            timeString = "[DBF0FD]" + SystemManager.database.GetLanguagePark("ui_text", "mdlg_script_activity_0") + "[ff0000]" + SystemManager.database.GetLanguagePark("lottery", "lucky_over");
        }
        return timeString;
    }
    /// <summary>
    /// Time text from a config entry. Before the start it shows the start and end stamps. While
    /// running it shows the remaining time, end minus now. After the end it shows the over text. A
    /// server time equal to the end still counts as running.
    /// </summary>
    private string setActTime(Variant data)
    {
        Variant time_str = GameDataManager.activityData.set_time_str(data);
        long starTime = long.Parse(time_str["act_start"]._str) / 1000;
        long endTime = long.Parse(time_str["act_over"]._str) / 1000;
        long serverTime = GameDataManager.lguiNewKfActivityData.getServerTime();

        string timeString = string.Empty;
        if (serverTime < starTime)
        {
            timeString = "[DBF0FD]" + SystemManager.database.GetLanguagePark("ui_text", "mdlg_script_activity_0") + "[ffff00]" + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)starTime, true) + " // " + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)endTime, true);
        }
        else if (serverTime >= starTime && serverTime <= endTime)
        {
            timeString = "[00ff00] " + SystemManager.database.GetLanguagePark("ui_text", "mdlg_kfactivity_10_new") + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)(endTime - serverTime), false);
        }
        else if (serverTime > endTime)
        {
            timeString = "[DBF0FD]" + SystemManager.database.GetLanguagePark("ui_text", "mdlg_script_activity_0") + "[ff0000]" + SystemManager.database.GetLanguagePark("lottery", "lucky_over");
        }
        return timeString;
    }
    /// <summary>
    /// Same three cases as setActTime, but the start and end are already in seconds, taken from an
    /// app-act entry.
    /// </summary>
    private string setActTimeByTrick(int starTm, int endTm)
    {

        long starTime = starTm;
        long endTime = endTm;
        long serverTime = GameDataManager.lguiNewKfActivityData.getServerTime();

        string timeString = string.Empty;
        if (serverTime < starTime)
        {
            timeString = "[DBF0FD]" + SystemManager.database.GetLanguagePark("ui_text", "mdlg_script_activity_0") + "[ffff00]" + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)starTime, true) + " // " + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)endTime, true);
        }
        else if (serverTime >= starTime && serverTime <= endTime)
        {
            timeString = "[00ff00] " + SystemManager.database.GetLanguagePark("ui_text", "mdlg_kfactivity_10_new") + GameDataManager.lguiNewKfActivityData.TimeStampToTime((uint)(endTime - serverTime), false);
        }
        else if (serverTime > endTime)
        {
            timeString = "[DBF0FD]" + SystemManager.database.GetLanguagePark("ui_text", "mdlg_script_activity_0") + "[ff0000]" + SystemManager.database.GetLanguagePark("lottery", "lucky_over");
        }
        return timeString;
    }
    #endregion
    /// <summary>
    /// The button name is the row index given in InitConten6 and selects that row's award id from
    /// ContentAwdID under act 11. After a delay of 20, rank act 11 is requested again to redraw tab
    /// 6.
    /// </summary>
    public void OnClickCostRankGetAwd(GameObject go)
    {
        int Key = Convert.ToInt32(go.name);
        first_mode f = new first_mode();
        f.actid = 11;
        f.awdid = ContentAwdID[Key];
        GameDataManager.newActivityData._getRankAwd(f);

        DelayAction(20, () =>
        {
            GameDataManager.lguiNewKfActivityData.SendTitleMessage(3, "rankact", 11);
        });
    }
    #endregion


    /// <summary>
    /// Builds Content7CostItems once from the client compose config. Only entries with tp 1 count,
    /// and only the first element of their items array. Each info entry gives a recipe id and
    /// product id; the server compose data gives the cost items and the product count of the first
    /// gen_itm.
    /// </summary>
    private void InitContent7Cost()
    {
        if (firstSet7)
        {
            Variant confVar = LoadConfigManager.clientGeneralConfig.get_CbCompose_conf();

            Content7CostItems = new List<Itm_compose>();
            itemsConf = new List<Variant>();

            if (confVar != null)
            {
                for (int i = 0; i < confVar._arr.Count; i++)
                {
                    Variant vari = confVar._arr[i];
                    if (vari != null)
                    {
                        if (vari.ContainsKey("tp") && (int)vari["tp"] == 1)
                        {
                            if (vari.ContainsKey("items"))
                            {
                                Variant items = vari["items"]._arr[0];
                                if (items.ContainsKey("info"))
                                {
                                    for (int j = 0; j < items["info"]._arr.Count; j++)
                                    {
                                        itemsConf.Add(items["info"][j]);
                                        Itm_compose itemChks = new Itm_compose();

                                        uint repice = itemsConf[j]["recipe"]._uint32;
                                        int RepiceTpid = itemsConf[j]["itemid"]._int32;
                                        Variant RepiceOrigen = LoadConfigManager.svrItemConfig.getComposeItemData(repice);
                                        if (RepiceOrigen == null) { return; }
                                        List<info_itemchk> CurItemChks = new List<info_itemchk>();
                                        if (RepiceOrigen.ContainsKey("cost_itm"))
                                        {
                                            for (int k = 0; k < RepiceOrigen["cost_itm"].Count; k++)
                                            {
                                                info_itemchk itc = new info_itemchk();
                                                itc.tpid = RepiceOrigen["cost_itm"][k]["itmid"]._uint;
                                                itc.cnt = RepiceOrigen["cost_itm"][k]["cnt"]._uint;
                                                CurItemChks.Add(itc);
                                            }
                                        }
                                        itemChks.itemchks = CurItemChks;
                                        itemChks.ComposeTpid = RepiceTpid;
                                        itemChks.ComposeRepice = repice;
                                        itemChks.ComposeNum = RepiceOrigen["gen_itm"][0]["cnt"]._uint;

                                        Content7CostItems.Add(itemChks);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            firstSet7 = false;
        }
    }

    /// <summary>
    /// Lights the tab 7 badge as soon as any recipe has every cost item in the bag at the needed
    /// count and its PlayerPrefs use counter is below 5; otherwise it clears the badge. For
    /// example, needs of 2 and 1 with 3 and 0 held satisfy only one of two, so that recipe does not
    /// count.
    /// </summary>
    public void CheckConten7Red()
    {
        InitContent7Cost();
        if (Content7CostItems != null && Content7CostItems.Count > 0)
        {
            for (int i = 0; i < Content7CostItems.Count; i++)
            {
                int consumeCondition = 0;
                int itemCount = Content7CostItems[i].itemchks.Count;
                for (int j = 0; j < Content7CostItems[i].itemchks.Count; j++)
                {

                    uint it_cid = Content7CostItems[i].itemchks[j].tpid;//获得一个消耗道具的id
                    uint it_cnt = Content7CostItems[i].itemchks[j].cnt;
                    int curNum = PlayerManager.bagPacks.GetItemCount((int)it_cid);
                    bool explenteEqualme = curNum >= it_cnt;
                    if (explenteEqualme)
                    {
                        ++consumeCondition;
                    }
                }
                if (consumeCondition == itemCount)
                {
                    // Per-recipe use counter, keyed by server id, character id and recipe id.
                    // ItemMergeRes raises it by one per confirmed merge, and the value 5 is the
                    // limit used across this tab.
                    int countState = PlayerPrefs.GetInt("wishRepice" + SystemManager.sid + "sid_" + PlayerManager.characterInfo.cid + "repiceid" + Content7CostItems[i].ComposeRepice, 0);
                    if (countState < 5)
                    {
                        SetRedTable(7, 1);
                        return;
                    }
                }
            }
        }
        SetRedTable(7, 0);
    }

    /// <summary>
    /// Draws one row per recipe, up to Content7objs.Length, and hides the rows beyond the recipe
    /// count. Each row's button is renamed to its recipe id for Content7Click. Material counts read
    /// "held/needed", red when short and green when enough; for example, 1 of 3 shows in red. The
    /// time label comes from the seventh app-act entry.
    /// </summary>
    public void InitConten7()
    {
        LoadTextrue(Content7_Texture, "cb_wish");

        List<msg_app_act> ActList = GameDataManager.playerFunData.GetCbAppActData();
        if (ActList.Count >= 7)
        {
            int starT = (int)ActList[6].starttm;
            int endT = (int)ActList[6].endtm;
            Content7_TimeLabel.text = setActTimeByTrick(starT, endT);
        }

        InitContent7Cost();
        if (Content7CostItems != null && Content7CostItems.Count > 0)
        {
            int havered = 0;
            for (int i = 0; i < Content7objs.Length; i++)
            {
                if (i <= Content7CostItems.Count - 1)
                {
                    Content7_RecipeItem[i].SetValue(Content7CostItems[i].ComposeTpid);
                    Content7_RecipeItem[i].SetItemNum((int)Content7CostItems[i].ComposeNum, 0);
                    Content7_GetBtn[i].gameObject.name = Content7CostItems[i].ComposeRepice.ToString();
                    int consumeCondition = 0;
                    int itemCount = Content7CostItems[i].itemchks.Count;
                    SetContent7Trs(i, itemCount ,Content7AddGrid[i]);
                    for (int j = 0; j < Content7_Item[i].Length; j++)
                    {
                        if (j <= itemCount - 1)
                        {
                            uint it_cid = Content7CostItems[i].itemchks[j].tpid;//获得一个消耗道具的id
                            uint it_cnt = Content7CostItems[i].itemchks[j].cnt;
                            Content7_Item[i][j].SetActive(true);
                            Content7_Item[i][j].SetValue((int)it_cid);
                            int curNum = PlayerManager.bagPacks.GetItemCount((int)it_cid);
                            bool explenteEqualme = curNum >= it_cnt;
                            if (explenteEqualme)
                            {
                                ++consumeCondition;
                            }
                            Content7_Item[i][j].ShowSpecialNum(!explenteEqualme ? "[ff0000]" + curNum + "/" + it_cnt + "[-]" : "[7afa69]" + curNum + "/" + it_cnt + "[-]");
                        }
                        else
                        {
                            Content7_Item[i][j].SetActive(false);
                        }
                    }

                    havered += SetContent7Btn(i, consumeCondition);
                }
                else
                {
                    Content7_RecipeItem[i].SetValue((BagItem)null);
                    Content7objs[i].SetActive(false);
                }
            }
            // SetContent7Btn only ever turns the badge on, so it is cleared here when no row was
            // claimable.
            if (havered <= 0)
            {
                SetRedTable(7, 0);
            }
        }
        Content7SrollView.SetDragAmount(0, 0, false);
    }
    /// <summary>
    /// Shifts the material grid and marker grid left or right so rows with fewer materials stay
    /// balanced. Positions are fixed for 1 to 5 materials. With 1 material the marker grid keeps
    /// its last position, and any other count leaves the material grid at the 5-material spot.
    /// </summary>
    private void SetContent7Trs(int i, int needItemCnt,Transform add)
    {
        Vector3 gridContentLoaction = new Vector3(-272.3f, 0, 0);
        switch (needItemCnt)
        {
            case 5:
                gridContentLoaction = new Vector3(-272.3f, 0, 0);
                add.localPosition = new Vector3(-228.6f, 0, 0);
                break;
            case 4:
                gridContentLoaction = new Vector3(-231.6f, 0, 0);
                add.localPosition = new Vector3(-188.4f, 0, 0);
                break;
            case 3:
                gridContentLoaction = new Vector3(-166.8f, 0, 0);
                add.localPosition = new Vector3(-123.1f, 0, 0);
                break;
            case 2:
                gridContentLoaction = new Vector3(-124.5f, 0, 0);
                add.localPosition = new Vector3(-80.8f, 0, 0);
                break;
            case 1:
                gridContentLoaction = new Vector3(-82.9f, 0, 0);
                break;

        }
        setAddGrid(needItemCnt,add);
        Content7GridItem[i].localPosition = gridContentLoaction;
    }
    /// <summary>
    /// Shows one fewer marker than materials. For 3 materials, children 0 and 1 stay active and the
    /// rest are hidden. The grid is then flagged to re-lay out.
    /// </summary>
    private void setAddGrid(int needItemCnt,Transform add)
    {
        for (int j = 0; j < add.childCount; j++)
        {
            if (j < needItemCnt-1)
            {
                add.GetChild(j).gameObject.SetActive(true);
            }
            else
            {
                add.GetChild(j).gameObject.SetActive(false);
            }
        }
        add.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// True when the recipe id is absent from the comma-separated list stored in PlayerPrefs under
    /// the server and character key.
    /// </summary>
    private bool CanCom(int RepicsID)
    {
        List<string> repices = getWishRepicePref();
        for (int k = 0; k < repices.Count; k++)
        {
            if (repices[k] == RepicsID.ToString())
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Collects the recipes that CanCom still allows, sorts them ascending, and returns true only
    /// when RepicsID is at most the smallest of them. An empty set returns false.
    /// </summary>
    private bool canGetCom(int RepicsID)
    {
        List<uint> repice = new List<uint>();
        for (int i = 0; i < Content7CostItems.Count; i++)
        {
            if (CanCom((int)Content7CostItems[i].ComposeRepice))
            {
                repice.Add(Content7CostItems[i].ComposeRepice);
            }
        }
        if(repice.Count<=0)
        {
            return false;
        }


        repice.Sort();
        uint maxrepice = repice[0];
        if (RepicsID <= maxrepice)
        {
            return true;
        }
        return false;
    }
     
    /// <summary>
    /// Adds one to the recipe's use counter. Recipe 0 is ignored, which also covers the case where
    /// no merge was recorded.
    /// </summary>
    private void setWishRepicePref(int RepiceID)
    {
        if (RepiceID == 0)
            return;
        int countState = PlayerPrefs.GetInt("wishRepice" + SystemManager.sid + "sid_" + PlayerManager.characterInfo.cid + "repiceid" + RepiceID, 0);
        PlayerPrefs.SetInt("wishRepice" + SystemManager.sid + "sid_" + PlayerManager.characterInfo.cid + "repiceid" + RepiceID, countState + 1);
    }
    /// <summary>
    /// Splits the stored string on commas and trims each part; an empty or missing value gives an
    /// empty list.
    /// </summary>
    private List<string> getWishRepicePref()
    {
        List<string> prefRepicesIDCount = new List<string>();
        string prefName = PlayerPrefs.GetString("wishRepice" + SystemManager.sid + "sid_" + PlayerManager.characterInfo.cid);
        if (string.IsNullOrEmpty(prefName))
        { }
        else if (prefName.split(",").Length <= 0)
        {
            prefRepicesIDCount.Add(prefName);
        }
        else if (prefName.split(",").Length > 0)
        {
            string[] name = prefName.split(",");
            for (int k = 0; k < name.Length; k++)
            {
                prefRepicesIDCount.Add(name[k].Trim());
            }
        }
        return prefRepicesIDCount;
    }
    /// <summary>
    /// Sets the button label and returns 1 when the row is claimable: every material is present in
    /// enough quantity and the recipe's counter is below 5. Child 1 is hidden only in that case. A
    /// counter of 5 or more shows the already-claimed label whatever the materials.
    /// </summary>
    private int SetContent7Btn(int i,int allMaterias)
    {
        int shouccessCount = 0;
        int countState = PlayerPrefs.GetInt("wishRepice" + SystemManager.sid + "sid_" + PlayerManager.characterInfo.cid + "repiceid" + Content7CostItems[i].ComposeRepice, 0);
        if (countState < 5)
        {
            Content7_GetBtn[i].transform.GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("kfact_actname", "rwd_get_rwd");
        }
        else
        {
            Content7_GetBtn[i].transform.GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("awd_sub", "login_award_1");
        }

        if (allMaterias == Content7CostItems[i].itemchks.Count)
        {
            if (countState < 5)
            {
                SetRedTable(7, 1);
                shouccessCount = 1;
                Content7_GetBtn[i].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                Content7_GetBtn[i].transform.GetChild(1).gameObject.SetActive(true);
            }
        }
        else
        {
            Content7_GetBtn[i].transform.GetChild(1).gameObject.SetActive(true);
        }
        return shouccessCount;
    }
    public void Content7Click(GameObject go)
    {
        // The button name is the recipe id set in InitConten7. If no recipe matches, index stays 0
        // and the first row's materials are sent.
        uint repice = Convert.ToUInt32(go.name);
        int index = 0;
        List<msg_modcnts> msgChks = new List<msg_modcnts>();
        if (Content7CostItems != null)
        {
            for (int i = 0; i < Content7CostItems.Count; i++)
            {
                if (repice == Content7CostItems[i].ComposeRepice)
                {
                    index = i;
                    break;
                }
            }
        }
        if (Content7_Item != null)
        {
            GuiBagItem[] FindItems = Content7_Item[index];
            // For each filled material slot, only the first bag stack of that type is used. It
            // sends the needed count or the stack's whole count, whichever is smaller; for
            // example, a need of 5 against a stack of 3 sends 3.
            for (int i = 0; i < FindItems.Length; i++)
            {
                if (FindItems[i].bagItem != null && FindItems[i].bagItem.info != null && FindItems[i].bagItem.info.tpid > 0)
                {
                    uint sendCnt = Content7CostItems[index].itemchks[i].cnt;
                    foreach (KeyValuePair<uint, BagItem> kv in PlayerManager.bagPacks.BagItemPackIndexs)
                    {
                        if (kv.Value.info.tpid == FindItems[i].bagItem.info.tpid)
                        {
                            msg_modcnts msgChk = new msg_modcnts();
                            msgChk.id = kv.Value.info.id;
                            msgChk.cnt = (sendCnt <= kv.Value.info.cnt) ? sendCnt : kv.Value.info.cnt;
                            msgChks.Add(msgChk);
                            break;
                        }
                    }
                }
            }
        }
        // The product count is taken right after the request is sent. At delay 20 a rise in that
        // count is recorded as one use, and at delay 30 tab 7 redraws if it is still on screen.
        GUIManager.ComposePanel.itm_merge(repice,null,msgChks,null,0);
        SetItemMerge((int)repice);
        DelayAction(20, ItemMergeRes);
        DelayAction(30, () =>
        {
            InitFestivalContent(null, null, null, 6, null);
        });
    }

    /// <summary>
    /// Finds the product type of the recipe, or 0 if it is unknown, and takes the bag count of that
    /// type. ItemMergeRes compares against this count.
    /// </summary>
    public void SetItemMerge(int recpie)
    {
        int tpid = 0;
        for (int i = 0; i < Content7CostItems.Count; i++)
        {
            if (Content7CostItems[i].ComposeRepice == recpie)
            {
                tpid = Content7CostItems[i].ComposeTpid;
                break;
            }
        }
        item_mergeRes = false;
        lasteTpid = tpid;
        lastRePice = recpie;
        lasteCnt = PlayerManager.bagPacks.GetItemCount(tpid);
    }

    /// <summary>
    /// Runs once per recorded merge. If the product count is now higher than the snapshot, for
    /// example 2 before and 3 after, the recipe's counter goes up by one and the flag blocks a
    /// second count. With no product type recorded it does nothing.
    /// </summary>
    public void ItemMergeRes()
    {
        if (!item_mergeRes)
        {
            if (lasteTpid <= 0)
                return;
            int res = PlayerManager.bagPacks.GetItemCount(lasteTpid);
            if (res > lasteCnt)
            {
                item_mergeRes = true;
                setWishRepicePref(lastRePice);
            }
        }
    }
    /// <summary>
    /// Tab 8 shows the first config row of type 14 as up to five reward slots, where slot i takes
    /// item field i+1 and a zero id hides it. Slots from index 5 on stay hidden. The time label
    /// comes from the eighth app-act entry, and the button is wired only once.
    /// </summary>
    public void initConten8()
    {
        LoadTextrue(Content8_Texture, "cb_fasionup");
        LoadTextrue(Content8_TextureBig, "cb_fasiondown");

        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(14);
        List<msg_app_act> ActList = GameDataManager.playerFunData.GetCbAppActData();
        if (ActList.Count >= 8)
        {
            int starT = (int)ActList[7].starttm;
            int endT = (int)ActList[7].endtm;
            Content8_TimeLabel.text = setActTimeByTrick(starT, endT);
        }
        for (int i = 0; i < Conotent8_items.Length; i++)
        {
            Conotent8_items[i].gameObject.SetActive(false);
            if (i == 0 && datas[0].item1Id != 0)
            {
                Conotent8_items[i].gameObject.SetActive(true);
                Conotent8_items[i].SetValue(datas[0].item1Id);
                Conotent8_items[i].ShowSpecialNum(datas[0].item1Numb.ToString());
            }
            else if (i == 1 && datas[0].item2Id != 0)
            {
                Conotent8_items[i].gameObject.SetActive(true);
                Conotent8_items[i].SetValue(datas[0].item2Id);
                Conotent8_items[i].ShowSpecialNum(datas[0].item2Numb.ToString());

            }
            else if (i == 2 && datas[0].item3Id != 0)
            {
                Conotent8_items[i].gameObject.SetActive(true);
                Conotent8_items[i].SetValue(datas[0].item3Id);
                Conotent8_items[i].ShowSpecialNum(datas[0].item3Numb.ToString());

            }
            else if (i == 3 && datas[0].item4Id != 0)
            {
                Conotent8_items[i].gameObject.SetActive(true);
                Conotent8_items[i].SetValue(datas[0].item4Id);
                Conotent8_items[i].ShowSpecialNum(datas[0].item4Numb.ToString());
            }
            else if (i == 4 && datas[0].item5Id != 0)
            {
                Conotent8_items[i].gameObject.SetActive(true);
                Conotent8_items[i].SetValue(datas[0].item5Id);
                Conotent8_items[i].ShowSpecialNum(datas[0].item5Numb.ToString());
            }
        }

        if (fitset8)
        {
            AddClick(Content8_btn, Content8Onclick);
            fitset8 = false;
        }
    }

    /// <summary>
    /// When the config row has a card id, it plays a sound and opens the shop second pad to buy one
    /// of that item with usegold false; a card id of 0 or less does nothing.
    /// </summary>
    public void Content8Onclick()
    {
        FestivalAcitveData[] datas = SystemManager.database.getFestivalActiveDatasbyType(14);
        if (datas[0].cardid > 0)
        {
            GameManager.audioManager.PlayAndCacheSoundWithName("new_xy_11");

            TempShop temp = new TempShop();
            temp.buyType = "shop";
            temp.tpid = (uint)datas[0].cardid;
            temp.npcid = 0;
            temp.usegold = false;
            temp.gift_cid = -1;
            temp.cnt = 1;
            temp.mktp = 1;
            temp.buydata = null;
            UIToolTipManager.Instance.ShowShopSecondPad(true, temp);
        }
    }


    /// <summary>
    /// The texture arrives by callback. It is applied and its name is recorded for unloading only
    /// when loading succeeds, and repeated loads of the same name are recorded once.
    /// </summary>
    public void LoadTextrue(UITexture tex, string texName)
    {
        LuaHelper.LoadTexture(texName, (Texture2D tx) =>
        {
            if (tx != null)
            {
                tex.mainTexture = tx;
                if (!loadedTextureNames.Contains(texName))
                {
                    loadedTextureNames.Add(texName);
                }
            }
        });
    }
    /// <summary>
    /// Act ids are 1-based tab numbers. A tab is open when the server time in seconds,
    /// cur_server_tm / 1000, is at or after starttm and before endtm. For example, id 3 with start
    /// 100 and end 200 at time 150 sets FesOpenStatus[2] = 1. Ids outside 1..8 are logged and
    /// skipped, tabs missing from data keep their old status, and the main icon is refreshed even
    /// for null data.
    /// </summary>
    public void SetFesOpenStatusValue(List<msg_app_act> data)
    {
        if (data != null)
        {
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].id > 0 && (data[i].id - 1) < FesOpenStatus.Length)
                {
                    if (((long)NetSocket.Connection.cur_server_tm / 1000 - (long)data[i].starttm) >= 0 && ((long)NetSocket.Connection.cur_server_tm / 1000 - (long)data[i].endtm) < 0)
                    {
                        FesOpenStatus[data[i].id - 1] = 1;
                    }
                    else
                    {
                        FesOpenStatus[data[i].id - 1] = 0;
                    }
                }
                else
                {
                    LoggerHelper.Error("It's error in msg_fes_open data[" + i + "].id is " + data[i].id + " Out of class Pad_CbActive 'FesOpenStatus' bounds");
                }
            }

        }
        GUIManager.MainGUIPanel.SetCbIconStatus();
    }
    /// <summary>
    /// Toggles the cost-rank popup; both the rank button and its background call this, so clicking
    /// the background closes an open popup.
    /// </summary>
    public void OnClickRankPanel()
    {
        Content6RankPanel.gameObject.SetActive(!Content6RankPanel.gameObject.activeSelf);
    }
}
