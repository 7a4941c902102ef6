/*
 * Runs a store window with four top tabs: a shop with five sub-pages, a recharge list, a VIP card
 * and a bag-recharge list. ShowPad debounces open and close calls, selects the remembered top tab,
 * then loads the shop, the VIP panel, the recharge rows and a bag-shop request, in that order.
 * Shop data comes from market config and passes through a chain of filters (attribute checks, VIP
 * gating, reset-level block lists, time windows, hidden ids) into ShopItmsInfo lists that are
 * grouped by page. The first open creates one shopItem slot per entry, and later opens only
 * re-bind those slots. VIP state arrives through a callback, and the blocked bag ids arrive as a
 * server reply that rebuilds the bag list. Purchases leave either as a shop pad request or as a
 * JSON payment string passed to SdkHelper.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Cross;

/// <summary>
/// The data lists, slot lists and one-shot flags are instance fields shared by all tabs and kept
/// between shows. OnDisable resets only CurrentToggle.
/// </summary>
public class OnlineShop : PadBase
{
    /// <summary>
    /// Shared background that ToggleValueChanged turns on for every top tab.
    /// </summary>
    public GameObject BGObj;
    /// <summary>
    /// Highlight objects for the four top tabs. ToggleValueChanged keeps exactly one of them
    /// active.
    /// </summary>
    public GameObject BtnOnline;
    public GameObject Btnschool;
    public GameObject BtnOnVip;
    public GameObject BtnBag;
    // UI_REC_SHOP ============================================================
    //=================================================
    public GameObject Hot_panel;
    /// <summary>
    /// Containers for the shop sub-pages. ChangeTog activates one of them and points the background
    /// drag at its UIScrollView. Each container also carries a ScrollViewLimitControl sized in rows
    /// of three.
    /// </summary>
    public GameObject Grow_panel;
    public GameObject consumables_panel;
    public GameObject BndSell_panel;
    public GameObject goldsell_panel;
    /// <summary>
    /// Cloned once per data entry by CreatShopItems. The clone must carry a shopItem component.
    /// </summary>
    public GameObject ItemPrefab;
    public UIToggle consumablesToggle;
    //=================================================
    public List<shopItem> homeitems;
    /// <summary>
    /// Slot lists filled on the first open, one slot per data entry, in the same order as the
    /// matching data list. The showXPage methods bind slot i to entry i.
    /// </summary>
    public List<shopItem> growitems;
    public List<shopItem> consumablesitems;
    public List<shopItem> bndsellitems;
    public List<shopItem> goldItems;
    /// <summary>
    /// Hot sub-tab toggle. ShowPad turns it on when the shop is the remembered top tab.
    /// </summary>
    public UIToggle hometog;

    // UI_DB_REC_VIP ============================================================
    //=================================================
    public GameObject bg;
    /// <summary>
    /// Parent of the shop sub-tab toggles. SetTog and ShowPad(bool, int) find those toggles by
    /// GameObject name.
    /// </summary>
    public GameObject toggleParent;
    /// <summary>
    /// Cloned five times into itemParent by creatckbagvip.
    /// </summary>
    public GuiBagItem templateBgVip;
    public UILabel lableName;
    public GameObject state;
    public UILabel day;
    public UILabel btn_get_text;
    public UILabel btn_get_buy;
    /// <summary>
    /// Hidden by UpdateVip once the VIP reward has been taken.
    /// </summary>
    public GameObject downObg;
    /// <summary>
    /// Claim button. It is enabled only while a VIP player has hasGetaward false.
    /// </summary>
    public UIButton bottom;
    public GameObject bottom1;
    public GameObject itemParent;
    /// <summary>
    /// Reward preview slots. SetAward writes configured ids into them by index.
    /// </summary>
    public GuiBagItem[] awardItems;
    /// <summary>
    /// Set by refreshVipUI from the level 2 reward entry and read by UpdateVip. It starts false and
    /// keeps its value when the VIP data carries no reward list.
    /// </summary>
    private bool hasGetaward = false;
    //=================================================
    public UISprite buttonBg;

    /// <summary>
    /// Top tab toggles. ShowPad picks one from CurrentToggle (1 ShopToggle, 2 RecToggle, 3
    /// VipToggle, 4 BagToggle), and BagGetData hides BagToggle when no bag row is visible.
    /// </summary>
    public UIToggle VipToggle;
    public UIToggle ShopToggle;
    public UIToggle RecToggle;
    public UIToggle BagToggle;

    // UI_TOPREC==========================================================
    //=================================================
    public Transform PrefabList;
    /// <summary>
    /// ItemsList holds the recharge reward slots. BagPrefabList holds the bag rows and is laid out
    /// by a UIGrid.
    /// </summary>
    public Transform ItemsList;
    public Transform BagPrefabList;
    public UILabel PriceOfYB;
    public GameObject YBPrefab;
    /// <summary>
    /// One row per Recharges entry, created by CreatYBprefab on the first GetData call. The list is
    /// null until then.
    /// </summary>
    private List<Ybprefab> Ybprefabs;
    /// <summary>
    /// One row per Recharges1 entry, created by CreatBagprefab on the first BagGetData call.
    /// </summary>
    private List<Ybprefab> Bgprefabs;
    /// <summary>
    /// SetItems writes indices 0 to 4, so Items and BagItems each need at least five slots.
    /// </summary>
    public GuiBagItem[] Items;
    public GuiBagItem[] BagItems;
    private int selected = 0;
    public GuiBagItem templateBgRec;

    //==================================================

    private int CurPanelIndex = 1;
    /// <summary>
    /// Guards one-time slot creation. CreatAllPagePrefab and refreshItems both read it, so OpenShop
    /// clears it only after both have run.
    /// </summary>
    private bool _isfirstOpen = true;
    /// <summary>
    /// Top tab to select on the next accepted show. OnDisable sets it back to 1.
    /// </summary>
    public int CurrentToggle = 1;
    //BAGSHOP
     Dictionary<string, int> shieldBagShop = new Dictionary<string, int>();

    //TOPUP
    private bool isGetVip = false;

    // SHOP 热卖
    List<ShopItmsInfo> _ItemspageBag = new List<ShopItmsInfo>();
    /// <summary>
    /// Keyed by page number like _pageItems. initPacbag rebuilds it.
    /// </summary>
    Dictionary<int, List<ShopItmsInfo>> _pageItemsBag = new Dictionary<int, List<ShopItmsInfo>>();
    /// <summary>
    /// Converted data lists: _sell_bdyb feeds the BndSell page and is filled by initBndSell, and
    /// _hot_sell feeds the hot page and is filled by initHome.
    /// </summary>
    List<ShopItmsInfo> _sell_bdyb = new List<ShopItmsInfo>();
    List<ShopItmsInfo> _hot_sell = new List<ShopItmsInfo>();
    List<ShopItmsInfo> _qsell_normal = new List<ShopItmsInfo>();

    // SHOP
    private List<ShopItmsInfo> _Itemspage = new List<ShopItmsInfo>();
    /// <summary>
    /// Sell items grouped by page. After initSell it always has keys 1, 4 and 5, which feed the
    /// grow, consumables and goldsell sub-pages.
    /// </summary>
    private Dictionary<int, List<ShopItmsInfo>> _pageItems = new Dictionary<int, List<ShopItmsInfo>>();
    /// <summary>
    /// Config keys whose presence makes _ispet return true.
    /// </summary>
    private string[] _petarr = new string[] { "pet", "petskil", "pettrexp", "pettatt", "petqual", "petact", "petskslot", "petgrid", "petrattper" };
    /// <summary>
    /// Config keys checked by _isequip.
    /// </summary>
    private string[] equiparr = new string[] { "pos", "eqp_forge", "eqp_sup_frg_en", "eqp_add_att", "eqp_forge_prt", "eqp_trans", "stn_emb", "stn_rmv", "stn_merge", "eqp_merg" };

    // DBMKT

    private List<ShopItmsInfo> _dbmktItems = new List<ShopItmsInfo>();
    /// <summary>
    /// Market discount set by set_dbmkt_items. It is 1 when the server sends none.
    /// </summary>
    private int _discnt = 1;
    private int _curRightPage = 1;
    private int _rightPageCount = 3;
    private int _maxRightPage;
    private List<ShopItmsInfo> _curShowDbmktItems = new List<ShopItmsInfo>();
    /// <summary>
    /// One-shot flags: first guards CreatYBprefab, isfirst guards CreatBagprefab, and isfirstnum
    /// guards the automatic selection of the first visible bag row.
    /// </summary>
    private bool first = true;
    private bool isfirst = true;
    private bool isfirstnum = true;
    Dictionary<int, int> needshieldDic = new Dictionary<int, int>();
    /// <summary>
    /// Only records the tab. It takes effect at the next ShowPad(true) that passes the 0.5 s
    /// debounce.
    /// </summary>
    public void SetCurrentToggle(int id)
    {
        this.CurrentToggle = id;
    }

    /// <summary>
    /// Reads PlayerManager.characterInfo and SdkHelper.instence for a log line, so both must exist
    /// before this pad awakes.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Debug.Log("cid ===" + PlayerManager.characterInfo.cid + "uid====+ " + PlayerManager.characterInfo.uid +
           "u8userid ======+ " + SdkHelper.instence.userID);

    }
    /// <summary>
    /// Because CurrentToggle returns to 1, a later open lands on the shop tab unless
    /// SetCurrentToggle runs before ShowPad.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        CurrentToggle = 1;
    }
    /// <summary>
    /// Callback for the top tab toggles. It ignores a toggle being turned off and any toggle
    /// outside group 51, then matches by GameObject name. An unmatched name still plays the click
    /// sound but changes nothing else.
    /// </summary>
    public void ToggleValueChanged()
    {
        if (UIToggle.current.value)
        {
            if (UIToggle.current.group == 51)
            {
                if (UIToggle.current.name == "BtnOnline")
                {
                    BtnOnline.SetActive(true);
                    Btnschool.SetActive(false);
                    BtnOnVip.SetActive(false);
                    BtnBag.SetActive(false);
                    BGObj.SetActive(true);
                    SetCurrentToggle(1);

                }
                else if (UIToggle.current.name == "Btnschool")
                {
                    Btnschool.SetActive(true);
                    BtnOnVip.SetActive(false);
                    BtnOnline.SetActive(false);
                    BtnBag.SetActive(false);
                    BGObj.SetActive(true);
                    SetCurrentToggle(2);

                }
                else if (UIToggle.current.name == "BtnOnVip")
                {
                    BtnOnVip.SetActive(true);
                    BtnOnline.SetActive(false);
                    Btnschool.SetActive(false);
                    BtnBag.SetActive(false);
                    BGObj.SetActive(true);
                    SetCurrentToggle(3);
                }
                else if (UIToggle.current.name == "BtnBag")
                {
                    BtnBag.SetActive(true);
                    BtnOnVip.SetActive(false);
                    BtnOnline.SetActive(false);
                    Btnschool.SetActive(false);
                    BGObj.SetActive(true);
                    SetCurrentToggle(4);
                }
                // 播放点击声音
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            }
        }
    }
    /// <summary>
    /// Callback for the shop sub-tab toggles in group 52. An unknown name keeps the previous
    /// CurPanelIndex, and ChangeTog then redisplays that page.
    /// </summary>
    public void ShopValueChanged()
    {
        if (UIToggle.current.value)
        {
            if (UIToggle.current.group == 52)
            {
                if (UIToggle.current.name == "hot")
                {
                    this.CurPanelIndex = 1;
                }
                else if (UIToggle.current.name == "grow")
                {
                    this.CurPanelIndex = 2;
                }
                else if (UIToggle.current.name == "consumables")
                {
                    this.CurPanelIndex = 3;
                }
                else if (UIToggle.current.name == "BndSell")
                {
                    this.CurPanelIndex = 4;
                }
                else if (UIToggle.current.name == "goldsell")
                {
                    this.CurPanelIndex = 5;
                }
                ChangeTog(CurPanelIndex);
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            }
        }
    }

    /// <summary>
    /// The search includes inactive toggles, so every sub-tab is reactivated before the named one
    /// is turned on and the rest are turned off. Only grow, consumables and BndSell call ChangeTog
    /// here. Any other name changes only the toggle states.
    /// </summary>
    public void SetTog(string name)
    {
        UIToggle[] toggles = toggleParent.GetComponentsInChildren<UIToggle>(true);
        for (int i = 0; i < toggles.Length; i++)
        {
            toggles[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < toggles.Length; i++)
        {
            UIToggle center = toggles[i];
            if (center.name == name)
            {
                if (name == "grow")
                {
                    ChangeTog(2);
                }
                else if (name == "consumables")
                {
                    ChangeTog(3);
                }
                else if (name == "BndSell")
                {
                    ChangeTog(4);
                }
                center.Set(true);
            }
            else
            {
                center.Set(false);
            }
        }
    }
    #region home
    /// <summary>
    /// Each branch refreshes, shows one panel, hides the other four and hands the background's
    /// UIDragScrollView to that panel, so a drag on empty space scrolls the visible list.
    /// refreshItems picks its page from the CurPanelIndex field, not from this argument. Values
    /// outside 1 to 5 do nothing.
    /// </summary>
    private void ChangeTog(int _CurPanelIndex)
    {
        if (_CurPanelIndex == 1)
        {
            refreshItems();
            Hot_panel.SetActive(true);
            Grow_panel.SetActive(false);
            consumables_panel.SetActive(false);
            BndSell_panel.SetActive(false);
            goldsell_panel.SetActive(false);
            bg.GetComponent<UIDragScrollView>().scrollView = Hot_panel.GetComponent<UIScrollView>();
        }
        else if (_CurPanelIndex == 2)
        {
            refreshItems();
            Hot_panel.SetActive(false);
            Grow_panel.SetActive(true);
            consumables_panel.SetActive(false);
            BndSell_panel.SetActive(false);
            goldsell_panel.SetActive(false);
            bg.GetComponent<UIDragScrollView>().scrollView = Grow_panel.GetComponent<UIScrollView>();
        }
        else if (_CurPanelIndex == 3)
        {
            refreshItems();
            Hot_panel.SetActive(false);
            Grow_panel.SetActive(false);
            consumables_panel.SetActive(true);
            BndSell_panel.SetActive(false);
            goldsell_panel.SetActive(false);
            bg.GetComponent<UIDragScrollView>().scrollView = consumables_panel.GetComponent<UIScrollView>();
        }
        else if (_CurPanelIndex == 4)
        {
            refreshItems();
            Hot_panel.SetActive(false);
            Grow_panel.SetActive(false);
            consumables_panel.SetActive(false);
            goldsell_panel.SetActive(false);
            BndSell_panel.SetActive(true);
            bg.GetComponent<UIDragScrollView>().scrollView = BndSell_panel.GetComponent<UIScrollView>();
        }
        else if (_CurPanelIndex == 5)
        {
            refreshItems();
            Hot_panel.SetActive(false);
            Grow_panel.SetActive(false);
            consumables_panel.SetActive(false);
            BndSell_panel.SetActive(false);
            goldsell_panel.SetActive(true);
            bg.GetComponent<UIDragScrollView>().scrollView = goldsell_panel.GetComponent<UIScrollView>();
        }
    }
    /// <summary>
    /// The five reward slots are rebuilt before UpdateAll, because the VIP callback path ends in
    /// SetAward, which writes into awardItems.
    /// </summary>
    public void OpenVip()
    {
        creatckbagvip();
        playerName();
        UpdateAll();
    }
    public void OpenShop()
    {
        // Inside a battle-server level the shop does not open. A server error text from the
        // language table is shown instead.
        if (GameDataManager.levelData.IsInBattleSrvLvl())
        {
            System.String a = SystemManager.database.GetLanguagePark("ServerErrorCode", "-1902");
            UIToolTipManager.Instance.ShowPopTipMessage(a, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }
        // The daily item data is requested on every open that gets past the battle-server check,
        // before the first-open branch.
        GameDataManager.playerFunData.GetShopDayItemData();
        // On the first open, the data lists must exist before CreatAllPagePrefab sizes the slots
        // from them, and _isfirstOpen must still be true for both that call and refreshItems.
        // Later opens reuse the slots and data and only re-show the current page. RefreshShopData
        // is the path that rebuilds the data.
        if (_isfirstOpen)
        {
            createLoadData();
            getHotSellData();
            CreatAllPagePrefab();
            refreshItems();
            _isfirstOpen = false;
            return;
        }
        else
        {
            ChangeTog(CurPanelIndex);
            return;
        }
    }
    /// <summary>
    /// Setting transform.parent keeps the world scale, so localScale is reset to one afterwards to
    /// match the panel.
    /// </summary>
    shopItem CreatShopItems(Transform list)
    {
        GameObject mObj = (GameObject)GameObject.Instantiate(ItemPrefab);
        mObj.transform.parent = list;
        mObj.transform.localScale = Vector3.one;
        return mObj.GetComponent<shopItem>();
    }
    /// <summary>
    /// Creates one slot per hot entry and sets the scroll limit in rows of three: 7 entries give
    /// ceil(7 / 3) = 3 rows. The grow, consumables, BndSell and goldsell versions below do the same
    /// for their own lists.
    /// </summary>
    void SetHomePebab()
    {
        if (_hot_sell == null) return;
        for (int ss = 0; ss < _hot_sell.Count; ss++)
        {
            homeitems.Add(CreatShopItems(Hot_panel.transform));
        }
        Hot_panel.GetComponent<ScrollViewLimitControl>().limitCount = Mathf.CeilToInt((float)_hot_sell.Count / 3);
    }
    void SetgrowPrefab()
    {
        // Keys 1, 4 and 5 exist only after initSell has run, so this indexer throws
        // KeyNotFoundException if it is reached before createLoadData.
        if (_pageItems[1] == null) return;
        for (int ss = 0; ss < _pageItems[1].Count; ss++)
        {
            growitems.Add(CreatShopItems(Grow_panel.transform));
        }
        Grow_panel.GetComponent<ScrollViewLimitControl>().limitCount = Mathf.CeilToInt((float)_pageItems[1].Count / 3);
    }

    void SetconsumablesPrefab()
    {
        if (_pageItems[4] == null) return;
        for (int ss = 0; ss < _pageItems[4].Count; ss++)
        {
            consumablesitems.Add(CreatShopItems(consumables_panel.transform));
        }
        consumables_panel.GetComponent<ScrollViewLimitControl>().limitCount = Mathf.CeilToInt((float)_pageItems[4].Count / 3);
    }
    void SetBndSellPrefab()
    {
        if (_sell_bdyb == null) return;
        for (int ss = 0; ss < _sell_bdyb.Count; ss++)
        {
            bndsellitems.Add(CreatShopItems(BndSell_panel.transform));
        }
        BndSell_panel.GetComponent<ScrollViewLimitControl>().limitCount = Mathf.CeilToInt((float)_sell_bdyb.Count / 3);
    }
    void SetGoldSellPrefab()
    {
        if (_pageItems[5] == null) return;
        for (int ss = 0; ss < _pageItems[5].Count; ss++)
        {
            goldItems.Add(CreatShopItems(goldsell_panel.transform));
        }
        goldsell_panel.GetComponent<ScrollViewLimitControl>().limitCount = Mathf.CeilToInt((float)_pageItems[5].Count / 3);
    }
    /// <summary>
    /// Reached from the first-open path. The flag check means a later call would add nothing, so
    /// slot counts stay fixed from the first open.
    /// </summary>
    void CreatAllPagePrefab()
    {
        if (_isfirstOpen)
        {
            SetHomePebab();
            SetgrowPrefab();
            SetconsumablesPrefab();
            SetBndSellPrefab();
            SetGoldSellPrefab();
        }
    }
    /// <summary>
    /// Does nothing while the pad is hidden. During the first open it always fills the hot page,
    /// whatever CurPanelIndex holds.
    /// </summary>
    private void refreshItems(List<shopItem> itemArr = null)
    {
        if (!IsShow()) return;
        if (_isfirstOpen)
        {
            showHomePage();
        }
        else
        {
            if (CurPanelIndex == 1)
            {
                showHomePage();
            }
            else if (CurPanelIndex == 2)
            {
                showGrowPage();
            }
            else if (CurPanelIndex == 3)
            {
                showConsumablesPage();
            }
            else if (CurPanelIndex == 4)
            {
                showBndSellPage();
            }
            else if (CurPanelIndex == 5)
            {
                showGoldSellPage();
            }
        }
    }
    /// <summary>
    /// Binds entry i to slot i. If the data has more entries than slots, the extra entries are
    /// skipped. If it has fewer, the leftover slots keep whatever they showed before. The four page
    /// methods below follow the same rule.
    /// </summary>
    void showHomePage()
    {
        if (homeitems == null) return;
        for (int ss = 0; ss < _hot_sell.Count; ss++)
        {
            if (ss < homeitems.Count)
            {
                homeitems[ss].SetInfo(_hot_sell[ss]);
            }
        }
    }
    void showGrowPage()
    {
        if (growitems == null) return;
        for (int ss = 0; ss < _pageItems[1].Count; ss++)
        {
            if (ss < growitems.Count)
            {
                growitems[ss].SetInfo(_pageItems[1][ss]);
            }
        }
    }
    void showConsumablesPage()
    {
        if (consumablesitems == null) return;
        for (int ss = 0; ss < _pageItems[4].Count; ss++)
        {
            if (ss < consumablesitems.Count)
            {
                consumablesitems[ss].SetInfo(_pageItems[4][ss]);
            }
        }
    }

    void showBndSellPage()
    {
        if (bndsellitems == null) return;
        for (int ss = 0; ss < _sell_bdyb.Count; ss++)
        {
            if (ss < bndsellitems.Count)
            {
                bndsellitems[ss].SetInfo(_sell_bdyb[ss]);
            }
        }
    }

    void showGoldSellPage()
    {
        if (goldItems == null) return;
        for (int ss = 0; ss < _pageItems[5].Count; ss++)
        {
            if (ss < goldItems.Count)
            {
                goldItems[ss].SetInfo(_pageItems[5][ss]);
            }
        }
    }
    /// <summary>
    /// Goes through the debounced ShowPad, so a close within 0.5 s of the last accepted show or
    /// hide is ignored.
    /// </summary>
    public void closePanel()
    {
        ShowPad(false);
    }

    #endregion


    /// <summary>
    /// Opens or closes the pad, then for type 2, 3 or 4 selects the grow, consumables or BndSell
    /// sub-tab through DelayAction instead of directly. Other types keep the default selection.
    /// Each lambda captures its own tog because the variable is declared inside the loop. Only
    /// active toggles are searched. The selection is scheduled even when the inner ShowPad call was
    /// debounced.
    /// </summary>
    public override void ShowPad(bool isShow, int type)
    {
        ShowPad(isShow);
        if (isShow)
        {
            if (type == 4)
            {
                UIToggle[] toggles = this.toggleParent.GetComponentsInChildren<UIToggle>();
                for (int i = 0; i < toggles.Length; i++)
                {
                    UIToggle tog = toggles[i];
                    if (tog.name == "BndSell")
                        DelayAction(1, () => { tog.Set(true); });
                }
            }
            else if (type == 3)
            {
                UIToggle[] toggles = this.toggleParent.GetComponentsInChildren<UIToggle>();
                for (int i = 0; i < toggles.Length; i++)
                {
                    UIToggle tog = toggles[i];
                    if (tog.name == "consumables")
                        DelayAction(1, () => { tog.Set(true); });
                }
            }
            else if (type == 2)
            {
                UIToggle[] toggles = this.toggleParent.GetComponentsInChildren<UIToggle>();
                for (int i = 0; i < toggles.Length; i++)
                {
                    UIToggle tog = toggles[i];
                    if (tog.name == "grow")
                        DelayAction(1, () => { tog.Set(true); });
                }
            }
        }
    }

    /// <summary>
    /// Real time of the last accepted ShowPad call. It starts at 0, so a call is accepted once more
    /// than 0.5 s have passed since startup.
    /// </summary>
    private float cacheTime = 0;
    private bool cacheShow = false;
    /// <summary>
    /// Accepts a call only when more than 0.5 s of unscaled real time have passed since the
    /// previous accepted call, whether that call was a show or a hide. For example, a show at 10.0
    /// s followed by a hide at 10.3 s drops the hide.
    /// </summary>
    public override void ShowPad(bool isShow)
    {
        if (Time.realtimeSinceStartup - cacheTime > 0.5f)
        {
            cacheTime = Time.realtimeSinceStartup;
            base.ShowPad(isShow);
            if (isShow)
            {
                // Plugin calls made on every accepted show.
                IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.showPopUp("vanvanshop");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("menu_system_store");
                // Maps CurrentToggle to a top tab toggle. Any other value leaves the tabs
                // unchanged.
                if (CurrentToggle == 1)
                {
                    ShopToggle.value = true;
                    hometog.value = true;
                }
                else if (CurrentToggle == 3)
                {
                    VipToggle.value = true;
                }
                else if (CurrentToggle == 2)
                {
                    RecToggle.value = true;
                }
                else if (CurrentToggle == 4)
                {
                    BagToggle.value = true;
                }
                // Order matters here. Ybprefabs exists only after GetData has created the rows,
                // and index 1 needs at least two recharge entries. The bag request is sent last,
                // and its reply is handled later in GetBagShopData.
                OpenShop();
                OpenVip();
                GetData();
                Ybprefabs[1].OnClickThis();
                GetBagShopIsOK();
            }
        }
    }

    /// <summary>
    /// Sets only the index. Nothing is redrawn until the next ChangeTog or refreshItems.
    /// </summary>
    public void SetToogleValue(int value_)
    {
        CurPanelIndex = value_;
    }
    /// <summary>
    /// Asks the server for the blocked bag-shop ids. The reply comes back through GetBagShopData.
    /// </summary>
    public void GetBagShopIsOK()
    {
        NetSocket.Request.c2s_sell_data request = new NetSocket.Request.c2s_sell_data();
        NetworkManager.ClientHandle.Send(request);
    }
    /// <summary>
    /// Replaces the blocked-id map with the reply and rebuilds the bag list. Dictionary.Add throws
    /// if one reply repeats an id. Each cnt is cast to int.
    /// </summary>
    public void GetBagShopData(NetSocket.Request.s2c_sell_data msg)
    {
        shieldBagShop.Clear();
        for (int i = 0; i < msg.data.Count; i++)
        {
            shieldBagShop.Add(msg.data[i].id, (int)msg.data[i].cnt);
        }
        BagGetData();
    }

    /// <summary>
    /// Rebuilds the hot, BndSell and page-grouped sell lists from config. It does not create or
    /// resize slots.
    /// </summary>
    private void createLoadData()
    {
        initHome();
        initBndSell();
        initSell();
    }

    public void initPacbag()
    {
        // Nothing in this method reads items, dt or di. _divide_page fills _pageItemsBag here.
        Cross.Variant items = LoadConfigManager.svrMarketConfig.get_sell_items();
        int dt = 0;
        int di = 0;
        if (_ItemspageBag.Count > 0 || this._pageItemsBag.Count > 0)
        {
            _ItemspageBag.Clear();
            _pageItemsBag.Clear();
        }
        // Regroups _ItemspageBag into _pageItemsBag, then orders every page by idx through
        // sortpageItems.
        _divide_page(_ItemspageBag, _pageItemsBag);
        sortpageItems();
    }
    private void sortpageItems()
    {
        foreach (var item in this._pageItemsBag)
        {
            List<ShopItmsInfo> _pginfo = item.Value;
            _pginfo.Sort(sortsellByIdx);
        }
    }
    // ===========================热卖展示（Item&BndItem）======================================
    public void initHome()
    {
        // Hot entries pass the attribute, time-window and hidden-id filters. No reset-level or VIP
        // filter is applied to them.
        Cross.Variant arr = LoadConfigManager.svrMarketConfig.get_hot_items();

        Cross.Variant hotArr_ = new Cross.Variant();
        Cross.Variant conf;
        // Cleared before reloading, so repeated calls from RefreshShopData do not add duplicates.
        if (_hot_sell.Count > 0)
        {
            _hot_sell.Clear();
        }
        arr = getCarrItem(arr);
        arr = _check_tm(arr);

        arr = checkNotShowInShopItem(arr);
        for (int i = 0; i < arr.Count; i++)
        {
            hotArr_ = arr[i];
            // An entry with showPage 1 is converted as configured. Any other entry is looked up in
            // the market sell list by item_id, and that market record is added instead, but only
            // when the entry's item config exists and its show flag is not 0.
            if (hotArr_ != null && hotArr_.ContainsKey("showPage") && hotArr_["showPage"]._int == 1)
            {
                hot_sell_add(hotArr_);
            } else
            {
                conf = is_conf_ok(hotArr_);
                Cross.Variant mmarketItem = LoadConfigManager.svrMarketConfig.get_market_sellitem_by_tpid(hotArr_["item_id"]._int);

                if (conf != null && mmarketItem != null)
                {
                    hot_sell_add(mmarketItem);
                }
            }
        }
    }
    /// <summary>
    /// Copies only keys present in the entry, so absent fields keep ShopItmsInfo's defaults. Unlike
    /// _Itemspagadd it reads desc. It does not read page, which only _divide_page uses.
    /// </summary>
    void hot_sell_add(Variant bndObj)
    {
        ShopItmsInfo pci = new ShopItmsInfo();
        if (bndObj.ContainsKey("tpid"))
        {
            pci.tpid = bndObj["tpid"]._uint;
        }
        if (bndObj.ContainsKey("cntleft"))
        {
            pci.cntleft = bndObj["cntleft"]._uint;
        }
        if (bndObj.ContainsKey("stm"))
        {
            pci.stm = bndObj["stm"]._uint;
        }
        if (bndObj.ContainsKey("estm"))
        {
            pci.estm = bndObj["estm"]._uint;
        }
        if (bndObj.ContainsKey("dstm"))
        {
            pci.dstm = bndObj["dstm"]._uint;
        }
        if (bndObj.ContainsKey("destm"))
        {
            pci.destm = bndObj["destm"]._uint;
        }
        if (bndObj.ContainsKey("sl_stm"))
        {
            pci.sl_stm = bndObj["sl_stm"]._uint;
        }
        if (bndObj.ContainsKey("yb"))
        {
            pci.yb = bndObj["yb"]._uint;
        }
        if (bndObj.ContainsKey("pcnt"))
        {
            pci.pcnt = bndObj["pcnt"]._uint;
        }
        if (bndObj.ContainsKey("item_id"))
        {
            pci.item_id = bndObj["item_id"]._uint;
        }
        if (bndObj.ContainsKey("broadcast"))
        {
            pci.broadcast = bndObj["broadcast"]._uint;
        }
        if (bndObj.ContainsKey("idx"))
        {
            pci.idx = bndObj["idx"]._uint;
        }
        if (bndObj.ContainsKey("showeff"))
        {
            pci.showeff = bndObj["showeff"]._uint;
        }
        if (bndObj.ContainsKey("daycanbuy"))
        {
            pci.daycanbuy = bndObj["daycanbuy"]._uint;
        }
        if (bndObj.ContainsKey("desc"))
        {
            pci.desc = bndObj["desc"]._str;
        }
        this._hot_sell.Add(pci);
    }
    // ===========================热卖推荐展示（BndItem）======================================
    void initBndSell()
    {
        // A null config returns before the list is cleared, so the previous BndSell list stays.
        Cross.Variant str = LoadConfigManager.svrMarketConfig.get_bndsell_items();
        if (str == null) return;
        if (_sell_bdyb.Count > 0) _sell_bdyb.Clear();
        Cross.Variant bndObj = new Cross.Variant();

        str = this.getCarrItem(str);

        // Filter order: attribute checks, reset-level block list, time window, then hidden ids.
        str = this.filterRetlvl(str);
        str = _check_tm(str);
        str = this.checkNotShowInShopItem(str);
        for (int i = 0; i < str.Count; i++)
        {
            bndObj = str[i];
            if (bndObj != null)
            {
                this.sell_bdyb_add(bndObj);
            }
            // The sort sits inside the loop, so the list is re-sorted after each add and ends up
            // ordered by idx.
            this._sell_bdyb.Sort(this.sortsellByIdx);
        }
    }
    /// <summary>
    /// Same copy rule as hot_sell_add, plus the bndyb field.
    /// </summary>
    void sell_bdyb_add(Variant bndObj)
    {
        ShopItmsInfo pci = new ShopItmsInfo();
        if (bndObj.ContainsKey("tpid"))
        {
            pci.tpid = bndObj["tpid"]._uint;
        }
        if (bndObj.ContainsKey("cntleft"))
        {
            pci.cntleft = bndObj["cntleft"]._uint;
        }
        if (bndObj.ContainsKey("stm"))
        {
            pci.stm = bndObj["stm"]._uint;
        }
        if (bndObj.ContainsKey("estm"))
        {
            pci.estm = bndObj["estm"]._uint;
        }
        if (bndObj.ContainsKey("dstm"))
        {
            pci.dstm = bndObj["dstm"]._uint;
        }
        if (bndObj.ContainsKey("destm"))
        {
            pci.destm = bndObj["destm"]._uint;
        }
        if (bndObj.ContainsKey("sl_stm"))
        {
            pci.sl_stm = bndObj["sl_stm"]._uint;
        }
        if (bndObj.ContainsKey("yb"))
        {
            pci.yb = bndObj["yb"]._uint;
        }
        if (bndObj.ContainsKey("pcnt"))
        {
            pci.pcnt = bndObj["pcnt"]._uint;
        }
        if (bndObj.ContainsKey("item_id"))
        {
            pci.item_id = bndObj["item_id"]._uint;
        }
        if (bndObj.ContainsKey("bndyb"))
        {
            pci.bndyb = bndObj["bndyb"]._uint;
        }
        if (bndObj.ContainsKey("daycanbuy"))
        {
            pci.daycanbuy = bndObj["daycanbuy"]._uint;
        }

        if (bndObj.ContainsKey("broadcast"))
        {
            pci.broadcast = bndObj["broadcast"]._uint;
        }
        if (bndObj.ContainsKey("idx"))
        {
            pci.idx = bndObj["idx"]._uint;
        }
        if (bndObj.ContainsKey("showeff"))
        {
            pci.showeff = bndObj["showeff"]._uint;
        }
        if (bndObj.ContainsKey("desc"))
        {
            pci.desc = bndObj["desc"]._str;
        }
        this._sell_bdyb.Add(pci);
    }
    // ===========================商城==绿色专区=====(Item&BndItem)写在一起===
    void initSell()
    {
        // Builds _pageItems: config sell items are filtered, converted to ShopItmsInfo and grouped
        // by page.
        Cross.Variant items = LoadConfigManager.svrMarketConfig.get_sell_items();
        int dt = 0;
        Cross.Variant sellitm;
        int tpid_ = 0;
        if (_Itemspage.Count > 0 || this._pageItems.Count > 0)
        {
            _Itemspage.Clear();
            _pageItems.Clear();
        }
        items = getCarrItem(items);
        // With filter true, chenckVIP removes every entry that has a vip key, so VIP-gated entries
        // never reach these pages.
        items = chenckVIP(items, true);
        items = filterRetlvl(items);
        items = _check_tm(items);

        items = checkNotShowInShopItem(items);
        dt = 0;

        for (; dt < items.Count; dt++)
        {
            sellitm = items[dt];

            if (sellitm == null) continue;

            tpid_ = sellitm["item_id"]._int;

            Cross.Variant mConf = LoadConfigManager.svrItemConfig.get_item_conf((uint)tpid_);

            // Skips entries whose item config or conf section is missing, or whose show flag is 0.
            // This is the same test is_conf_ok applies.
            if (mConf == null || (mConf["conf"] == null || (sellitm.ContainsKey("show") && sellitm["show"]._int == 0)))
                continue;
            Cross.Variant conf = mConf["conf"];
            _Itemspagadd(sellitm);
        }

        // Entries on pages other than 1, 4 and 5 are dropped here, and each kept page is then
        // ordered by idx.
        _divide_page(_Itemspage, _pageItems);
        sort_pageItems();
    }


    /// <summary>
    /// Same copy rule as hot_sell_add, but it reads page, which _divide_page groups on, and it does
    /// not read desc or bndyb.
    /// </summary>
    private void _Itemspagadd(Variant bndObj)
    {
        ShopItmsInfo pci = new ShopItmsInfo();
        if (bndObj.ContainsKey("tpid"))
        {
            pci.tpid = bndObj["tpid"]._uint;
        }
        if (bndObj.ContainsKey("page"))
        {
            pci.page = bndObj["page"]._uint;
        }
        if (bndObj.ContainsKey("cntleft"))
        {
            pci.cntleft = bndObj["cntleft"]._uint;
        }
        if (bndObj.ContainsKey("stm"))
        {
            pci.stm = bndObj["stm"]._uint;
        }
        if (bndObj.ContainsKey("estm"))
        {
            pci.estm = bndObj["estm"]._uint;
        }
        if (bndObj.ContainsKey("dstm"))
        {
            pci.dstm = bndObj["dstm"]._uint;
        }
        if (bndObj.ContainsKey("destm"))
        {
            pci.destm = bndObj["destm"]._uint;
        }
        if (bndObj.ContainsKey("sl_stm"))
        {
            pci.sl_stm = bndObj["sl_stm"]._uint;
        }
        if (bndObj.ContainsKey("yb"))
        {
            pci.yb = bndObj["yb"]._uint;
        }
        if (bndObj.ContainsKey("pcnt"))
        {
            pci.pcnt = bndObj["pcnt"]._uint;
        }
        if (bndObj.ContainsKey("item_id"))
        {
            pci.item_id = bndObj["item_id"]._uint;
        }
        if (bndObj.ContainsKey("broadcast"))
        {
            pci.broadcast = bndObj["broadcast"]._uint;
        }
        if (bndObj.ContainsKey("idx"))
        {
            pci.idx = bndObj["idx"]._uint;
        }
        if (bndObj.ContainsKey("showeff"))
        {
            pci.showeff = bndObj["showeff"]._uint;
        }
        if (bndObj.ContainsKey("daycanbuy"))
        {
            pci.daycanbuy = bndObj["daycanbuy"]._uint;
        }
        this._Itemspage.Add(pci);
    }

    /// <summary>
    /// Only pages 1, 4 and 5 are kept, and an item on any other page is discarded. Dictionary.Add
    /// throws when a key already exists, so pageItems must be empty before this runs; initSell
    /// and initPacbag clear theirs first.
    /// </summary>
    private void _divide_page(List<ShopItmsInfo> obj, Dictionary<int, List<ShopItmsInfo>> pageItems)
    {
        ShopItmsInfo sellitm;
        List<ShopItmsInfo> page1 = new List<ShopItmsInfo>();
        List<ShopItmsInfo> page4 = new List<ShopItmsInfo>();
        List<ShopItmsInfo> page5 = new List<ShopItmsInfo>();
        if (page1 != null || page4 != null)
        {
            page1.Clear();
            page4.Clear();
        }
        // For input pages 1, 4, 4, 2 the result is key 1 with one item, key 4 with two items and
        // key 5 empty. Every key is added even when its list is empty.
        for (int i = 0; i < obj.Count; i++)
        {
            sellitm = obj[i];
            if (sellitm.page == 1)
            {

                page1.Add(sellitm);
            }
            if (sellitm.page == 4)
            {
                page4.Add(sellitm);
            }
            if (sellitm.page == 5)
            {
                page5.Add(sellitm);
            }
        }
        pageItems.Add(1, page1);
        pageItems.Add(4, page4);
        pageItems.Add(5, page5);
    }
    /// <summary>
    /// Returns true as soon as conf has any key from _petarr. A conf with none of them gives false.
    /// </summary>
    private bool _ispet(Variant conf)
    {
        string petstr = string.Empty;
        for (int s = 0; s < this._petarr.Length; s++)
        {
            petstr = this._petarr[s];
            if (conf.ContainsKey(petstr))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Positions 8 and 10 return false before the key search. Because equiparr includes pos, any
    /// conf whose pos is something else returns true.
    /// </summary>
    private bool _isequip(Variant conf)
    {
        if (conf["pos"]._int == 8 || conf["pos"]._int == 10) return false;
        string equipstr = string.Empty;
        for (int s = 0; s < this.equiparr.Length; s++)
        {
            equipstr = this.equiparr[s];
            if (conf.ContainsKey(equipstr))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Orders each _pageItems page in place with sortsellByIdx.
    /// </summary>
    private void sort_pageItems()
    {
        foreach (var item in this._pageItems)
        {
            List<ShopItmsInfo> _pginfo = item.Value;
            _pginfo.Sort(sortsellByIdx);
        }
    }
    /// <summary>
    /// Orders ascending by idx, and two entries with idx 0 compare equal. Example: idx 3 against
    /// idx 7 returns -1, so 3 comes first. Idx 0 against 5 also returns -1, which puts zero before
    /// positive values.
    /// </summary>
    private int sortsellByIdx(ShopItmsInfo obj1, ShopItmsInfo obj2)
    {
        uint idx1 = 0, idx2 = 0;
        if (obj1.idx <= 0 && obj2.idx <= 0)
        {
            return 0;
        }
        if (obj1.idx < 0)
        {
            return 1;
        }
        if (obj2.idx < 0)
        {
            return -1;
        }
        idx1 = obj1.idx;
        idx2 = obj2.idx;
        if (idx1 > idx2)
        {
            return 1;
        }
        if (idx1 == idx2)
        {
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// Drops entries whose id appears in any block list for the player's reset level. The id is
    /// tpid if present, else item_id, cast to string and compared as text. With no block lists, the
    /// input Variant itself is returned, not a new one.
    /// </summary>
    private Variant filterRetlvl(Variant arr)
    {
        int retlvl = (int)PlayerManager.characterInfo.resetlvl;
        Variant shield_rets = LoadConfigManager.clientGeneralConfig.GetItemsByResetlvl(retlvl);

        Variant narr = new Variant();

        if (shield_rets.Count > 0)
        {
            for (int i = 0; i < arr.Count; i++)
            {
                Variant item = arr[i];
                string item_id = string.Empty;
                if (item.ContainsKey("tpid"))
                {
                    item_id = (string)item["tpid"];
                }
                else if (item.ContainsKey("item_id"))
                {
                    item_id = (string)item["item_id"];
                }
                bool needShield = false;
                // Breaks out of both loops on the first match.
                for (int j = 0; j < shield_rets.Count; j++)
                {
                    List<Variant> cont = shield_rets[j]._arr;
                    for (int k = 0; k < cont.Count; k++)
                    {
                        if (cont[k]._str == item_id)
                        {
                            needShield = true;
                            break;
                        }
                    }
                    if (needShield)
                        break;
                }
                if (!needShield)
                {
                    narr.pushBack(item);
                }
            }
        }
        else
        {
            narr = arr;
        }
        return narr;
    }
    /// <summary>
    /// With filter true it keeps only entries that have no vip key. With filter false it keeps only
    /// entries that have one and whose level is at most the player's: at VIP 3, vip 2 and vip 3
    /// entries stay and vip 4 is dropped. It iterates arr._arr, so the input must be in array form.
    /// </summary>
    protected Variant chenckVIP(Variant arr, bool filter)
    {
        int vipLvl = (int)GameDataManager.vipInfoData.GetVIPlvl();
        Variant resulta = new Variant();
        for (int i = 0; i < arr._arr.Count; i++)
        {
            Variant instance = arr[i];
            bool hasVip = instance.ContainsKey("vip");
            if (hasVip && filter != false)
            {
                continue;
            }
            if (!filter && (!hasVip || vipLvl < instance["vip"]._int))
            {
                continue;
            }
            resulta.pushBack(instance);
        }
        return resulta;
    }

    //检查item-confi 是否可用
    private Variant is_conf_ok(Variant sellobj)
    {
        // Returns the item's conf section. It returns null when the entry is null, has no item
        // config or conf section, or has show 0.
        if (sellobj == null)
        {
            return null;
        }
        int tpid_ = sellobj["item_id"]._int;
        Variant mConf = LoadConfigManager.svrItemConfig.get_item_conf((uint)tpid_);


        if ( mConf == null || (mConf["conf"] == null || (sellobj.ContainsKey("show") && sellobj["show"]._int == 0)))
            return null;
        Variant conf = mConf["conf"];
        return conf;
    }

    /// <summary>
    /// Filters market entries by the player's attributes through CheckItmAttNew. It accepts an
    /// int-keyed dictionary or an array; any other form yields an empty Variant. Entries without an
    /// item config or conf section are dropped, and both branches pick attchk the same way.
    /// </summary>
    private Variant getCarrItem(Variant items)
    {
        Variant narr = new Variant();
        if (items.isIntkeyDct)
        {
            foreach (var item in items._intDct)
            {
                bool chk = true;
                uint tpid_ = 0;
                if (item.ContainsKey("tpid"))
                {
                    // tpid takes precedence over item_id. An entry with neither key looks up id 0.
                    tpid_ = item["tpid"]._uint;
                }
                else if (item.ContainsKey("item_id"))
                {
                    tpid_ = item["item_id"]._uint;
                }
                Variant mConf = LoadConfigManager.svrItemConfig.get_item_conf(tpid_);
                if (mConf != null && mConf.ContainsKey("conf") && mConf["conf"] != null)
                {
                    Variant conf = mConf["conf"];

                    List<Variant> attchk = null;

                    if (item.ContainsKey("attchk") && item["attchk"] != null)
                    {
                        attchk = item["attchk"]._arr;
                    }
                    if (attchk == null && conf.ContainsKey("attchk") && conf["attchk"] != null)
                    {
                        attchk = conf["attchk"]._arr;
                    }

                    if (attchk != null && !LoadConfigManager.svrItemConfig.CheckItmAttNew(PlayerManager.characterInfo, attchk))
                    {
                        chk = false;
                        continue;
                    }
                    if (chk)
                    {
                        narr.pushBack(item);
                    }

                }
            }
        }
        else if (items.isArr)
        {
            for (int i = 0; i < items.Count; i++)
            {
                bool chk = true;
                uint tpid_ = 0;
                if (items[i].ContainsKey("tpid"))
                {
                    tpid_ = items[i]["tpid"]._uint;
                }
                else if (items[i].ContainsKey("item_id"))
                {
                    tpid_ = items[i]["item_id"]._uint;
                }
                Variant mConf = LoadConfigManager.svrItemConfig.get_item_conf(tpid_);

                if (mConf != null && mConf.ContainsKey("conf") && mConf["conf"] != null)
                {
                    Variant conf = mConf["conf"];
                    List<Variant> attchk = null;

                    // An attribute check on the entry takes precedence, and the item config's
                    // check is used only when the entry has none.
                    if (items[i].ContainsKey("attchk") && items[i]["attchk"] != null)
                    {
                        attchk = items[i]["attchk"]._arr;
                    }
                    if (attchk == null && conf.ContainsKey("attchk") && conf["attchk"] != null)
                    {
                        attchk = conf["attchk"]._arr;
                    }

                    if (attchk != null && !LoadConfigManager.svrItemConfig.CheckItmAttNew(PlayerManager.characterInfo, attchk))
                    {
                        chk = false;
                    }
                    if (chk)
                    {
                        narr.pushBack(items[i]);
                    }

                }
            }
        }


        return narr;
    }

    /// <summary>
    /// Keeps entries without a tmchk key. It also keeps entries whose converted tmchk passes
    /// ConfigUtility.check_tm for the current server time and the first and combined activity
    /// times. An entry that has the key with a null value matches neither branch and is dropped.
    /// </summary>
    private Variant _check_tm(Variant arr)
    {
        Variant narr = new Variant();
        long curTm = NetSocket.Connection.cur_server_tm;
        long firstTm = GameDataManager.activityData.firstracttmt;
        long combTm = GameDataManager.activityData.combracttm;
        for (int s = 0; s < arr.Count; s++)
        {
            Variant item = arr[s];
            if (item["tmchk"] != null)
            {
                Variant ntmchk = APP.Instance.TransTmchks(item["tmchk"]);
                if (ConfigUtility.check_tm(curTm, ntmchk, firstTm, combTm))
                    narr.pushBack(item);
            }
            else if (!item.ContainsKey("tmchk"))
            {
                narr.pushBack(item);
            }
        }
        return narr;
    }

    /// <summary>
    /// Comma-split not_show_in_shop ids. They are loaded on first use and kept for the pad's
    /// lifetime, so a config change after that is not picked up.
    /// </summary>
    private string[] noShowArr;
    /// <summary>
    /// Drops entries whose id, written as a decimal string, equals one of the configured ids. With
    /// "101,205", an entry with tpid 205 is removed. An entry with neither tpid nor item_id is
    /// compared as "0".
    /// </summary>
    private Variant checkNotShowInShopItem(Variant items)
    {
        Variant narr = new Variant();
        if (noShowArr == null)
        {
            string noShowIds = LoadConfigManager.clientGeneralConfig.GetCommonConf("not_show_in_shop")._str;
            noShowArr = noShowIds.split(",");
        }
        for (int s = 0; s < items.Count; s++)
        {
            bool chk = true;
            uint tpid_ = 0;
            if (items[s].ContainsKey("tpid"))
            {
                tpid_ = items[s]["tpid"]._uint;
            }
            else if (items[s].ContainsKey("item_id"))
            {
                tpid_ = items[s]["item_id"]._uint;
            }
            for (int i = 0; i < noShowArr.Length; i++)
            {
                if (noShowArr[i] == Convert.ToString(tpid_))
                {
                    chk = false;
                    break;
                }
            }
            if (chk)
            {
                narr.pushBack(items[s]);
            }
        }
        return narr;
    }
    /// <summary>
    /// Rebuilds the data and re-binds the current page, but only while the pad is shown. The slot
    /// lists keep their first-open sizes.
    /// </summary>
    public void RefreshShopData()
    {
        if (IsShow())
        {
            createLoadData();
            refreshItems();
        }
    }
    // ====================================点券 & 绑定元宝=======================================================
    public void set_dbmkt_items(NetSocket.Request.s2c_get_dbmkt_itm_res data)
    {
        // Replaces the market list with the server reply and resets the discount to 1 before
        // reading a new one.
        _dbmktItems = data.itms;
        set_discnt(1);
        if (data.ybmkt != null)
        {
            ybmktC yCinstance = new ybmktC();
            uint tdiscnt = data.ybmkt.discnt;
            // A discount of 0 becomes 1. Any other value is multiplied by 0.01 and truncated, so
            // 300 gives 3 and values from 1 to 99 give 0.
            int iDis = (tdiscnt <= 0 ? 1 : (int)(tdiscnt * 0.01));
            set_discnt(iDis);
        }
        // Pipeline: attribute check, then limited-time expiry and ordering, then removal of
        // hfdbmktbuy ids and of bfdbmktbuy ids, then price order. checkDbmktItem searches the
        // result.
        _curShowDbmktItems = getCarrItem(_dbmktItems);
        _curShowDbmktItems = _get_show_arr(_curShowDbmktItems);
        _curShowDbmktItems = _checkHfRmItms(_curShowDbmktItems);
        _curShowDbmktItems = _checkBfRmItms(_curShowDbmktItems);
        _curShowDbmktItems.Sort(sortsellByPrice);
        onChangeRightPage(_curRightPage);
        _refreshAllDbmktItems();
    }
    private void onChangeRightPage(int page)
    {

    }
    private void _refreshAllDbmktItems()
    {

    }

    /// <summary>
    /// Orders by yb descending, with zero prices last. For example, 300 against 100 returns -1, so
    /// 300 comes first, and 0 against 50 returns 1.
    /// </summary>
    private int sortsellByPrice(ShopItmsInfo obj1, ShopItmsInfo obj2)
    {
        uint idx1 = 0, idx2 = 0;
        if (obj1.yb <= 0 && obj2.yb <= 0)
        {
            return 0;
        }

        if (obj1.yb <= 0)
        {
            return 1;
        }
        if (obj2.yb <= 0)
        {
            return -1;
        }
        idx1 = obj1.yb;
        idx2 = obj2.yb;
        if (idx1 < idx2)
        {
            return 1;
        }
        else if (idx1 == idx2)
        {
            return 0;
        }
        return -1;
    }
    /// <summary>
    /// With isHF true it keeps only items listed in hfdbmktbuy. By default it keeps only items not
    /// listed. The id is tpid when nonzero, else item_id. An item without an item config or conf
    /// section is dropped in both modes.
    /// </summary>
    protected List<ShopItmsInfo> _checkHfRmItms(List<ShopItmsInfo> items, bool isHF = false)
    {
        List<ShopItmsInfo> narr = new List<ShopItmsInfo>();
        for (int s = 0; s < items.Count; s++)
        {
            uint tpid_ = 0;
            if (items[s].tpid > 0)
            {
                tpid_ = items[s].tpid;
            }
            else if (items[s].item_id > 0)
            {
                tpid_ = items[s].item_id;
            }
            Variant mConf = LoadConfigManager.svrItemConfig.get_item_conf(tpid_);
            if (mConf != null && mConf.ContainsKey("conf") && mConf["conf"] != null)
            {
                // The list is parsed once and cached in hfItems for the pad's lifetime.
                if (hfItems == null)
                {
                    hfItems = new List<uint>();
                    string str = LoadConfigManager.clientGeneralConfig.GetCommonConf("hfdbmktbuy")._str;
                    string[] ssr = str.split(",");
                    for (int j = 0; j < ssr.Length; j++)
                    {
                        hfItems.Add(ssr[j].ToUint());
                    }
                }
                if (isHF)
                {
                    for (int i = 0; i < hfItems.Count; i++)
                    {
                        if (hfItems[i] == tpid_)
                        {
                            narr.Add(items[s]);
                            break;
                        }
                    }
                }
                else
                {
                    bool chk = false;
                    for (int i = 0; i < hfItems.Count; i++)
                    {
                        if (hfItems[i] == tpid_)
                        {
                            chk = true;
                            break;
                        }
                    }
                    if (!chk)
                    {
                        narr.Add(items[s]);
                    }
                }
            }
        }
        return narr;
    }
    private List<uint> hfItems;
    /// <summary>
    /// Same keep rules as _checkHfRmItms, for the bfdbmktbuy list. Here the list is re-read for
    /// each item and ids are compared as decimal strings.
    /// </summary>
    protected List<ShopItmsInfo> _checkBfRmItms(List<ShopItmsInfo> items, bool isBF = false)
    {
        List<ShopItmsInfo> narr = new List<ShopItmsInfo>();
        for (int s = 0; s < items.Count; s++)
        {
            uint tpid_ = 0;
            if (items[s].tpid > 0)
            {
                tpid_ = items[s].tpid;
            }
            else if (items[s].item_id > 0)
            {
                tpid_ = items[s].item_id;
            }
            Variant mConf = LoadConfigManager.svrItemConfig.get_item_conf(tpid_);
            if (mConf != null && mConf.ContainsKey("conf") && mConf["conf"] != null)
            {
                string str = LoadConfigManager.clientGeneralConfig.GetCommonConf("bfdbmktbuy")._str;
                string[] ssr = str.split(",");
                if (isBF)
                {
                    for (int i = 0; i < ssr.Length; i++)
                    {
                        if (ssr[i] == Convert.ToString(tpid_))
                        {
                            narr.Add(items[s]);
                            break;
                        }
                    }
                }
                else
                {
                    bool chk = false;
                    for (int i = 0; i < ssr.Length; i++)
                    {
                        if (ssr[i] == Convert.ToString(tpid_))
                        {
                            chk = true;
                            break;
                        }
                    }
                    if (!chk)
                    {
                        narr.Add(items[s]);
                    }
                }
            }
        }
        return narr;
    }
    /// <summary>
    /// An item with a limited-sale start is kept only while the server time divided by 1000 lies
    /// strictly between sl_stm and sl_stm + sl_estm. With sl_stm 1000 and sl_estm 600, the item is
    /// kept at 1200 and dropped at 1600 or later. Kept timed items come first, ordered by start,
    /// followed by untimed items in input order.
    /// </summary>
    private List<ShopItmsInfo> _get_show_arr(List<ShopItmsInfo> hotarr)
    {
        List<ShopItmsInfo> nlisArr = new List<ShopItmsInfo>();
        List<ShopItmsInfo> norAr = new List<ShopItmsInfo>();
        for (int s = 0; s < hotarr.Count; s++)
        {
            ShopItmsInfo item = hotarr[s];
            if (item.sl_stm > 0)
            {
                long curTm = NetSocket.Connection.cur_server_tm / 1000;
                if (item.sl_stm < curTm && (item.sl_stm + item.sl_estm) > curTm)
                {
                    nlisArr.Add(item);
                }
            }
            else
            {
                norAr.Add(item);
            }
        }
        _sort_arr(nlisArr);
        for (int s = 0; s < norAr.Count; s++)
        {
            nlisArr.Add(norAr[s]);
        }
        return nlisArr;
    }

    /// <summary>
    /// Swap sort in place, ascending by sl_stm. Entries with equal starts are not swapped.
    /// </summary>
    private void _sort_arr(List<ShopItmsInfo> arr)
    {
        if (arr.Count == 0) return;
        for (int k = 0; k < arr.Count - 1; k++)
        {
            for (int j = k + 1; j < arr.Count; j++)
            {
                ShopItmsInfo temp = new ShopItmsInfo();
                if (arr[k].sl_stm > arr[j].sl_stm)
                {
                    temp = arr[k];
                    arr[k] = arr[j];
                    arr[j] = temp;
                }
            }
        }
    }

    private void set_discnt(int val)
    {
        _discnt = val;
    }
    /// <summary>
    /// Returns the value set by set_dbmkt_items, initially 1.
    /// </summary>
    public int GetDiscnt()
    {
        return _discnt;
    }
    public void setCurYb(int value)
    {
    }
    public void setCurBndyb(int value)
    {
    }

    /// <summary>
    /// List overload for market items. Only the item config's attchk is checked, and items without
    /// a config or conf section are dropped.
    /// </summary>
    private List<ShopItmsInfo> getCarrItem(List<ShopItmsInfo> items)
    {
        List<ShopItmsInfo> narr = new List<ShopItmsInfo>();
        for (int i = 0; i < items.Count; i++)
        {
            bool chk = true;
            uint tpid_ = 0;
            if (items[i].tpid > 0)
            {
                tpid_ = items[i].tpid;
            }
            else if (items[i].item_id > 0)
            {
                tpid_ = items[i].item_id;
            }
            Variant mConf = LoadConfigManager.svrItemConfig.get_item_conf(tpid_);
            if (mConf != null && mConf.ContainsKey("conf") && mConf["conf"] != null)
            {
                Variant conf = mConf["conf"];

                List<Variant> attchk = (conf.ContainsKey("attchk") && conf["attchk"] != null) ? conf["attchk"]._arr : null;

                if (attchk != null && !LoadConfigManager.svrItemConfig.CheckItmAttNew(PlayerManager.characterInfo, attchk))
                {
                    chk = false;
                    continue;
                }
                if (chk)
                {
                    narr.Add(items[i]);
                }

            }
        }
        return narr;
    }

    // 热卖
    void getHotSellData()
    {
    }

    /// <summary>
    /// Returns the first shown market item whose tpid equals itmid, or null. item_id is not
    /// compared, and null entries are skipped.
    /// </summary>
    public ShopItmsInfo checkDbmktItem(uint itmid)
    {
        if (_curShowDbmktItems != null)
        {
            for (int d = 0; d < _curShowDbmktItems.Count; d++)
            {
                ShopItmsInfo chkItm = _curShowDbmktItems[d];
                if (chkItm == null)
                {
                    continue;
                }
                if (chkItm.tpid == itmid)
                {
                    return chkItm;
                }
            }
        }
        return null;
    }
    public void playerName()
    {
        lableName.text = PlayerManager.characterInfo.name;
    }
    /// <summary>
    /// Also runnable from the inspector context menu. awardItems is set to null first, so the guard
    /// always passes and five fresh slots replace the destroyed children.
    /// </summary>
    [ContextMenu("creatckbagvip")]
    public void creatckbagvip()
    {
        awardItems = null;
        NGUITools.DestroyChildren(itemParent.transform);
        if (awardItems == null || awardItems.Length == 0)
        {
            awardItems = CreateGuiBagItemsvip(itemParent.transform, 5, 85);
        }
    }

    /// <summary>
    /// Lays out column clones of templateBgVip in one row, width apart: with 5 and 85 the x offsets
    /// are 0, 85, 170, 255 and 340. Each slot gets Maincreat and an empty icon before it is
    /// returned.
    /// </summary>
    public GuiBagItem[] CreateGuiBagItemsvip(Transform tf, int column, float width)
    {
        GuiBagItem[] items = new GuiBagItem[column];
        Vector3 offset = Vector3.zero;
        for (int i = 0; i < column; i++)
        {
            GameObject item = (GameObject)GameObject.Instantiate(templateBgVip.gameObject);
            item.transform.parent = tf;
            offset.x = width * i;
            item.transform.localPosition = offset;
            item.transform.localScale = Vector3.one;
            item.transform.GetComponent<GuiBagItem>().Maincreat();
            item.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
            items[i] = item.transform.GetComponent<GuiBagItem>();
        }
        return items;
    }

    /// <summary>
    /// Asks vipInfoData for VIP data, passing refreshVipUI as the callback.
    /// </summary>
    public void UpdateAll()
    {
        GameDataManager.vipInfoData.getVipData(0, 0, refreshVipUI);
    }

    /// <summary>
    /// Only reward entries at level 2 count, and the last one wins: get_state 2 sets hasGetaward,
    /// and get_state 0 or 1 clears it. An empty list with a VIP level above 0 also sets it, and a
    /// null list leaves it unchanged. The expiry day is written only when isVip reports true.
    /// </summary>
    public void refreshVipUI(vip_info vipdata)
    {
        bool hasGetAward = false;
        bool isVip = false;
        bool hasVipOnce = GameDataManager.vipInfoData.isVip();
        if (vipdata.fbvip_awd != null)
        {
            if (vipdata.fbvip_awd.Count > 0)
            {
                var itr = vipdata.fbvip_awd;
                for (int i = 0; i < itr.Count; i++)
                {
                    var rit = itr[i];
                    if (rit.lvl != 2)
                    {
                        continue;
                    }
                    if (rit.get_state == 2)
                    {
                        this.hasGetaward = true;
                    }
                    else if (rit.get_state == 1)
                    {
                        this.hasGetaward = false;
                    }
                    else if (rit.get_state == 0)
                    {
                        this.hasGetaward = false;
                    }
                }
            }
            else if (vipdata.vip > 0)
            {
                this.hasGetaward = true;
            }
        }
        UpdateVip();
        if (hasVipOnce)
        {
            SetDay();
        }
    }
    /// <summary>
    /// For a VIP player with hasGetaward set, the claim button is disabled and grayed and downObg
    /// is hidden. Otherwise the button is enabled and the rewards are listed. A non-VIP player gets
    /// the buy-now label, the state object instead of the day count, and a disabled button.
    /// isGetVip follows the button state and gates GetVipProp.
    /// </summary>
    public void UpdateVip()
    {
        if (PlayerManager.characterInfo.vip > 0)
        {
            btn_get_buy.text = "구매";
            if (hasGetaward)
            {
                bottom.enabled = false;
                buttonBg.SetGray(true);
                isGetVip = false;
                if (downObg.activeSelf)
                {
                    downObg.SetActive(false);
                }
            }
            else
            {
                bottom.enabled = true;
                buttonBg.SetGray(false);
                isGetVip = true;
                SetAward();
            }
            NGUITools.SetActive(state, false);
            NGUITools.SetActive(day.gameObject, true);
        }
        else
        {
            bottom.enabled = false;
            buttonBg.SetGray(true);
            isGetVip = false;
            btn_get_buy.text = "즉시구매";
            NGUITools.SetActive(state, true);
            NGUITools.SetActive(day.gameObject, false);
            SetAward();
        }
    }

    /// <summary>
    /// Reward ids come from config for the player's camp, sex and career and are written by index.
    /// Ids beyond the slot count are ignored, so 7 ids fill the 5 slots with the first 5.
    /// </summary>
    public void SetAward()
    {
        string[] awardArray = LoadConfigManager.clientGeneralConfig.GetClientVipAwd((int)PlayerManager.characterInfo.camp,
                                                             (int)PlayerManager.characterInfo.sex,
                                                             PlayerManager.characterInfo.carr);
        if (awardArray == null)
        {
            return;
        }
        for (int i = 0; i < awardArray.Length; i++)
        {
            if (awardItems != null && awardItems.Length >= (i + 1))
            {
                var temp = awardItems[i];
                temp.SetValue(awardArray[i].ToInt());
            }
        }
    }
    /// <summary>
    /// Shows vipInfoData.expireDay as a plain number.
    /// </summary>
    public void SetDay()
    {
        day.text = GameDataManager.vipInfoData.expireDay.ToString();
    }
    /// <summary>
    /// Opens the second-level shop pad for the item returned by GetVipNeedItm, with quantity 1,
    /// npcid 0 and gift_cid -1.
    /// </summary>
    public void OnClickBuy()
    {
        uint itemId_ = LoadConfigManager.clientGeneralConfig.GetVipNeedItm();
        TempShop tmObj = new TempShop();
        tmObj.buyType = "shop";
        tmObj.tpid = itemId_;
        tmObj.npcid = 0;
        tmObj.mktp = 1;
        tmObj.buydata = null;
        tmObj.gift_cid = -1;
        tmObj.cnt = 1;
        UIToolTipManager.Instance.ShowShopSecondPad(true, tmObj);
        // 播放点击声音
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    /// <summary>
    /// Sends the claim only when UpdateVip left isGetVip set and the player is still VIP. Level 2
    /// is the same level refreshVipUI reads.
    /// </summary>
    public void GetVipProp()
    {
        if (isGetVip && GameDataManager.vipInfoData.isVip())
        {
            NetSocket.Request.c2s_get_vip request = new NetSocket.Request.c2s_get_vip();
            request.awdtp = 3;
            request.lvl = 2;
            NetworkManager.ClientHandle.Send(request);
        }
    }
    /// <summary>
    /// Uses one of the GetVipNeedItm item from the bag if the player holds any. With none, it does
    /// nothing.
    /// </summary>
    private void _buyVipCB()
    {
        uint neenItm = LoadConfigManager.clientGeneralConfig.GetVipNeedItm();
        int haveItm = PlayerManager.bagPacks.GetItemCount((int)neenItm);
        if (haveItm > 0)
        {
            GameDataManager.itemData.UseItem((int)neenItm);
        }
    }

    //===================Top Up======================
    [ContextMenu("creatckbagrec")]
    public void creatckbagRec()
    {
        // Same rebuild as creatckbagvip, but for the recharge reward slots under ItemsList.
        Items = null;
        NGUITools.DestroyChildren(ItemsList.transform);
        if (Items == null || Items.Length == 0)
        {
            Items = CreateGuiBagItems(ItemsList.transform, 5, 85);
        }
    }

    /// <summary>
    /// Same layout as CreateGuiBagItemsvip, cloning templateBgRec instead.
    /// </summary>
    public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width)
    {
        GuiBagItem[] items = new GuiBagItem[column];
        Vector3 offset = Vector3.zero;
        for (int i = 0; i < column; i++)
        {
            GameObject item = (GameObject)GameObject.Instantiate(templateBgRec.gameObject);
            item.transform.parent = tf;
            offset.x = width * i;
            item.transform.localPosition = offset;
            item.transform.localScale = Vector3.one;
            item.transform.GetComponent<GuiBagItem>().Maincreat();
            item.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
            items[i] = item.transform.GetComponent<GuiBagItem>();
        }
        return items;
    }
    /// <summary>
    /// Rows are created on the first pass of the first call, one per Recharges entry. Row i is
    /// filled from GetRechargeIndex(i + 1), a one-based lookup, and a null result leaves that row
    /// unchanged. With an empty Recharges array no rows are created and Ybprefabs stays null.
    /// </summary>
    public void GetData()
    {
        for (int i = 0; i < SystemManager.database.Recharges.Length; i++)
        {
            if (first)
            {
                CreatYBprefab(SystemManager.database.Recharges.Length);
                first = false;
            }
            Rechargeinfo info = SystemManager.database.GetRechargeIndex(i + 1);
            if (info != null)
            {
                Ybprefabs[i].SetData(info, 1);
            }
        }
    }
    /// <summary>
    /// Runs on each bag-shop reply. Rows are created once, one per Recharges1 entry, and a row is
    /// hidden when its gid contains any key of shieldBagShop. Only on the first run where some row
    /// is visible is the first visible row preselected and clicked.
    /// </summary>
    public void BagGetData()
    {
        int clickindex = -1;
        needshieldDic.Clear();
        for (int i = 0; i < SystemManager.database.Recharges1.Length; i++)
        {
            if (isfirst)
            {
                CreatBagprefab(SystemManager.database.Recharges1.Length);
                isfirst = false;
            }
            RechargeinfoBag info = SystemManager.database.GetRechargeBagIndex(i + 1);
            foreach (var item in shieldBagShop)
            {
                if (info != null && info.gid.Contains(item.Key))
                {
                    Bgprefabs[i].gameObject.SetActive(false);
                }
            }

            if (info != null)
            {
                Bgprefabs[i].SetData(info, 2);
                if (isfirstnum && Bgprefabs[i].gameObject.activeSelf)
                {
                    Bgprefabs[i].transform.GetChild(0).GetComponent<UIToggle>().startsActive = true;
                    isfirstnum = false;
                    clickindex = i;
                }
            }
        }
        bool isshowbag = false;
        for (int i = 0; i < Bgprefabs.Count; i++)
        {
            if (Bgprefabs[i].gameObject.activeSelf)
            {
                isshowbag = true;
            }
        }
        // With no visible bag row, the bag tab is hidden, the VIP tab moves up to y -68 and the
        // shop tab is selected. Otherwise the bag tab is shown and the VIP tab sits at y -192.
        if (!isshowbag)
        {
            BagToggle.gameObject.SetActive(false);
            VipToggle.transform.localPosition = new Vector3(18f, -68, 0);
            ShopToggle.Set(true);
        }
        else
        {
            BagToggle.gameObject.SetActive(true);
            VipToggle.transform.localPosition = new Vector3(18f, -192, 0);
        }
        // Asks the UIGrid to lay out again, since rows may have been hidden.
        BagPrefabList.GetComponent<UIGrid>().repositionNow = true;
        if (clickindex > -1)
        {
            Bgprefabs[clickindex].OnClickThis();
        }
    }

    /// <summary>
    /// Creates number recharge rows under PrefabList, each named by its index. Row 1 starts active,
    /// matching the Ybprefabs[1].OnClickThis call in ShowPad.
    /// </summary>
    public void CreatYBprefab(int number)
    {
        Ybprefabs = new List<Ybprefab>();
        for (int i = 0; i < number; i++)
        {
            GameObject Prefab = (GameObject)Instantiate(YBPrefab);
            Prefab.transform.parent = PrefabList;
            Prefab.transform.localPosition = UnityEngine.Vector3.zero;
            Prefab.transform.localScale = UnityEngine.Vector3.one;
            Prefab.SetActive(true);
            Prefab.name = i.ToString();
            var mybp = Prefab.GetComponent<Ybprefab>();
            if (i == 1)
            {
                Prefab.transform.GetChild(0).GetComponent<UIToggle>().startsActive = true;
            }
            Ybprefabs.Add(mybp);
        }
    }

    /// <summary>
    /// Same as CreatYBprefab but under BagPrefabList and with no default row, since BagGetData
    /// picks one. Both methods clone YBPrefab.
    /// </summary>
    public void CreatBagprefab(int number)
    {
        Bgprefabs = new List<Ybprefab>();
        for (int i = 0; i < number; i++)
        {
            GameObject Prefab = (GameObject)Instantiate(YBPrefab);
            Prefab.transform.parent = BagPrefabList;
            Prefab.transform.localPosition = UnityEngine.Vector3.zero;
            Prefab.transform.localScale = UnityEngine.Vector3.one;
            Prefab.SetActive(true);
            Prefab.name = i.ToString();
            var mybp = Prefab.GetComponent<Ybprefab>();

            Bgprefabs.Add(mybp);
        }
    }
    /// <summary>
    /// Shows the price as a plain integer.
    /// </summary>
    public void SetRechargeYB(int mprice)
    {
        PriceOfYB.text = mprice.ToString();
    }
    /// <summary>
    /// 充值
    /// </summary>
    public void SetItems(Rechargeinfo info)
    {
        // Each of the five slots shows its id and count when the id is above 0 and is hidden
        // otherwise. For example, item1 and item3 set with the rest at 0 shows slots 0 and 2 only.
        if (info.item1 > 0)
        {
            Items[0].gameObject.SetActive(true);
            Items[0].SetValue(info.item1);
            Items[0].SetItemNum(info.item1cnt);
        }
        else
        {
            Items[0].gameObject.SetActive(false);
        }
        if (info.item2 > 0)
        {
            Items[1].gameObject.SetActive(true);
            Items[1].SetValue(info.item2);
            Items[1].SetItemNum(info.item2cnt);
        }
        else
        {
            Items[1].gameObject.SetActive(false);
        }
        if (info.item3 > 0)
        {
            Items[2].gameObject.SetActive(true);
            Items[2].SetValue(info.item3);
            Items[2].SetItemNum(info.item3cnt);
        }
        else
        {
            Items[2].gameObject.SetActive(false);
        }
        if (info.item4 > 0)
        {
            Items[3].gameObject.SetActive(true);
            Items[3].SetValue(info.item4);
            Items[3].SetItemNum(info.item4cnt);
        }
        else
        {
            Items[3].gameObject.SetActive(false);
        }
        if (info.item5 > 0)
        {
            Items[4].gameObject.SetActive(true);
            Items[4].SetValue(info.item5);
            Items[4].SetItemNum(info.item5cnt);
        }
        else
        {
            Items[4].gameObject.SetActive(false);
        }
        // Recharging pays for the entry recorded here.
        currInfo = info;
    }
    /// <summary>
    /// Bag counterpart: fills BagItems and records the entry for BagRecharging.
    /// </summary>
    public void SetItems(RechargeinfoBag info)
    {
        if (info.item1 > 0)
        {
            BagItems[0].gameObject.SetActive(true);
            BagItems[0].SetValue(info.item1);
            BagItems[0].SetItemNum(info.item1cnt);
        }
        else
        {
            BagItems[0].gameObject.SetActive(false);
        }
        if (info.item2 > 0)
        {
            BagItems[1].gameObject.SetActive(true);
            BagItems[1].SetValue(info.item2);
            BagItems[1].SetItemNum(info.item2cnt);
        }
        else
        {
            BagItems[1].gameObject.SetActive(false);
        }
        if (info.item3 > 0)
        {
            BagItems[2].gameObject.SetActive(true);
            BagItems[2].SetValue(info.item3);
            BagItems[2].SetItemNum(info.item3cnt);
        }
        else
        {
            BagItems[2].gameObject.SetActive(false);
        }
        if (info.item4 > 0)
        {
            BagItems[3].gameObject.SetActive(true);
            BagItems[3].SetValue(info.item4);
            BagItems[3].SetItemNum(info.item4cnt);
        }
        else
        {
            BagItems[3].gameObject.SetActive(false);
        }
        if (info.item5 > 0)
        {
            BagItems[4].gameObject.SetActive(true);
            BagItems[4].SetValue(info.item5);
            BagItems[4].SetItemNum(info.item5cnt);
        }
        else
        {
            BagItems[4].gameObject.SetActive(false);
        }
        BagcurrInfo = info;
    }

    private Rechargeinfo currInfo;
    private RechargeinfoBag BagcurrInfo;
    /// <summary>
    /// Builds the payment JSON for the entry last passed to SetItems(Rechargeinfo) and hands it to
    /// SdkHelper.instence.Pay.
    /// </summary>
    public void Recharging()
    {
        if (currInfo != null)
        {
            JsonWriter json = new JsonWriter();
            json.WriteObjectStart();
            json.WritePropertyName("u8UserId");
            json.Write(SdkHelper.u8userID);
            json.WritePropertyName("extension");
            // Packs the server id, the platform-prefixed SDK user id, the platform, the player
            // name and the ReturnYB / Price ratio into one pipe-separated string.
            json.Write("serverid=" + SystemManager.sid +
                "|uid=" + SdkHelper.platform + "_" + SdkHelper.sdkUserID +
                "|pid=" + SdkHelper.platform +
                "|player=" + PlayerManager.characterInfo.name +
                "|scale=" + (currInfo.ReturnYB / currInfo.Price));
            json.WritePropertyName("price");
            // Price is sent multiplied by 100, as a string: a price of 5 is sent as "500".
            json.Write((currInfo.Price * 100).ToString());
            json.WritePropertyName("productDesc");
            // The description ends with |0 here and with |1 in BagRecharging, which is the only
            // difference between the two descriptions.
            json.Write(currInfo.ReturnYB + "다이아 구매" + "|0");
            json.WritePropertyName("productId");
            json.Write(currInfo.gid);
            json.WritePropertyName("productName");
            // The product name comes from common config, keyed by the entry's pic value as text.
            json.Write(LoadConfigManager.clientGeneralConfig.GetCommonConf(currInfo.pic.ToString())._str);
            json.WritePropertyName("ratio");
            json.Write(10);
            json.WritePropertyName("buyNum");
            json.Write(1);
            json.WritePropertyName("coinNum");
            json.Write(currInfo.ReturnYB);
            json.WritePropertyName("serverId");
            json.Write(SystemManager.sid);
            json.WritePropertyName("serverName");
            json.Write(SystemManager.server_name);
            json.WritePropertyName("roleId");
            json.Write(PlayerManager.characterInfo.cid);
            json.WritePropertyName("roleName");
            json.Write(PlayerManager.characterInfo.name);
            json.WritePropertyName("roleLevel");
            json.Write(PlayerManager.characterInfo.level);
            json.WritePropertyName("payNotifyUrl");
            json.Write(SdkHelper.instence.u8skdPayNotifalUrl);
            json.WritePropertyName("vip");
            json.Write("vip");
            json.WritePropertyName("orderID");
            json.Write("orderID");
            json.WriteObjectEnd();
            Debug.Log(json.ToString());
            SdkHelper.instence.Pay(json.ToString());
        }
        else
        {
            // With no entry selected it only logs. The click sound still plays.
            Debug.LogError("当前选择充值条目空：" + currInfo);
        }
        // 播放点击声音
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
    /// <summary>
    /// Same request as Recharging, built from the entry last passed to SetItems(RechargeinfoBag).
    /// </summary>
    public void BagRecharging()
    {
        if (BagcurrInfo != null)
        {
            JsonWriter json = new JsonWriter();
            json.WriteObjectStart();
            json.WritePropertyName("u8UserId");
            json.Write(SdkHelper.u8userID);
            json.WritePropertyName("extension");
            json.Write("serverid=" + SystemManager.sid +
                    "|uid=" + SdkHelper.platform + "_" + SdkHelper.sdkUserID +
                    "|pid=" + SdkHelper.platform +
                    "|player=" + PlayerManager.characterInfo.name +
                    "|scale=" + (BagcurrInfo.ReturnYB / BagcurrInfo.Price));
            json.WritePropertyName("price");
            json.Write((BagcurrInfo.Price * 100).ToString());
            json.WritePropertyName("productDesc");
            json.Write(BagcurrInfo.ReturnYB + "다이아 구매" + "|1");
            json.WritePropertyName("productId");
            json.Write(BagcurrInfo.gid);
            json.WritePropertyName("productName");
            json.Write(LoadConfigManager.clientGeneralConfig.GetCommonConf(BagcurrInfo.pic.ToString())._str);
            json.WritePropertyName("ratio");
            json.Write(10);
            json.WritePropertyName("buyNum");
            json.Write(1);
            json.WritePropertyName("coinNum");
            json.Write(BagcurrInfo.ReturnYB);
            json.WritePropertyName("serverId");
            json.Write(SystemManager.sid);
            json.WritePropertyName("serverName");
            json.Write(SystemManager.server_name);
            json.WritePropertyName("roleId");
            json.Write(PlayerManager.characterInfo.cid);
            json.WritePropertyName("roleName");
            json.Write(PlayerManager.characterInfo.name);
            json.WritePropertyName("roleLevel");
            json.Write(PlayerManager.characterInfo.level);
            json.WritePropertyName("payNotifyUrl");
            json.Write(SdkHelper.instence.u8skdPayNotifalUrl);
            json.WritePropertyName("vip");
            json.Write("vip");
            json.WritePropertyName("orderID");
            json.Write("orderID");
            json.WriteObjectEnd();
            Debug.Log(json.ToString());
            SdkHelper.instence.Pay(json.ToString());
        }
        else
        {
            Debug.LogError("当前选择充值条目空：" + currInfo);
        }
        // 播放点击声音
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }


    /// <summary>
    /// Shows a fixed notice as a mid-screen tip.
    /// </summary>
    public void NotOpen()
    {
        UIToolTipManager.Instance.ShowPopTipMessage("아직 개방되지 않은 기능입니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG);


    }
}
