/*
 * Fills one clan shop row from a Variant record and sends a purchase when its button is clicked.
 * InitData must run before OnClickbtn, because the click handler reads the record that InitData
 * stores. The item id comes from "tpid" or, failing that, "item_id". The button is enabled only
 * when the clan level requirement is met and the remaining count is above zero.
 */
using UnityEngine;

public class template_clan_shop : MonoBehaviour
{
    public UILabel attrName;
    public UILabel cost;
    public UILabel state;
    public BoxCollider btn_up;
    public UISprite btn_back;
    public GameObject itemParent;
    
    GuiBagItem awardItem;
        
    void Awake()
    {
        // Builds a single bag-item slot of size 85 under itemParent and keeps element 0.
        awardItem = GuiBagItemTools.instance.CreateGuiBagItems(itemParent.transform, 1, 85f)[0];
    }

    Cross.Variant _shopData;

    public void InitData(Cross.Variant data)
    {
        if (data == null)
        {
            return;
        }

        // Stored before the item config lookup, so a later click still works even when that lookup
        // fails.
        _shopData = data;

        uint itemId = 0;
        // If neither key exists, itemId stays 0.
        if (data.ContainsKey("tpid"))
        {
            itemId = data["tpid"];
        }
        else if (data.ContainsKey("item_id"))
        {
            itemId = data["item_id"];
        }


        Cross.Variant itemConfig = LoadConfigManager.svrItemConfig.get_item_conf(itemId);

        if (itemConfig == null || itemConfig["conf"] == null)
        {
            // Leaves every label and the button state as the previous call set them.
            return;
        }

        Cross.Variant conf = itemConfig["conf"];

        string namecolor = UIUtility.GetItemColorbyQual((int)conf["qual"], false);
        attrName.text = namecolor + SystemManager.database.GetLanguagePark("itemname", (string)conf["id"]);
        btn_up.enabled = true;


        self_clan_infoC selfinfo = GameDataManager.clanData.GetSelfInfo();

        if (selfinfo != null)
        {
            // Green when own clang covers the "clang" price, red otherwise; with no self info it
            // is always red.
            if (selfinfo.clang >= data["clang"]._int)
            {
                cost.text = "[00ff00]" + data["clang"];
            }
            else
            {
                cost.text = "[ff0000]" + data["clang"];
            }
        }
        else
        {
            cost.text = "[ff0000]" + data["clang"];
        }

        int leftcnt = 0;
        if (data.ContainsKey("left_cnt"))
        {
            state.text = "남은수량：" + data["left_cnt"];
            leftcnt = data["left_cnt"];
        }
        else
        {
            state.text = "남은수량：" + data["daycanbuy"];
            leftcnt = data["daycanbuy"];
        }

        clan_base_info basic = GameDataManager.clanData.GetClanBaseInfo();
        bool flag = false;

        // A missing base info counts as meeting the level; when the level is short, the state text
        // is replaced by the level notice.
        if (basic == null)
            flag = false;
        else
            flag = basic.lvl < data["clanlvl"]._int;

        if (flag)
        {
            state.text = "[ff3838]" + data["clanlvl"]._int + "레벨 길드기능 사용가능[-]";
        }

        if (awardItem == null)
        {
            awardItem = GuiBagItemTools.instance.CreateGuiBagItems(itemParent.transform, 1, 85f)[0];
        }
        // Example: level met but a count of 0 leaves the button disabled.
        btn_up.enabled = !flag && (leftcnt > 0);
        // Deactivating then reactivating runs the object's OnDisable and OnEnable.
        btn_up.gameObject.SetActive(false);
        btn_up.gameObject.SetActive(true);
        awardItem.SetValue((int)itemId);
    }

    public void OnClickbtn()
    {
        uint itemId = 0;
        if (_shopData.ContainsKey("tpid"))
        {
            itemId = _shopData["tpid"];
        }
        else if (_shopData.ContainsKey("item_id"))
        {
            itemId = _shopData["item_id"];
        }

        self_clan_infoC selfinfo = GameDataManager.clanData.GetSelfInfo();
        // The price is checked again at click time, so clang spent since InitData is caught.
        if (selfinfo != null && selfinfo.clang >= _shopData["clang"])
        {
            PlayerManager.bagPacks.BuyItemNormal(0, itemId, 1, 4, -1);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        }
        else
        {
            string info = SystemManager.database.GetLanguagePark("LGUIClanImpl", "notEnoughClang");

            UIToolTipManager.Instance.ShowPopTipMessage(info, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
    }
}
