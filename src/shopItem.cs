/*
 * Displays one shop entry and prepares its purchase. SetInfo stores the ShopItmsInfo and calls
 * SetDate. SetDate resolves the item id, picks bound or unbound currency, fills the cached
 * TempShop with name, price and currency sprite, and updates the labels. OpenShopitem completes
 * the same TempShop with fixed purchase settings and hands it to the purchase pad.
 */
using UnityEngine;

public class shopItem : MonoBehaviour
{
    public UILabel itemName;
    public UISprite effect;
    public UILabel costmoney;
    public UISprite moneytype;
    private ShopItmsInfo _data;
    public GuiBagItem item;
    private uint tpid = 0;
    public UILabel leftcnt;
    private static System.Action alc;
    private int _mktp = 1;
    private TempShop _tempShop = new TempShop();
    void SetDate()
    {
        // item_id takes precedence over tpid. If both are 0, the id from an earlier SetInfo, or 0,
        // is kept.
        if (_data.item_id > 0)
        {
            tpid = _data.item_id;
        }
        else if (_data.tpid > 0)
        {
            tpid = _data.tpid;
        }
        _tempShop.tpid = tpid;
        Cross.Variant shopconf = LoadConfigManager.svrItemConfig.get_item_conf(tpid);
        item.SetValue((int)tpid);
        // The slot is set before the config check, so an item with no config still shows its slot
        // while the labels keep their old text.
        if (shopconf == null)
        {
            return;
        }
        // The currency chosen here also drives getMoneyNum: a positive bndyb is itself the price,
        // otherwise the config's "yb" value is used.
        if (_data.bndyb > 0)
        {
            _mktp = (int)Money_Type.Money_元宝_Bind;
            _tempShop.mktp = (uint)_mktp;
            _tempShop._moneySpritename = "绑元";
        }
        else
        {
            _mktp = (int)Money_Type.Money_元宝;
            _tempShop.mktp = (uint)_mktp;
            _tempShop._moneySpritename = "元宝";
        }
        if (_data.daycanbuy > 0)
        {
            refreshDayCanBuyText((int)_data.daycanbuy);
        }
        else if (_data.daycanbuy == 0)
        {
            // When daycanbuy is 0, the remaining-count line is hidden.
            leftcnt.gameObject.SetActive(false);
        }
        if (_data.showeff > 0)
        {
            showeffect((int)_data.showeff);
        }
        else if (_data.showeff == 0)
        {
            effect.gameObject.SetActive(false);
        }
        Cross.Variant tpconf = shopconf["conf"];
        string tip = string.Empty;
        string color = "ffffff";
        // Card items get the extra-attribute tip prefixed to their name; the color is chosen the
        // same way for all types.
        if (shopconf["tp"]._int == (int)Type_Item.Type_Card)
        {
            tip = SystemManager.database.GetLanguagePark("tool_tip", "tool_tip_exatt");
            color = UIUtility.GetItemColorbyQual(tpconf["qual"]._int, false);
        }
        else
        {
            color = UIUtility.GetItemColorbyQual(tpconf["qual"]._int, false);
        }
        _tempShop.itemname = tip + color + SystemManager.database.GetLanguagePark("itemname", tpconf["id"]._str);
        ShopItmsInfo info = GUIManager.PadShop.checkDbmktItem(tpid);
        // The price is computed from the item config and currency for every entry.
        _tempShop._costmoney = getMoneyNum(tpconf);
        if (info == null || info.cntleft == 0)
        {
            _tempShop._costmoney = getMoneyNum(tpconf);
        }
        costmoney.text = _tempShop._costmoney.ToString();
        itemName.text = _tempShop.itemname;
        moneytype.spriteName = _tempShop._moneySpritename;
    }

    public void SetInfo(ShopItmsInfo data)
    {
        _data = data;
        // A null entry leaves whatever the item showed before.
        if (_data == null)
        {
            return;
        }
        SetDate();
    }

    void showeffect(int eff = 0)
    {
        if (effect != null)
        {
            // Value 1 and value 2 each select a sprite; any other value hides the effect.
            if (eff == 1)
            {
                effect.spriteName = "热销";
            }
            else if (eff == 2)
            {
                effect.spriteName = "必备";
            }
            else
            {
                effect.gameObject.SetActive(false);
            }
        }
    }

    void refreshDayCanBuyText(int num)
    {
        string txt = SystemManager.database.GetLanguagePark("shop", "dayCanBuy");
        // A result of -1 falls back to the configured daily limit. For example, with num 5, -1
        // shows 5, while a count of 2 shows 2. Printf fills the count into the localized text.
        int leftnum = GameDataManager.playerFunData.GetItemLeftCanBuyCnt(tpid, _mktp);
        if (leftnum != -1)
        {
            txt = DebugTrace.Printf(txt, new string[] { leftnum.ToString() });
        }
        else
        {
            txt = DebugTrace.Printf(txt, new string[] { num.ToString() });
        }
        leftcnt.text = txt;
        leftcnt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Depends on _mktp having been set earlier in the same SetDate call.
    /// </summary>
    int getMoneyNum(Cross.Variant conf)
    {
        int num = 0;
        int moneytype = _mktp;
        switch (moneytype)
        {
            case (int)Money_Type.Money_元宝_Bind:
                num = (int)_data.bndyb;
                break;

            default:
                num = conf["yb"]._int32;
                break;
        }
        return num;
    }

    /// <summary>
    /// Each open resets the purchase to a quantity of 1 with no gift, NPC or extra data before
    /// showing the pad.
    /// </summary>
    public void OpenShopitem()
    {
        _tempShop.buyType = "shop";
        _tempShop.npcid = 0;
        _tempShop.usegold = false;
        _tempShop.gift_cid = -1;
        _tempShop.cnt = 1;
        _tempShop.buydata = null;
        // Only for this one item id, a callback is attached that runs _selectDeleteItem with the
        // same id.
        if (_tempShop.tpid == 44652)
        {
            this._tempShop.buyCallback = delegate ()
            {
                GUIManager.ExperiencePanel._selectDeleteItem(44652);
            };
        }
        UIToolTipManager.Instance.ShowShopSecondPad(true, _tempShop);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
}

/// <summary>
/// Carries purchase and display data from an entry to ShowShopSecondPad. shopItem fills only the
/// id, currency, name, price, sprite and buy settings; fields such as max, num, index, explain and
/// closeCallback are not set here.
/// </summary>
public class TempShop
{
    public uint tpid;
    public uint npcid;
    public bool usegold;
    public int gift_cid;
    public uint cnt;
    public uint mktp;
    public Cross.Variant buydata;
    public System.Action buyCallback;
    public System.Action closeCallback;
    public uint max;
    public uint num;
    public int index;
    public string _leftcnttxt;
    public int _costmoney;
    public string _moneySpritename;
    public string itemname;
    public string explain;
    public string buyType;
}
