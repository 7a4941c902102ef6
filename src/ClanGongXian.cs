/*
 * Drives the guild contribution panel. It shows the guild's current and next level, progress
 * toward the upgrade, the player's own contribution figures and how much they may still donate
 * today. Gold, yb and item amounts are edited with minus, plus, max buttons and text inputs, each
 * kept within a bound. Donate handlers check the guild's daily caps and then call clan_donate.
 * Upgrade and salary clicks send c2s_spend_clan_money requests. UpdateLimit loads max_per_gold and
 * max_per_yb, which the _max_gold and _max_yb bounds read, so UpdateAll runs it before any amount
 * is edited.
 */
using Cross;
using NetSocket.Request;
using System.Collections.Generic;
using System;
using UnityEngine;

public class ClanGongXian : MonoBehaviour
{

    public UILabel clanLevel;

    public UILabel _leftclanlevel, _leftclanskill, _leftclanshop;
    public UILabel _rightclanlevel, _rightclanskill, _rightclanshop;

    public UIProgressBar _progressBar;
    public UILabel _percent;
    public UIButton _btn_upgrade;
    public UILabel canGetText;//当达到可以俸禄状态，描述文字
    public UILabel max_gold;
    public UILabel max_yb;
    public UILabel left_gold;
    public UILabel left_yb;
    public UILabel personal;
    public UILabel histroy;
    public UIInput gold;
    /// <summary>
    /// The three pending amounts below are reset to zero by UpdateAll and are mirrored into the
    /// matching UIInput text after every change.
    /// </summary>
    private int _gold;
    public UIInput yb;
    private int _yb;
    public UIInput mpl;
    private int _mpl;
    /// <summary>
    /// Bag item id for item donations, read from the client config in Start; the MPL handlers use
    /// it to count how many the player holds.
    /// </summary>
    private int _mplItemid;
    /// <summary>
    /// Per-day personal donation allowances loaded by UpdateLimit; they stay zero until UpdateLimit
    /// has run.
    /// </summary>
    private int max_per_gold;
    private int max_per_yb;
    public uint leaderid;
    public GameObject notget;
    public GameObject canget;
    /// <summary>
    /// Gold the player may still donate today, taken from the last UpdateLimit call; it goes
    /// negative if the recorded donation exceeds the allowance. The fixed-amount buttons and the
    /// zero-gold message both read it.
    /// </summary>
    private int curDonaNum;
    public GameObject btn_upgrade;

    void Start()
    {
        // The item id is read before UpdateAll, but UpdateAll itself does not use it.
        _mplItemid = (int)LoadConfigManager.clientGeneralConfig.GetCommonConf("donate_clan_item");

        UpdateAll();

    }

    void OnEnable()
    {
        // Refreshes every time the panel is shown again, since Start runs only once.
        UpdateAll();


    }
    void Update()
    {
        // Runs every frame, so the salary widgets follow the flag as soon as clan data changes:
        // notget shows when the flag is true, canget when it is false.
        if (GameDataManager.clanData.IsGetClanDaySalary)
        {
            notget.SetActive(true);
            canget.SetActive(false);
        }
        else
        {
            canget.SetActive(true);
            notget.SetActive(false);

        }
    }

    public void UpdateAll()
    {
        // Skips the refresh while the panel object is inactive.
        if (gameObject.activeSelf)
        {
            UpdateText();
            UpdateProgress();
            UpdateSelf();
            // UpdateLimit must run before the amounts are edited, because _max_gold and _max_yb
            // read the allowances it loads.
            UpdateLimit();
            _gold = 0;
            _yb = 0;
            _mpl = 0;
            gold.value = _gold.ToString();
            yb.value = _yb.ToString();
            mpl.value = _mpl.ToString();
            // Refreshes leaderid before the comparison below; only the guild leader sees
            // the upgrade button.
            GUIManager.ClanPanel.getleaderpcid();
            if (PlayerManager.characterInfo.cid == leaderid)
            {
                btn_upgrade.SetActive(true);
            }
            else
            {
                btn_upgrade.SetActive(false);
            }
        }
    }

    public void UpdateText()
    {

        if (GameDataManager.clanData.getBaseInfo() != null)
        {
            // The left labels describe the current level and the right labels the next one. With
            // level 3, the left labels use 3 and the right labels use 4.
            clanLevel.text = "[y" + GameDataManager.clanData.getBaseInfo().lvl.ToString() + "]";
            _leftclanlevel.text = GameDataManager.clanData.getBaseInfo().lvl.ToString() + "레벨 길드";
            _leftclanskill.text = ((GameDataManager.clanData.getBaseInfo().lvl).ToChinese()) + "레벨 길드스킬";
            _leftclanshop.text = ((GameDataManager.clanData.getBaseInfo().lvl).ToChinese()) + "레벨 길드상점";
            _rightclanlevel.text = (GameDataManager.clanData.getBaseInfo().lvl + 1).ToString() + "레벨 길드";
            _rightclanskill.text = ((GameDataManager.clanData.getBaseInfo().lvl + 1).ToChinese()) + "레벨 길드스킬";
            _rightclanshop.text = ((GameDataManager.clanData.getBaseInfo().lvl + 1).ToChinese()) + "레벨 길드상점";
            // The salary text comes from the first "awd" entry's "bndyb" field for the current
            // level. If the entry or either key is absent, canGetText keeps its previous text.
            Cross.Variant reVariant = LoadConfigManager.svrGeneralConfig.GetCurClanDaySalary(GameDataManager.clanData.getBaseInfo().lvl);
            if (reVariant != null)
            {
                if (reVariant.ContainsKey("awd"))
                {
                    if (reVariant["awd"][0].ContainsKey("bndyb"))
                    {
                        canGetText.text = reVariant["awd"][0]["bndyb"]._str;
                    }
                }

            }
        }


    }

    public void UpdateLimit()
    {
        max_per_gold = (int)LoadConfigManager.svrGeneralConfig.get_game_general_data("gld_donate_perday");
        string str1 = SystemManager.database.GetLanguagePark("LGUIClanImpl", @"donate_tips_0");
        String palyLeftgoldStr = SystemManager.database.GetLanguagePark("LGUIClanImpl", @"leftCanDonateGold");
        // Integer division by 10000 with a "W" suffix. A remaining allowance of 6,555,000 shows as
        // "655W".
        string str2 = (((max_per_gold - GameDataManager.clanData.GetSelfInfo().cur_clanagld) / 10000).ToString()) + "W";
        curDonaNum = (int)(max_per_gold - GameDataManager.clanData.GetSelfInfo().cur_clanagld);
        string leftDonateGoldTipsStr = DebugTrace.Printf(palyLeftgoldStr, str2);//剩余可捐赠金币
        max_gold.text = str1;
        left_gold.text = leftDonateGoldTipsStr;
        max_per_yb = (int)LoadConfigManager.svrGeneralConfig.get_game_general_data("yb_donate_perday");
        string str3 = SystemManager.database.GetLanguagePark("LGUIClanImpl", @"donate_tips_1");
        max_yb.text = str3;
        long ybleft = max_per_yb - GameDataManager.clanData.GetSelfInfo().cur_clanayb;
        // Only the yb figure is clamped at zero here.
        if (ybleft <= 0)
        {
            ybleft = 0;
        }

        string ybstr = ybleft.ToString(); //剩余可捐赠数量    
        // The yb line reuses the gold format string, filled with the raw yb count.
        string leftDonateYBTipsStr = DebugTrace.Printf(palyLeftgoldStr, ybstr);
        left_yb.text = leftDonateYBTipsStr;

    }

    public void UpdateProgress()//公会升级
    {

        float currPt = (float)GameDataManager.clanData.getBaseInfo().clan_pt;
        float needPt = (float)LoadConfigManager.svrGeneralConfig.get_clanlvl_data(GameDataManager.clanData.getBaseInfo().lvl)["up_pt"];
        // With clan_pt 300 and up_pt 1200, the bar is set to 0.25.
        _progressBar.value = currPt / needPt;
        string colorTips = string.Empty;
        // One colour tag is used once the needed points are reached and another before that; the
        // tag colours the count that follows it.
        if (currPt >= needPt)
        {
            colorTips = "[5bff2f]";
        }
        else
        {
            colorTips = "[ff3838]";
        }
        _percent.text = ("필요 기여도 ") + colorTips + GameDataManager.clanData.getBaseInfo().clan_pt + "/" + (string)((LoadConfigManager.svrGeneralConfig.get_clanlvl_data(GameDataManager.clanData.getBaseInfo().lvl)["up_pt"]));

    }
    public void UpdateSelf()
    {
        personal.text = GameDataManager.clanData.GetSelfInfo().clang.ToString();
        histroy.text = GameDataManager.clanData.GetSelfInfo().clana.ToString();
    }
    public void OnClickUpgrade()//公会升级
    {
        // Rechecks leadership on click, so the request is sent only when the current character id
        // matches leaderid.
        GUIManager.ClanPanel.getleaderpcid();
        if (PlayerManager.characterInfo.cid == leaderid)
        {
            c2s_spend_clan_money msg = new c2s_spend_clan_money();
            msg.tartp = (uint)SpendClandMoneyType.TYPE_UPGRADE;
            NetworkManager.ClientHandle.Send(msg);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage("길드 레벨업은 길드마스터만 가능.", PopTipMsgType.SYSMSG_TYPE_CENTER3);
        }
    }
    public void OnClickGet()//领取报酬
    {
        // Hides the salary indicator on the guild panel before the claim request is sent.
        GUIManager.ClanPanel.SalaryRed.SetActive(false);
        c2s_spend_clan_money msg = new c2s_spend_clan_money();
        msg.tartp = (uint)SpendClandMoneyType.TYPE_KANGETDAYSALARY;
        NetworkManager.ClientHandle.Send(msg);

        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
    }

    //------------------------------- Gold
    public void OnClickMinGold()
    {
        if (_gold > 0)
        {
            // Minus steps down by 100,000 and then clamps at zero, so 50,000 becomes 0.
            _gold -= 100000;
        }
        if (_gold <= 0)
        {
            _gold = 0;
        }
        gold.value = _gold.ToString();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
    }
    public void OnClickPlusGold()
    {
        // Plus adds 1,000,000 whenever the current amount is below _max_gold; the sum itself is
        // not clamped here.
        if (_gold < _max_gold)
        {
            _gold += 1000000;
        }
        gold.value = _gold.ToString();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
    }
    public void OnClickMaxGold()
    {
        _gold = (int)_max_gold;
        gold.value = _gold.ToString();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
    }
    private uint _max_gold
    {
        get
        {
            // Remaining allowance, capped by the gold the player holds. With an allowance of
            // 10,000,000, 4,000,000 already given and 2,500,000 held, the result is 2,500,000. It
            // returns 0 once the allowance is used up.
            long gold = max_per_gold - GameDataManager.clanData.GetSelfInfo().cur_clanagld;
            if (gold <= 0)
            {
                return 0;
            }

            if (gold > PlayerManager.characterInfo.gold)
            {
                gold = (long)PlayerManager.characterInfo.gold;
            }

            return (uint)gold;
        }
    }
    public void OnInputGoldChange()
    {
        // UIInput.current is the input that raised the change event. Out-of-range text is pulled
        // back to 0 or _max_gold and written back; in-range text is only stored.
        if (UIInput.current.value.ToInt() > _max_gold)
        {
            _gold = (int)_max_gold;
            gold.value = _gold.ToString();
            return;
        }
        if (UIInput.current.value.ToInt() < 0)
        {
            _gold = 0;
            gold.value = _gold.ToString();
            return;
        }
        _gold = UIInput.current.value.ToInt();
    }
    //------------------------------- YB
    public void OnClickMinYB()
    {
        if (_yb > 0)
        {
            _yb -= 100;
        }
        if (_yb <= 0)
        {
            _yb = 0;
        }
        yb.value = _yb.ToString();
    }
    public void OnClickPlusYB()
    {
        if (_yb < _max_yb)
        {
            _yb += 100;
        }
        yb.value = _yb.ToString();
    }
    public void OnClickMaxYB()
    {
        _yb = _max_yb;
        yb.value = _yb.ToString();
    }
    private int _max_yb
    {
        get
        {
            // Same bound as _max_gold, but for yb and returned as int: remaining daily yb
            // allowance, capped by the player's yb and zero when exhausted.
            long yb = max_per_yb - GameDataManager.clanData.GetSelfInfo().cur_clanayb;
            if (yb <= 0)
            {
                return 0;
            }
            if (yb > PlayerManager.characterInfo.yb)
            {
                yb = (long)PlayerManager.characterInfo.yb;
            }

            return (int)yb;
        }
    }
    public void OnInputYBChange()
    {
        if (UIInput.current.value.ToInt() > _max_yb)
        {
            _yb = _max_yb;
            yb.value = _yb.ToString();
            return;
        }
        if (UIInput.current.value.ToInt() < 0)
        {
            _yb = 0;
            yb.value = _yb.ToString();
            return;
        }
        _yb = UIInput.current.value.ToInt();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
    }

    //------------------------------- MPL
    public void OnClickMinMPL()
    {
        if (_mpl > 0)
        {
            _mpl--;
        }
        mpl.value = _mpl.ToString();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
    }
    public void OnClickPlusMPL()
    {
        // The item count is bounded by how many of _mplItemid the bag holds, looked up again on
        // each click.
        if (_mpl < PlayerManager.bagPacks.GetItemCount(_mplItemid))
        {
            _mpl++;
        }
        mpl.value = _mpl.ToString();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
    }
    public void OnClickMaxMPL()
    {
        _mpl = PlayerManager.bagPacks.GetItemCount(_mplItemid);
        mpl.value = _mpl.ToString();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
    }
    public void OnInputMPLChange()
    {
        // The input is clamped to 0 and the bag count, with both ends inclusive; values strictly
        // between are stored as typed.
        if (UIInput.current.value.ToInt() >= PlayerManager.bagPacks.GetItemCount(_mplItemid))
        {
            _mpl = PlayerManager.bagPacks.GetItemCount(_mplItemid);
            mpl.value = _mpl.ToString();
            return;
        }
        if (UIInput.current.value.ToInt() <= 0)
        {
            _mpl = 0;
            mpl.value = _mpl.ToString();
            return;
        }
        _mpl = UIInput.current.value.ToInt();
    }

    public void OnDonationGold()
    {
        uint maxGold = (uint)(LoadConfigManager.svrGeneralConfig.get_game_general_data(@"clan_day_donate_maxgold"));
        day_recordC data = GameDataManager.clanData.GetClanDayRecord();
        if (data != null)
        {
            // The guild's daily record is trusted only when its day and month match the local
            // clock. A stale or missing record skips the cap check entirely.
            if (data.d == System.DateTime.Now.Day && data.mon == System.DateTime.Now.Month)
            {

                bool isLimit = false;
                // With a cap of 50,000,000, 45,000,000 already recorded and 6,000,000 entered, the
                // sum 51,000,000 exceeds the cap and the donation is refused. A record already at
                // or above the cap refuses any positive amount.
                if (data.gold < maxGold)
                {
                    isLimit = ((data.gold + _gold) > maxGold);
                }
                else
                {
                    isLimit = true;
                }
                if (_gold > 0 && isLimit)
                {
                    string str = SystemManager.database.GetLanguagePark("LGUIClanImpl", @"receive_maxgold");
                    UIToolTipManager.Instance.ShowPopTipMessage(str, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                    return;
                }
            }
        }
        if (_gold > 0)
        {
            // The -1 goes in the yb position, so only gold is donated.
            GameDataManager.clanData.clan_donate(_gold, -1);
            if (GameManager.SoundSwith)
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
        }
        else
        {
            // A zero amount gets one message while personal allowance remains, and a different
            // message once curDonaNum is zero or below.
            if (curDonaNum > 0)
            {
                UIToolTipManager.Instance.ShowPopTipMessage("0GOLD를 기여 할 수 없습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            }
            else
            {
                UIToolTipManager.Instance.ShowPopTipMessage("기여도가 부족합니다", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            }
        }
    }
    public void OnDonationGoldMAx()
    {
        uint maxGold = (uint)(LoadConfigManager.svrGeneralConfig.get_game_general_data(@"clan_day_donate_maxgold"));
        day_recordC data = GameDataManager.clanData.GetClanDayRecord();
        // With no day record, nothing counts as given yet. If data.gold is greater than maxGold, the
        // uint subtraction wraps around before the cast.
        _gold = (int)(maxGold - (data != null ? data.gold : 0));
        gold.value = _gold.ToString();
    }
    public void OnDonationGold100()
    {
        // Each fixed-amount button needs the player to hold the amount and curDonaNum to cover it.
        // Because curDonaNum is only refreshed by UpdateLimit, a donation counts against it only
        // after the next refresh.
        if (PlayerManager.characterInfo.gold >= 1000000)
        {
            if (curDonaNum >= 1000000)
            {
                GameDataManager.clanData.clan_donate(1000000, -1);
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);

            }
            else
            {
                UIToolTipManager.Instance.ShowPopTipMessage("남은 기여도가 100만 미만입니다.", PopTipMsgType.SYSMSG_TYPE_CENTER3);
            }
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage("보유 GOLD가 100만 미만입니다.", PopTipMsgType.SYSMSG_TYPE_CENTER3);
        }
    }

    public void OnDonationGold300()
    {
        if (PlayerManager.characterInfo.gold >= 3000000)
        {
            if (curDonaNum >= 3000000)
            {
                GameDataManager.clanData.clan_donate(3000000, -1);
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
            }
            else
            {
                UIToolTipManager.Instance.ShowPopTipMessage("남은 기여도가 300만 미만입니다.", PopTipMsgType.SYSMSG_TYPE_CENTER3);
            }
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage("보유 GOLD가 300만 미만입니다.", PopTipMsgType.SYSMSG_TYPE_CENTER3);
        }
    }
    public void OnDonationGold500()
    {
        if (PlayerManager.characterInfo.gold >= 5000000)
        {
            if (curDonaNum >= 5000000)
            {
                GameDataManager.clanData.clan_donate(5000000, -1);
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
            }
            else
            {
                UIToolTipManager.Instance.ShowPopTipMessage("남은 기여도가 500만 미만입니다.", PopTipMsgType.SYSMSG_TYPE_CENTER3);
            }
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage("보유 GOLD가 500만 미만입니다.", PopTipMsgType.SYSMSG_TYPE_CENTER3);
        }
    }
    public void OnDonationYB()
    {
        uint maxGold = (uint)(LoadConfigManager.svrGeneralConfig.get_game_general_data(@"clan_day_donate_maxyb"));
        day_recordC data = GameDataManager.clanData.GetClanDayRecord();
        if (data != null)
        {
            // Same day-matched cap check as the gold donation, using the record's yb total and the
            // yb cap.
            if (data.d == System.DateTime.Now.Day && data.mon == System.DateTime.Now.Month)
            {

                bool isLimit = false;
                if (data.yb < maxGold)
                {
                    isLimit = ((data.yb + _yb) > maxGold);
                }
                else
                {
                    isLimit = true;
                }
                if (_yb > 0 && isLimit)
                {
                    string str = SystemManager.database.GetLanguagePark("LGUIClanImpl", @"receive_maxyb");
                    UIToolTipManager.Instance.ShowPopTipMessage(str, PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                    return;
                }
            }
        }
        if (_yb > 0)
        {
            // The gold position gets -1, so only yb is donated.
            GameDataManager.clanData.clan_donate(-1, _yb);
            if (GameManager.SoundSwith)
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
        }
        else
        {
            UIToolTipManager.Instance.ShowPopTipMessage("0다이아를 기여할 수 없습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
    }
    public void OnDonationYBMAx()
    {
        uint maxGold = (uint)(LoadConfigManager.svrGeneralConfig.get_game_general_data(@"clan_day_donate_maxyb"));
        day_recordC data = GameDataManager.clanData.GetClanDayRecord();
        // Fills the yb amount with what the guild may still take today, the same way as the gold
        // version.
        _yb = (int)(maxGold - (data != null ? data.yb : 0));
        yb.value = _yb.ToString();
    }
    public void OnDonationMPL()
    {
        // Sends a single-entry item list of _mplItemid with count _mpl, passing -1 for both
        // currencies; a zero count sends nothing.
        if (_mpl > 0)
        {
            List<itmsC> donateItems = new List<itmsC>();
            itmsC itms = new itmsC();
            itms.tpid = (uint)_mplItemid;
            itms.cnt = (uint)_mpl;
            donateItems.Add(itms);
            GameDataManager.clanData.clan_donate(-1, -1, donateItems);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
        }
    }
}
