/*
 * Runs the buy dialog for one shop entry. Show either fills the panel from a TempShop record or
 * resets the quantity and hides the panel. SetPanel stores the record and loads its item config.
 * setBuyItemFixInfo then works out the name, unit price and purchase limit for the record's
 * buyType, and the label setters run after it. The chosen quantity in count is shared by the plus,
 * minus, max and text-input handlers; each one limits or rewrites it and then refreshes the total
 * price. OnClickBuy sends count to the bag-pack request that matches buyType and closes the
 * tooltips.
 */
using UnityEngine;
using Cross;

public class UIToolTipShop : MonoBehaviour
{
    public UILabel ItemName;
    public UILabel itemdesc;
    public UILabel Price;
    public UIInput num;
    public UILabel moneytypetxt;
    public UISprite moneytype;
    public GuiBagItem item;
    /// <summary>
    /// Quantity the player has chosen. The price label always shows _buyitemPrice * count.
    /// </summary>
    private uint count = 1;
    /// <summary>
    /// Unit price, cached only by the "shop" branch of setBuyItemFixInfo. buyItems multiplies it by
    /// count for the funds check.
    /// </summary>
    private int percost = 0;
    protected bool _isFirstOpenBuyitem = true;
    protected string _buyitemName;
    protected uint _buyitemPrice;
    protected uint _buyitemNum = 1;
    /// <summary>
    /// Upper bound on count. It is never reset between SetPanel calls, so a branch that does not
    /// assign it keeps the previous record's value.
    /// </summary>
    protected uint _buyitemMax = 99;
    protected string _buyItemType;
    public TempShop _buyitemData = new TempShop();

    /// <summary>
    /// Config entry for the current tpid, loaded in SetPanel. getItemPrice, SetDesc and getMoneyNum
    /// read its "conf" node.
    /// </summary>
    private Variant itemConf = new Variant();

    private void Start()
    {

    }
    private void Awake()
    {

    }

    /// <summary>
    /// A true isShow fills and activates the panel through SetPanel. A false isShow resets count to
    /// 1 and hides it.
    /// </summary>
    public void Show(TempShop temp, bool isShow)
    {
        if (isShow)
            SetPanel(temp);
        else {
            Clear();
            gameObject.SetActive(false);
        }
    }

    private void SetPanel(TempShop temp)
    {
        // A null record returns at once, leaving the panel as it was.
        if (temp == null)
            return;
        // A zero cnt is treated as 1 and written back into the record, so the "items" branch of
        // setBuyItemFixInfo later reads 1.
        if (temp.cnt == 0)
        {
            count = 1;
            temp.cnt = 1;
        }
        else
        {
            count = temp.cnt;
        }
        _buyitemData = temp;
        ///购买物品时
        itemConf = LoadConfigManager.svrItemConfig.get_item_conf(_buyitemData.tpid);
        // Runs before SetPrice so that _buyitemPrice is set for the current record when the total
        // is drawn.
        setBuyItemFixInfo();
        item.SetValue((int)_buyitemData.tpid, BagItemType.Generic,null,_buyitemData.closeCallback);
        SetName();
        SetDesc();
        SetCount();
        SetPrice();
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Picks the name, unit price and limit by the buyType string. For an unrecognised type these
    /// fields all keep their earlier values.
    /// </summary>
    protected void setBuyItemFixInfo() {
        uint max_num = 0;
        string space_name = string.Empty;
        if (_buyitemData.buyType == "packageSpace")
        {
            _buyitemPrice =(uint) LoadConfigManager.svrGeneralConfig.get_game_general_data("pkg_space_yb");
            max_num = (uint) LoadConfigManager.svrGeneralConfig.get_game_general_data("max_pkg_space");
            // The limit is the number of slots still closed: with max 100 and 60 open it is 40.
            // When every slot is already open, _buyitemMax keeps its previous value.
            if(max_num > PlayerManager.bagPacks.bagOpenCount)
                _buyitemMax =  max_num- PlayerManager.bagPacks.bagOpenCount;

            _buyitemName = SystemManager.database.GetLanguagePark("LGUIItemImpl", "getGrid");
        }
        else if (_buyitemData.buyType == "warehouseSpace")
        {
            _buyitemPrice =(uint) LoadConfigManager.svrGeneralConfig.get_game_general_data("repo_space_yb");
            max_num = (uint) LoadConfigManager.svrGeneralConfig.get_game_general_data("max_repo_space");
            _buyitemMax = max_num - GameDataManager.itemData._repo_maxi;
            _buyitemName = SystemManager.database.GetLanguagePark("LGUIItemImpl", "getGrid");
        }
        else if (_buyitemData.buyType == "pShopSpace") {
            Variant cfg = LoadConfigManager.svrGeneralConfig.GetAucInfo(0);
            _buyitemPrice = cfg["buy_space_yb"];
            max_num =  cfg["max_space"];
            uint nowpos = GameDataManager.itemData.pshop_get_grid();
            if (max_num > nowpos)
                _buyitemMax = max_num - nowpos;
            // Counts the slots from the next closed one up to the clicked index. For example,
            // index 7 with 5 open slots gives 3, which is then capped at _buyitemMax.
            _buyitemNum = (uint)(_buyitemData.index + 1) - nowpos;
            if (_buyitemNum > _buyitemMax)
                _buyitemNum = _buyitemMax;
                
            _buyitemName = SystemManager.database.GetLanguagePark("LGUIItemImpl", "getPShopGrid");
        }
        else if (_buyitemData.buyType == "items")
        {
            if (_buyitemData.cnt > 0)
                _buyitemNum = _buyitemData.cnt;
            else
                _buyitemNum = 1;
            _buyitemName = SystemManager.database.GetLanguagePark("itemname", _buyitemData.tpid.ToString());
            _buyitemPrice = getItemPrice();
            if (_buyitemData.mktp > 0) {
                // For mktp 3 the limit comes straight from the server's "remaincnt", and the
                // method returns early, skipping the "mul" cap.
                if (_buyitemData.mktp == 3)
                {
                    //荣誉加限制
                    _buyitemMax = _buyitemData.buydata["remaincnt"];
                    return;
                }
                // Only item configs with a "mul" entry get a funds-based limit. Other items keep
                // the earlier _buyitemMax.
                if (itemConf["conf"].ContainsKey("mul")) {
                    if (_buyitemData.mktp == 1)
                    {
                        // Integer division gives the number of units affordable: 250 yb at price
                        // 30 allows 8.
                        _buyitemMax = (uint)(PlayerManager.characterInfo.yb / _buyitemPrice);
                    }
                    else if (_buyitemData.mktp == 7)
                    {
                        _buyitemMax = (uint)(PlayerManager.characterInfo.bndyb / _buyitemPrice);
                    }
                    // Caps the funds-based count at the config's "mul" limit.
                    if (_buyitemMax > itemConf["conf"]["mul"])
                        _buyitemMax = itemConf["conf"]["mul"];
                    
                    // A left count of uint.MaxValue is treated as having no limit. Any other value
                    // lowers the limit to what is still allowed.
                    uint leftCanBuyCnt = (uint)GameDataManager.playerFunData.GetItemLeftCanBuyCnt(_buyitemData.tpid,(int)_buyitemData.mktp);
                    if (leftCanBuyCnt != uint.MaxValue && _buyitemMax >= leftCanBuyCnt) { 
                        _buyitemMax =  leftCanBuyCnt;
                    }
                    // _buyitemMax is unsigned, so this fires only at exactly 0; raising it to 1
                    // keeps one unit selectable.
                    if (_buyitemMax <= 0)
                        _buyitemMax = 1;
                }
            }
            else if (_buyitemData.usegold == true) {
                // Gold purchase: the affordable count, capped at "mul", with a floor of 1.
                _buyitemMax = (uint)(PlayerManager.characterInfo.gold / _buyitemPrice);
                if (_buyitemMax > itemConf["conf"]["mul"])
                    _buyitemMax = itemConf["conf"]["mul"];
                if (_buyitemMax <= 0)
                    _buyitemMax = 1;
            }
            else {
                _buyitemMax = 1;
            }
        }
        else if (_buyitemData.buyType == "shop")
        {
            _buyitemName = SystemManager.database.GetLanguagePark("itemname", _buyitemData.tpid.ToString());
            _buyitemPrice = getItemPrice();
            // Cached here so that buyItems can compute the total to check against the player's
            // funds.
            this.percost = (int)_buyitemPrice;
            // The price > 0 guard avoids dividing by zero. For mktp values other than 1 and 7, the
            // limit is left as it was before the left-count clamp.
            if (_buyitemData.mktp == 1 && _buyitemPrice > 0)
            {
                _buyitemMax =(uint)( PlayerManager.characterInfo.yb / _buyitemPrice);
            }
            else if (_buyitemData.mktp == 7 && _buyitemPrice > 0)
            {
                _buyitemMax =(uint)( PlayerManager.characterInfo.bndyb / _buyitemPrice);
            }
            uint leftCanBuyCnt = (uint)GameDataManager.playerFunData.GetItemLeftCanBuyCnt(_buyitemData.tpid, (int)_buyitemData.mktp);
             if (leftCanBuyCnt != uint.MaxValue && _buyitemMax >= leftCanBuyCnt) { 
                _buyitemMax =  leftCanBuyCnt;
            }
            if (_buyitemMax <= 0)
                _buyitemMax = 1;
        }
    }

    /// <summary>
    /// The first matching rule sets the price. A buydata with a positive "cntleft" uses its "yb".
    /// Next comes a discount, then the buydata fields for mktp 8, 7, 9 and 3, then the config's
    /// "yb" and finally its "gold". If nothing matches, the price is 0.
    /// </summary>
    protected uint getItemPrice() {
        uint price = 0;
        if (_buyitemData.buydata != null && _buyitemData.buydata["cntleft"]._uint > 0)
        {
            price = _buyitemData.buydata["yb"];
        }
        else if (_buyitemData.buydata != null && _buyitemData.buydata.ContainsKey("discnt") && _buyitemData.mktp != 7 && _buyitemData.mktp != 8 && _buyitemData.mktp != 9)
        {
            // The discount multiplies the config yb price by the rate: 50 at 0.8 gives 40. A
            // result between 0 and 1, such as 1 at 0.5, is raised to 1 so a discounted item is
            // never free.
            float discntPrice = itemConf["conf"]["yb"]._uint * _buyitemData.buydata["discnt"]._float;
            price = (uint)discntPrice;
            if (discntPrice > 0 && discntPrice < 1)
                price = 1;
            if (_buyitemData.buydata == true)
                _buyitemData.buydata["tpid"] = _buyitemData.tpid;
        }
        else if (_buyitemData.mktp == 8)
        {
            price = _buyitemData.buydata["shoppt"];
        }
        else if (_buyitemData.mktp == 7)
        {
            // Without buydata, the bound-currency price comes from the market config for this
            // tpid. It stays 0 if there is no entry.
            if (_buyitemData.buydata == null) {
                Variant bndyi = LoadConfigManager.svrMarketConfig.get_market_bnd_by_tpid((int)_buyitemData.tpid);
                if (bndyi != null)
                    price = bndyi["bndyb"];
            }
            else {
                 price = _buyitemData.buydata["bndyb"];
            }
        }
        else if (_buyitemData.mktp == 9)
        {
            price = _buyitemData.buydata["lotexpt"];
        }
        else if (_buyitemData.mktp == 3)
        {
            price = _buyitemData.buydata["honer"];
        }
        else if (itemConf["conf"].ContainsKey("yb") && itemConf["conf"]["yb"]._uint > 0)
        {
            price = itemConf["conf"]["yb"];
        }
        else if (itemConf["conf"].ContainsKey("gold") && itemConf["conf"]["gold"]._uint > 0) {
            price =  itemConf["conf"]["gold"];
        }
        return price;
    }

    /// <summary>
    /// 当输入变化时
    /// </summary>
    public void OnInputChange()
    {
        // Limits the typed value to the range 1 to _buyitemMax: "0" becomes "1", and 150 with a
        // limit of 99 becomes "99".
        if (UIInput.current.value.ToInt() <= 0)
            UIInput.current.value  = "1";
        if (UIInput.current.value.ToInt() > _buyitemMax)
            UIInput.current.value  = _buyitemMax.ToString();
        // count follows the corrected text, so the total matches what the field now shows.
        count = UIInput.current.value.ToUint();
        SetPrice();
    }

    /// <summary>
    /// 设置名称
    /// </summary>
    private void SetName()
    {
        ItemName.text = SystemManager.database.GetLanguagePark("itemname", _buyitemData.tpid.ToString());
    }

    /// <summary>
    /// 设置介绍
    /// </summary>
    private void SetDesc()
    {
        // If the config has no "conf" node, the description label keeps its earlier text.
        if (itemConf.ContainsKey("conf"))
        {
            // Literal backslash-n pairs in the built text are turned into real line breaks.
            itemdesc.text = UIUtility.createItemDescData(itemConf["conf"]).Replace(@"\n", System.Environment.NewLine);
            SpringPanel spring_panel = itemdesc.transform.parent.GetComponent<SpringPanel>();
            if (spring_panel != null)
            {
                // Points the parent SpringPanel at a fixed target, so each new description starts
                // from the same scroll position.
                spring_panel.target = new Vector3(51, 37, 0);
                spring_panel.enabled = true;
            }
        }

    }

    /// <summary>
    /// 设置价格
    /// </summary>
    private void SetPrice()
    {
        // The currency icon and label are chosen by mktp: 7 and 1 get their own, and every other
        // value, including 3, 8 and 9, shows the gold pair.
        if (_buyitemData.mktp == 7) {
            moneytype.spriteName = "绑元";
            moneytypetxt.text = "블랙 다이아";
        } else if (_buyitemData.mktp == 1) {
            moneytype.spriteName = "元宝";
            moneytypetxt.text = "다이아";
        } else {
            moneytype.spriteName = "铜钱";
            moneytypetxt.text = "골드";
        }
        Price.text = (_buyitemPrice * count).ToString();
    }

    /// <summary>
    /// 设置数量
    /// </summary>
    private void SetCount()
    {
        num.value = count.ToString();
    }

    /// <summary>
    /// 加按钮
    /// </summary>
    public void OnClickAdd()
    {
        // count stops at _buyitemMax, but the click sound plays even when the cap blocks the
        // change.
        if (count < _buyitemMax)
        {
            count++;
            SetCount();
            SetPrice();
        }
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }
    public void OnClickAddMax() {
        // Jumps straight to the limit computed in setBuyItemFixInfo.
        count = _buyitemMax;
        SetCount();
        SetPrice();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }
    /// <summary>
    /// 减按钮
    /// </summary>
    public void OnClickMinus()
    {
        // count never drops below 1. The sound plays only when the value actually changes.
        if (count > 1)
        {
            count--;
            SetCount();
            SetPrice();
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
        }
    }

    /// <summary>
    /// 购买按钮
    /// </summary>
    public void OnClickBuy()
    {
        // The purchase runs first, and then the secondary shop pad is closed.
        this.buyItems();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
        UIToolTipManager.Instance.ShowShopSecondPad(false, null);
    }

    public void Submit()
    {
        try
        {
            // A failed parse leaves count unchanged and skips the refresh. Unlike OnInputChange,
            // this path does not limit the value to _buyitemMax.
            count = System.Convert.ToUInt32(num.value);
        }
        catch
        {
            return;
        }
        SetCount();
        SetPrice();
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void closeBuyitem()
    {
        UIToolTipManager.Instance.SetToolTipsHide();
        // After hiding the tooltips, the death tip is shown again if it has a pending deal flag.
        if(UIToolTipManager.Instance.ToolDeathTip.bolDeal)
		{
			UIToolTipManager.Instance.ToolDeathTip.Show(true);
		}
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false);
    }

    private void Clear()
    {
        count = 1;
    }

    /// <summary>
    /// The space purchases share mod_pkg_spc, whose second argument picks the target: 0 for the
    /// bag, 1 for the warehouse and 2 for the player shop. Only "shop" checks funds here before
    /// sending.
    /// </summary>
    protected void buyItems()
    {
        if (_buyitemData.buyType == "items")
        {
            PlayerManager.bagPacks.inBusinessBuyitem(_buyitemData.tpid, count);
        }
        else if (_buyitemData.buyType == "packageSpace")
        {
            PlayerManager.bagPacks.mod_pkg_spc(count, 0);
        }
        else if (_buyitemData.buyType == "warehouseSpace")
        {
            PlayerManager.bagPacks.mod_pkg_spc(count, 1);
        }
        else if (_buyitemData.buyType == "pShopSpace") {
            PlayerManager.bagPacks.mod_pkg_spc(count, 2);
        }
        else if (_buyitemData.buyType == "shop")
        {
            // Example: percost 30 and count 4 give 120, which is compared against the currency
            // that mktp selects.
            int needmoney = this.percost * (int)count;
            if (checkYbEnough(needmoney ,(int)_buyitemData.mktp))
            {
                PlayerManager.bagPacks.BuyItemNormal(0, _buyitemData.tpid, count, _buyitemData.mktp,_buyitemData.gift_cid);
            }
            else if (PlayerManager.characterInfo.bndyb < needmoney && _buyitemData.mktp == 7)
            {
                string s = SystemManager.database.GetLanguagePark("firstcharge", "notenoughlq");
                UIToolTipManager.Instance.ShowPopTipMessage(s, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            }
            else if (PlayerManager.characterInfo.lotexpt < needmoney && _buyitemData.mktp == 9)
            {
                string s = SystemManager.database.GetLanguagePark("lottery", "noenough_score");
                UIToolTipManager.Instance.ShowPopTipMessage(s, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            }
			else if (PlayerManager.characterInfo.hexp < needmoney && _buyitemData.mktp == 3)
            {
                string s = SystemManager.database.GetLanguagePark("crosswar", "noenough_hexp");
                UIToolTipManager.Instance.ShowPopTipMessage(s, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            }
        }
        // Runs on every path, including when the funds are too low, so the dialog always closes
        // after a buy attempt.
        this.closeBuyitem();
    }

    /// <summary>
    /// Compares the cost with the balance chosen by mktp: 7 uses bndyb, 8 uses shoppt, 9 uses
    /// lotexpt, 3 uses hexp, and any other value uses yb. Only the yb case shows a popup itself.
    /// </summary>
    public bool checkYbEnough(int yb,int mktp = 0)
    {
        if (mktp == 7) {
            int bndyb = (int)PlayerManager.characterInfo.bndyb;
            if (bndyb < yb)
            {
                return false;
            }
            else {
                return true;
            }
        }
        if (mktp == 8)
        {
            int shoppt = PlayerManager.characterInfo.shoppt;
            if (shoppt < yb)
            {
                return false;
            }
            else
            {
                return true;
            }        
        }
        if (mktp == 9)
        {
            int Lot = PlayerManager.characterInfo.lotexpt;
            if (Lot < yb)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        if (mktp == 3)
        {
            int Hon = PlayerManager.characterInfo.hexp;
            if (Hon < yb)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        if (PlayerManager.characterInfo.yb < yb)
        {
            string s = SystemManager.database.GetLanguagePark("firstcharge", "notenoughmoney");
            UIToolTipManager.Instance.ShowPopTipMessage("충전없이는 강해지기 힘들텐데？", PopTipMsgType.SYSMSG_TYPE_RB1);
            return false;
        }

        return true;
    }
    /// <summary>
    /// For mktp 7 it scans the bound-sell config for the current tpid and returns that entry's
    /// "bndyb". Every other mktp returns the item config's "yb".
    /// </summary>
    public int getMoneyNum(int mktp)
    {
        int num = 0;
        Variant conf = LoadConfigManager.svrMarketConfig.get_bndsell_items();
        Variant bndsell = new Variant();
        for (int i = 0; i < conf.Count; ++i)
        {
            int key = conf.IntKeys[i];
            Variant data = conf._dct[i];
            if (key == (int)_buyitemData.tpid)
            {
                bndsell = conf._dct[i];
                break;
            }
        }
        switch (mktp)
        {
            case 7:
                num = bndsell["bndyb"];
                break;
            default:
                num = itemConf["conf"]["yb"];
                break;
        }
        return num;
    }
}
