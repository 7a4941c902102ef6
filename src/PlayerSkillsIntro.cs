/*
 * Shows the upgrade panel for a skill book. Setdata looks up the book's config and its upgrade
 * requirements through the skill panel, fills a ShowBookTip with names, descriptions and costs,
 * and hands it to updateSkill, which writes each value to its label. Requirement labels compare
 * against the player's current skill exp, level and gold, and add a color tag when the requirement
 * is higher than what the player has. The needed item's type id is kept in _needItemTpid, and the
 * buy handler reads it to choose between the treasure pad and a one-item shop purchase whose
 * callback redraws the item label.
 */
using System;
using System.Collections.Generic;
using Cross;
using UnityEngine;
/// <summary>
/// Pairs the current and next level names and tip texts with their indices; the "없음" default is the
/// same placeholder that the setters in PlayerSkillsIntro treat as no content.
/// </summary>
public class TipDatas
{
    public int curIdx;

    public int nextIdx;

    public string nextSkillName = "없음";

    public string nextSkillTips = "없음";

    public string curSkillName = "없음";

    public string curSkillTips = "없음";
}

public class attSkillsData
{
    public skillbooks bookskill;

    public List<skillsInfo> ChildSkills;
}

public class PlayerSkillsIntro : MonoBehaviour
{
    public UILabel curskillName;

    public UILabel nextskillName2;

    public UILabel levelName;

    public UILabel curintro;

    public UILabel nextintro;

    public UILabel needSkexp;

    public UILabel needLevel;

    public UILabel needgold;

    public UILabel needitem;

    public GameObject jiahao;

    public GameObject Effect;

    /// <summary>
    /// Upgrade requirements for the current book. When getBookUpData returns null, Setdata leaves
    /// the cost fields at their default of zero.
    /// </summary>
    private PlayerSkills.MultiNeed upLvlData;

    private ShowBookTip _data;

    /// <summary>
    /// Type id of the item needed for the upgrade, 0 when there is none. Setdata and _setneeditem
    /// both write it, and OnClickBuySkillitem reads it.
    /// </summary>
    private uint _needItemTpid;

    /// <summary>
    /// Together with tmp_tpid, this holds the last arguments passed to _setneeditem, so the shop
    /// purchase callback can redraw the item label with the same values.
    /// </summary>
    private string tmp_item;

    private uint tmp_tpid;
	private string ItemColor = string.Empty;

    /// <summary>
    /// Original collider size of curintro, saved the first time it is shrunk to zero so it can be
    /// restored later; null until then.
    /// </summary>
    private Vector3? _curintroColSize;

    private Vector3? _nextintroColSize;

    /// <summary>
    /// Needs this._data to be set first, which Setdata does, because _setneeditem writes the item
    /// text into this._data rather than into data.
    /// </summary>
    public void updateSkill(ShowBookTip data)
    {
        _setlevelName(data.skillname);
        _setcurskillName(data.curskilllevel);
        _setnextskillName2(data.nextskilllevel);
        _setcurintro(data.curskilldcr);
        _setnextintro(data.nextskilldcr);
        _setneedSkexp(data.needSkexp);
        _setneedLevel(data.needlevel);
        _setneedgold(data.needgold);
        _setneeditem(data.needitem, data.needitemTpid);
    }

    public void Setdata(skillbooks data)
    {
        var bkid = data.bkid;
        var bk_lvl = data.bk_lvl;
        // getBookUpData derives the upgrade requirements from this book config and the book's
        // current level.
        var var = LoadConfigManager.svrSkillConfig.get_book_conf((int)bkid);
        this.upLvlData = GUIManager.SkillPanel.getBookUpData(var, bk_lvl);
        this._data = new ShowBookTip();
        this._data.skillname = SystemManager.database.GetLanguagePark("bookName", data.bkid.ToString());
        // Cleared here; _setneeditem rebuilds the display text from the item type id.
        this._data.needitem = string.Empty;
        if (this.upLvlData == null)
        {
            this._needItemTpid = 0u;
        }
        else
        {
            this._data.needSkexp = this.upLvlData.up_skexp;
            this._data.needlevel = this.upLvlData.up_level;
            this._data.needgold = this.upLvlData.gld_cost;
            // Only the first entry of needItm supplies the item id.
            if (this.upLvlData.needItm != null)
            {
                var upitm = this.upLvlData.needItm[0].upitm;
                var upitmcnt = this.upLvlData.needItm[0].upitmcnt;
                this._needItemTpid = upitm;
                this._data.needitemTpid = upitm;
            }
            else
            {
                this._needItemTpid = 0u;
            }
        }
        // The skill panel picks which of the book's skills to show, and getSkillTipsData returns
        // the current and next level names and tips for that skill.
        var needshow = GUIManager.SkillPanel.getCurNeedShowBookSkill();
        var tipsData = GUIManager.SkillPanel.getSkillTipsData(data, needshow);
        this._data.curskilllevel = tipsData.curSkillName;
        this._data.curskilldcr = tipsData.curSkillTips;
        this._data.nextskilllevel = tipsData.nextSkillName;
        this._data.nextskilldcr = tipsData.nextSkillTips;
        updateSkill(this._data);
    }

    public void OnClickBuySkillitem()
    {
        // Item 8002 opens the treasure pad and registers a PadBase callback that selects the third
        // left toggle and shows its tab. Any other non-zero id opens a one-item shop dialog, and
        // id 0 does nothing.
        if (this._needItemTpid == 8002u)
        {
            PadBase.needCallBack = true;
            PadBase.callback = delegate
            {
				GUIManager.SkillPanel.LeftTog1.Set(false);
				GUIManager.SkillPanel.LeftTog2.Set(false);
				GUIManager.SkillPanel.LeftTog3.Set(true);
				GUIManager.SkillPanel.LeftTog4.Set(false);
                GUIManager.SkillPanel.showTog3();
            };
            GUIManager.GetTreasure.ShowPad(true);
        }
        else
        {
            if (this._needItemTpid > 0u)
            {
                var tmpShow = new TempShop();
                tmpShow.tpid = this._needItemTpid;
                tmpShow.mktp = 7u;
                tmpShow.gift_cid = -1;
                tmpShow.cnt = 1u;
                tmpShow.buyType = "shop";
                // After a purchase the item label is redrawn from tmp_item and tmp_tpid, and
                // _setneeditem reads the bag count again when it runs.
                tmpShow.buyCallback = delegate
                {
                    this._setneeditem(this.tmp_item, this.tmp_tpid);
                };
                UIToolTipManager.Instance.ShowShopSecondPad(true, tmpShow);
                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
            }
        }
    }

    /// <summary>
    /// Opens shop pad 3 and registers a callback that returns to tab 2 if that was the active
    /// toggle, or to tab 3 otherwise.
    /// </summary>
    public void OnClickBuyEXE()
    {
        PadBase.needCallBack = true;
        if (GUIManager.SkillPanel.curTogID == 2)
        {
            PadBase.callback = delegate
            {
                GUIManager.SkillPanel.LeftTog1.Set(false);
				GUIManager.SkillPanel.LeftTog2.Set(true);
				GUIManager.SkillPanel.LeftTog3.Set(false);
				GUIManager.SkillPanel.LeftTog4.Set(false);
                GUIManager.SkillPanel.showTog2();
            };
        }
        else
        {
            PadBase.callback = delegate
            {
                GUIManager.SkillPanel.LeftTog1.Set(false);
				GUIManager.SkillPanel.LeftTog2.Set(false);
				GUIManager.SkillPanel.LeftTog3.Set(true);
				GUIManager.SkillPanel.LeftTog4.Set(false);             
                GUIManager.SkillPanel.showTog3();
            };
        }
        GUIManager.PadShop.ShowPad(true, 3);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    private void _setlevelName(string name)
    {
        if (this.levelName != null)
        {
            this.levelName.text = name;
        }
    }

    private void _setcurskillName(string lvl)
    {
        if (this.curskillName != null)
        {
            this.curskillName.text = lvl;
        }
    }

    private void _setnextskillName2(string lvl)
    {
        if (this.nextskillName2 != null)
        {
            this.nextskillName2.text = lvl;
        }
        // The placeholder is shown as blank rather than as its text.
        if (this.nextskillName2.text == "없음")
        {
            this.nextskillName2.text = string.Empty;
        }
    }

    private void _setcurintro(string tro)
    {
        if (this.curintro != null)
        {
            this.curintro.text = tro;
            BoxCollider col = this.curintro.GetComponent<BoxCollider>();
            // A placeholder description shrinks the collider to zero so the empty label takes no
            // hits. The real size is saved before the first shrink and restored when a
            // non-placeholder text arrives.
            if (tro == "없음")
            {
                if (!_curintroColSize.HasValue) _curintroColSize = col.size;
                col.size = new Vector3(0f, 0f, 0f);
            }
            else if (_curintroColSize.HasValue)
            {
                col.size = _curintroColSize.Value;
            }
        }
    }

    private void _setnextintro(string tro)
    {
        if (this.nextintro != null)
        {
            this.nextintro.text = tro;
            if (Effect != null)
            {
                // The effect is visible only when a next-level description exists.
                Effect.SetActive(!tro.Equals("없음"));
            }
            BoxCollider col = this.nextintro.GetComponent<BoxCollider>();
            if (tro.Equals("없음"))
            {
                if (!_nextintroColSize.HasValue) _nextintroColSize = col.size;
                col.size = new Vector3(0f, 0f, 0f);
            }
            else if (_nextintroColSize.HasValue)
            {
                col.size = _nextintroColSize.Value;
            }
        }
    }

    private void _setneedSkexp(uint skexp)
    {
        if (this.needSkexp != null)
        {
            string stringHead = string.Empty;
            // Example: needing 500 with 300 owned gives the color tag followed by "300/500". Once
            // the owned amount reaches the requirement, the tag is left off.
            if (skexp > PlayerManager.characterInfo.skexp)
            {
                stringHead = "[f90808]";
            }
            this.needSkexp.text = stringHead + PlayerManager.characterInfo.skexp.ToString() + "/" + skexp.ToString();
        }
    }

    private void _setneedLevel(uint level)
    {
        if (needLevel != null)
        {
            string stringHead = string.Empty;
            // Only the required level is shown; it gets the tag when it is above the player's
            // level.
            if (level > PlayerManager.characterInfo.level)
            {
                stringHead = "[f90808]";
            }
            needLevel.text = stringHead + level.ToString();
        }
    }

    private void _setneedgold(uint gold)
    {
        if (needgold != null)
        {
            string stringHead = string.Empty;
            // Uses the same owned/required layout as skill exp.
            if (gold > PlayerManager.characterInfo.gold)
            {
                stringHead = "[f90808]";
            }

            needgold.text = stringHead + PlayerManager.characterInfo.gold.ToString() + "/" + gold.ToString();
        }
    }

	/// <summary>
	/// Also overwrites _needItemTpid and this._data.needitem, so the buy button always acts on the
	/// last item drawn.
	/// </summary>
	private void _setneeditem(string item, uint tpid)
    {
        tmp_item = item;
        tmp_tpid = tpid;
        this._needItemTpid = tpid;

		ItemColor = string.Empty;

		int tpidNum = PlayerManager.bagPacks.GetItemCount((int)tpid);
        
		// The tag applies only when the bag holds none of the item; any count above zero shows the
		// name untagged.
		if(tpidNum == 0) ItemColor = "[ff0000]";

		this._data.needitem = ItemColor + SystemManager.database.GetLanguagePark("itemname", tpid.ToString());

        // Id 0 means no item. The name lookup is discarded, and the label below falls back to "없음"
        // with jiahao hidden.
        if (tpid == 0u)
        {
            this._data.needitem = string.Empty;
        }
        if (this.needitem != null)
        {
            this.needitem.text = this._data.needitem;
            // jiahao is shown for a real item and hidden again when the placeholder is shown.
            jiahao.SetActive(true);
            if (_data.needitem == string.Empty)
            {
                needitem.text = "없음";
                jiahao.SetActive(false);
            }
        }
    }
}
