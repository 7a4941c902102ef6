/*
 * Drives the couple page of the marry panel. It shows both partners' models and names, the bond
 * grade and level sprites, the point bar and the attribute rows built from Variant level data, and
 * it wires the interaction buttons that send requests through GameDataManager.marryData. The pt
 * flag set by setptBar is read later by setMarryStone to decide whether the upgrade effect shows,
 * so the point bar should be filled before the stone requirement is set. The ring page lists
 * configured rings above the equipped one and lets the player buy or equip them. A secret panel
 * gates a transfer action behind a per-character cooldown kept in PlayerPrefs and counted down
 * with TimerHeap.
 */
using System;
using System.Collections.Generic;
using Cross;
using NetSocket;
using NetSocket.Request;
using Mogo.Util;
using Object = UnityEngine.Object;
using UnityEngine;

public class ToMarry : MonoBehaviour
{
    public GameObject[] InteractionBtns;

    public GuiModelBag[] Models;

    public UISlider MarryProgress;

    public UILabel MarryProValue;

    public GuiBagItem Ringitem;

    public UILabel MarryPower;

    public Transform MarryAttParent;

    public UILabel CurLevel;

    public UILabel NextLevel;

    public UISprite CurGradeSp;
    public UISprite CurLevelSp;

    public UILabel[] modelNames;

    public UIButton ChangeRingBtn;

    public GameObject ChangeRingPage;

    public Transform ChangeRingList;

    public UILabel NeedItem;

    public UILabel NeedLevel;
    public UILabel NeedLevelValue;
    public GameObject changeBtn;
    public GameObject AddNeedItem;
    public GameObject eff;

    public GameObject SerectPanel;

    public UISprite Transbtn;
    public UISprite SwitchBg;
    public GameObject UpdateEff;

    public UILabel transTimer;

    /// <summary>
    /// Price inserted into the kiss confirmation text and compared with the character's yb balance;
    /// set only through setCurYb.
    /// </summary>
    private int _curKissNeedYB;

    /// <summary>
    /// Entries whose "tips" strings feed the three tip cases of ToMarryOnClick at indices 0, 1 and
    /// 2; each SetInteractInfo call replaces the whole list.
    /// </summary>
    private List<Variant> _interactArr = new List<Variant>();

    /// <summary>
    /// True when the last setptBar call saw current points at or above the needed points;
    /// setMarryStone requires it before showing the upgrade effect.
    /// </summary>
    private bool pt;

    /// <summary>
    /// Set by setMarryStone: true when a required item name was given. While it is false, the
    /// buyStone action returns without opening the shop.
    /// </summary>
    private bool canbuystone;

    /// <summary>
    /// Background widths indexed by the number of visible rings minus one: one visible ring gives
    /// 130 and two give 233.
    /// </summary>
    private int[] widths = new int[]
    {
        130,
        233
    };

    /// <summary>
    /// Background positions paired with widths through the same index, so the width and the
    /// position always change together.
    /// </summary>
    private Vector3[] SwitchBgpos = new Vector3[]
    {
        new Vector3(227.2f, 0f, 0f),
        new Vector3(298.6f, 0f, 0f)
    };

    /// <summary>
    /// Closes the secret panel whenever this page is disabled, so the next time the page is shown
    /// it starts with that panel closed.
    /// </summary>
    public void OnDisable()
    {
        if (this.SerectPanel.activeInHierarchy)
        {
            this.SerectPanel.SetActive(false);
        }
    }

    public void setCurYb(int price)
    {
        this._curKissNeedYB = price;
    }

    /// <summary>
    /// Rebuilds the ring page from the comma-separated "MarryRing" config. Under ChangeRingList,
    /// child j is the icon for the j-th ring and child j+2 is its button. The button's name is set
    /// to the ring's template id, which OnClickBuyRing and OnClickChange read back.
    /// </summary>
    public void OpenRingPlaneState()
    {
        string[] array = LoadConfigManager.clientGeneralConfig.GetCommonConf("MarryRing")._str.split(",");
        List<int> list = new List<int>();
        for (int i = 0; i < array.Length; i++)
        {
            // The first comma-separated field is skipped, so only the fields after it are parsed
            // as ring template ids.
            if (i > 0)
            {
                list.Add(Convert.ToInt32(array[i]));
            }
        }
        int num = 0;
        for (int j = 0; j < list.Count; j++)
        {
            int num2 = list[j];
            this.ChangeRingList.GetChild(j + 2).name = num2.ToString();
            // The button reads "replace" when the bag already holds the ring and "buy" otherwise;
            // OnClickChangeBtn later compares against the same "buy" text to choose what to do.
            if (PlayerManager.bagPacks.GetItemCount(num2) > 0)
            {
                this.ChangeRingList.GetChild(j + 2).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "replace");
            }
            else
            {
                this.ChangeRingList.GetChild(j + 2).GetChild(0).GetComponent<UILabel>().text = SystemManager.database.GetLanguagePark("newpanel", "buy");
            }
            // A ring whose id is not above the equipped ring's tpid hides both its icon and its
            // button. For example, with ring ids 101 and 102 and ring 101 equipped, only the
            // second pair shows and num ends at 1.
            if (GameDataManager.marryData.marryeqp[0].tpid >= num2)
            {
                this.ChangeRingList.GetChild(j).gameObject.SetActive(false);
                this.ChangeRingList.GetChild(j + 2).gameObject.SetActive(false);
            }
            else
            {
                this.ChangeRingList.GetChild(j).gameObject.SetActive(true);
                this.ChangeRingList.GetChild(j + 2).gameObject.SetActive(true);
                this.ChangeRingList.GetChild(j).GetComponent<GuiBagItem>().SetValue(num2);
                num++;
            }
        }
        // num, the count of visible rings, picks the background size and position: with one ring
        // shown, the width is 130 and the position is the first entry of SwitchBgpos.
        this.SwitchBg.width = this.widths[num - 1];
        this.SwitchBg.transform.localPosition = this.SwitchBgpos[num - 1];
    }

    /// <summary>
    /// Chooses between buying and equipping from the button's current label text, so it depends on
    /// OpenRingPlaneState having set that label with the same language lookup.
    /// </summary>
    public void OnClickChangeBtn(GameObject go)
    {
        if (go.transform.GetChild(0).GetComponent<UILabel>().text == SystemManager.database.GetLanguagePark("newpanel", "buy"))
        {
            this.OnClickBuyRing(go);
        }
        else
        {
            this.OnClickChange(go);
        }
    }

    private void OnClickBuyRing(GameObject go)
    {
        // The button's name holds the ring's template id, set in OpenRingPlaneState.
        uint tpid = Convert.ToUInt32(go.name);
        Variant item_conf = LoadConfigManager.svrItemConfig.get_item_conf(tpid);
        TempShop tempShop = new TempShop();
        tempShop.buyType = "shop";
        tempShop.npcid = 0u;
        tempShop.usegold = false;
        tempShop.gift_cid = -1;
        tempShop.cnt = 1u;
        tempShop.tpid = tpid;
        // After a successful purchase the same button is passed to OnClickChange, so the bought
        // ring is equipped at once.
        tempShop.buyCallback = delegate
        {
            this.OnClickChange(go);
        };
        // mktp is 1 when the item config's "conf" entry has a "yb" key and 7 when it does not. If
        // "conf" is missing, mktp keeps whatever TempShop starts with.
        if (item_conf.ContainsKey("conf"))
        {
            if (item_conf["conf"].ContainsKey("yb"))
            {
                tempShop.mktp = 1u;
            }
            else
            {
                tempShop.mktp = 7u;
            }
        }
        UIToolTipManager.Instance.ShowShopSecondPad(true, tempShop);
    }

    /// <summary>
    /// Looks up the bag item by template id to get its instance id, which ChangeRing sends.
    /// OpenRingPage then toggles the ring page, which normally closes it because the click came
    /// from that open page.
    /// </summary>
    private void OnClickChange(GameObject go)
    {
        uint tpid = Convert.ToUInt32(go.name);
        var itemDataBytpid = PlayerManager.bagPacks.GetItemDataBytpid(tpid);
        uint id = itemDataBytpid.info.id;
        GameDataManager.marryData.ChangeRing(id);
        this.OpenRingPage();
    }

    /// <summary>
    /// Does nothing while MarryPanel is hidden. Otherwise it toggles the ring page, and every
    /// opening rebuilds the list so it reflects the currently equipped ring and the bag contents.
    /// </summary>
    public void OpenRingPage()
    {
        if (!GUIManager.MarryPanel.IsShow())
        {
            return;
        }
        if (this.ChangeRingPage.activeInHierarchy)
        {
            this.ChangeRingPage.SetActive(false);
        }
        else
        {
            this.ChangeRingPage.SetActive(true);
            this.OpenRingPlaneState();
        }
    }

    /// <summary>
    /// Grades 1 to 12 each map to their own sprite name; any other grade gives an empty sprite
    /// name.
    /// </summary>
    private string GetGrade(int grade)
    {
        if (grade == 1)
        {
            return "1阶sp";
        }
        if (grade == 2)
        {
            return "2阶sp";
        }
        if (grade == 3)
        {
            return "3阶sp";
        }
        if (grade == 4)
        {
            return "4阶sp";
        }
        if (grade == 5)
        {
            return "5阶sp";
        }
        if (grade == 6)
        {
            return "6阶sp";
        }
        if (grade == 7)
        {
            return "7阶sp";
        }
        if (grade == 8)
        {
            return "8阶sp";
        }
        if (grade == 9)
        {
            return "9阶sp";
        }
        if (grade == 10)
        {
            return "10阶sp";
        }
        if (grade == 11)
        {
            return "11阶sp";
        }
        if (grade == 12)
        {
            return "12阶sp";
        }
        return string.Empty;
    }

    /// <summary>
    /// Levels 0 to 10 map to "level0" through "level10"; any other value gives an empty sprite
    /// name.
    /// </summary>
    private string GetLevel(int level)
    {
        if (level == 0)
        {
            return "level0";
        }
        if (level == 1)
        {
            return "level1";
        }
        if (level == 2)
        {
            return "level2";
        }
        if (level == 3)
        {
            return "level3";
        }
        if (level == 4)
        {
            return "level4";
        }
        if (level == 5)
        {
            return "level5";
        }
        if (level == 6)
        {
            return "level6";
        }
        if (level == 7)
        {
            return "level7";
        }
        if (level == 8)
        {
            return "level8";
        }
        if (level == 9)
        {
            return "level9";
        }
        if (level == 10)
        {
            return "level10";
        }
        return string.Empty;
    }

    /// <summary>
    /// Splits the total level into a grade and a level within that grade, using the "curlvl" config
    /// as the number of levels per grade; the level within a grade runs from 1 to that number, not
    /// from 0. With 10 levels per grade: lvl 7 gives grade 1, level 7; lvl 20 has remainder 0, so
    /// it gives level 10, grade 2; lvl 23 gives level 3, grade 3.
    /// </summary>
    public void ReflshMarryLvl(s2c_marry_res obj)
    {
        if (!GUIManager.MarryPanel.ToMarryPage.activeInHierarchy)
        {
            return;
        }
        int num = LoadConfigManager.clientGeneralConfig.GetCommonConf("curlvl")._int;
        int num2 = 1;
        int num3 = obj.lvl % num;
        if (obj.lvl <= num)
        {
            num3 = obj.lvl;
        }
        else if (obj.lvl > num)
        {
            if (num3 == 0)
            {
                num3 = num;
                num2 = obj.lvl / num;
            }
            else
            {
                num2 = obj.lvl / num + 1;
            }
        }
        this.CurGradeSp.spriteName = this.GetGrade(num2);
        this.CurLevelSp.spriteName = this.GetLevel(num3);
        // At level 60 the next-rank label shows the "none" text instead of looking up a
        // marryRank_61 entry.
        if (obj.lvl == 60)
        {
            this.CurLevel.text = SystemManager.database.GetLanguagePark("marry", "marryRank_" + obj.lvl);
            this.NextLevel.text = SystemManager.database.GetLanguagePark("nobility_str", "none");
        }
        else
        {
            this.CurLevel.text = SystemManager.database.GetLanguagePark("marry", "marryRank_" + obj.lvl);
            this.NextLevel.text = SystemManager.database.GetLanguagePark("marry", "marryRank_" + (obj.lvl + 1));
        }
    }

    /// <summary>
    /// MarryPower is set as soon as lvlinfo is non-null, so a non-null lvlinfo must have a "score"
    /// key. The attribute rows are filled only when MarryAttParent has exactly as many children as
    /// there are "nowlvl" entries: each row's own label gets "desc" and its first child gets
    /// "tmpNum".
    /// </summary>
    public void setcurPropertyInfo(Variant lvlinfo)
    {
        if (lvlinfo != null)
        {
            this.MarryPower.text = lvlinfo["score"]._str;
            if (lvlinfo.ContainsKey("nowlvl") && this.MarryAttParent.childCount == lvlinfo["nowlvl"].Count)
            {
                for (int i = 0; i < lvlinfo["nowlvl"].Count; i++)
                {
                    this.MarryAttParent.GetChild(i).GetComponent<UILabel>().text = lvlinfo["nowlvl"][i]["desc"]._str;
                    this.MarryAttParent.GetChild(i).GetChild(0).GetComponent<UILabel>().text = lvlinfo["nowlvl"][i]["tmpNum"]._str;
                }
            }
        }
        // The point bar is refreshed only when both point keys are present, which leaves pt
        // unchanged otherwise.
        if (lvlinfo != null && lvlinfo.ContainsKey("nowpt") && lvlinfo.ContainsKey("nowneedpt"))
        {
            this.setptBar(lvlinfo);
        }
    }

    /// <summary>
    /// Writes the next-level text into each row's second child by formatting the "newAtt" template
    /// with the entry's "desc". It uses the same child-count match as setcurPropertyInfo, so a size
    /// mismatch leaves the rows untouched.
    /// </summary>
    public void setnextPropertyInfo(Variant lvlinfo)
    {
        if (lvlinfo != null && lvlinfo.ContainsKey("nextlvl") && this.MarryAttParent.childCount == lvlinfo["nextlvl"].Count)
        {
            for(int i=0; i<lvlinfo["nextlvl"].Count; i++)
            {
                this.MarryAttParent.GetChild(i).GetChild(1).GetComponent<UILabel>().text = string.Format(SystemManager.database.GetLanguagePark("newpanel", "newAtt"), lvlinfo["nextlvl"][i]["desc"]._str);
            }
        }
    }

    /// <summary>
    /// The bar value is nowpt divided by nowneedpt as floats: 30 and 120 give 0.25 and the label
    /// "30/120". pt turns true once nowpt reaches nowneedpt.
    /// </summary>
    public void setptBar(Variant lvlinfo)
    {
        if (lvlinfo != null)
        {
            this.MarryProgress.value = lvlinfo["nowpt"]._float / lvlinfo["nowneedpt"]._float;
            this.MarryProValue.text = lvlinfo["nowpt"]._str + "/" + lvlinfo["nowneedpt"]._str;
            if (lvlinfo["nowpt"]._float >= lvlinfo["nowneedpt"]._float)
            {
                this.pt = true;
            }
            else
            {
                this.pt = false;
            }
        }
    }

    /// <summary>
    /// The null or empty check covers Models only; once it passes, indices 0 and 1 of both Models
    /// and modelNames are used, the first pair for husbandData and the second for wifeData.
    /// </summary>
    public void Set3DChaShow(charaInfo husbandData, charaInfo wifeData)
    {
        if (this.Models != null && this.Models.Length > 0)
        {
            this.Models[0].SpawnGuiCharModel(this.Models[0].transform, husbandData.carr, (int)husbandData.sex, (int)husbandData.clothid, husbandData.weapoinid, 130f, true, true, null, 150);
            this.modelNames[0].text = husbandData.Name;
            this.Models[1].SpawnGuiCharModel(this.Models[1].transform, wifeData.carr, (int)wifeData.sex, (int)wifeData.clothid, wifeData.weapoinid, 130f, true, true, null, 150);
            this.modelNames[1].text = wifeData.Name;
        }
    }

    /// <summary>
    /// interactArr supplies each button's description and enabled state by index, while Arr is kept
    /// as _interactArr for tip text. Under each button root, child 1 is the description label, and
    /// children 0 and 2 are buttons whose GameObject names become the message passed to
    /// ToMarryOnClick.
    /// </summary>
    public void SetInteractInfo(List<Variant> interactArr, List<Variant> Arr)
    {
        this._interactArr = new List<Variant>();
        this._interactArr = Arr;
        if (this.InteractionBtns == null || this.InteractionBtns.Length == 0)
        {
            return;
        }
        for (int i = 0; i < this.InteractionBtns.Length; i++)
        {
            Variant variant = interactArr[i];
            this.InteractionBtns[i].transform.GetChild(1).GetComponent<UILabel>().text = variant["desc"]._str;
            Transform trans = this.InteractionBtns[i].transform.GetChild(0);
            // Child 0 only gets a listener when Arr has entries; otherwise it keeps whatever
            // onClick list it already had.
            if (this._interactArr != null && this._interactArr.Count > 0)
            {
                // Replacing the onClick list before adding drops listeners from earlier calls, so
                // a repeated SetInteractInfo does not make one click fire several times.
                trans.GetComponent<UIButton>().onClick = new List<EventDelegate>();
                EventDelegate.Add(trans.GetComponent<UIButton>().onClick, delegate
                {
                    this.ToMarryOnClick(trans.name, null);
                });
            }
            Transform trans2 = this.InteractionBtns[i].transform.GetChild(2);
            trans2.GetComponent<UIButton>().onClick = new List<EventDelegate>();
            EventDelegate.Add(trans2.GetComponent<UIButton>().onClick, delegate
            {
                this.ToMarryOnClick(trans2.name, null);
            });
            // A true "state" disables the action button and a false one enables it.
            if (!variant["state"]._bool)
            {
                trans2.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                trans2.GetComponent<UIButton>().isEnabled = false;
            }
        }
    }

    /// <summary>
    /// Dispatches on a button name. "hand" and "hug" send the ids from entries 0 and 1 of the
    /// server Marrydlg config. "kiss" first shows a cost confirmation and sends entry 2 from
    /// openkissbox. The tip cases show the _interactArr entries at indices 0 to 2.
    /// </summary>
    public void ToMarryOnClick(string msg, Object data = null)
    {
        List<Variant> arr = new List<Variant>();
        switch (msg)
        {
            case "hand":
                arr = LoadConfigManager.svrGeneralConfig.GetMarrydlg()._arr;
                GameDataManager.marryData.LoversInteract(arr[0]["id"]._uint);
                break;
            case "hug":
                arr = LoadConfigManager.svrGeneralConfig.GetMarrydlg()._arr;
                GameDataManager.marryData.LoversInteract(arr[1]["id"]._uint);
                break;
            case "kiss":
                this.openkissPlane();
                break;
            case "handTips":
                UIToolTipManager.Instance.ShowRichTip(true, this._interactArr[0]["tips"]._str);
                break;
            case "hugTips":
                UIToolTipManager.Instance.ShowRichTip(true, this._interactArr[1]["tips"]._str);
                break;
            case "kissTips":
                UIToolTipManager.Instance.ShowRichTip(true, this._interactArr[2]["tips"]._str);
                break;
            case "buyStone":
            {
                // Returns without a purchase while setMarryStone reports no required item.
                // Otherwise it opens a one-item shop purchase, and BuyStoneBack asks the panel to
                // refresh the stone requirement afterwards.
                if (!this.canbuystone)
                {
                    return;
                }
                TempShop tempShop = new TempShop();
                tempShop.buyType = "shop";
                tempShop.npcid = 0u;
                tempShop.usegold = false;
                tempShop.gift_cid = -1;
                tempShop.cnt = 1u;
                tempShop.tpid = 325u;
                tempShop.mktp = 1u;
                tempShop.buyCallback = new Action(this.BuyStoneBack);
                UIToolTipManager.Instance.ShowShopSecondPad(true, tempShop);
                break;
            }
            // The upgrade request itself is left to MarryPanel.isUpdata.
            case "clkupdatelvl":
                GUIManager.MarryPanel.isUpdata();
                break;
        }
    }

    private void BuyStoneBack()
    {
        GUIManager.MarryPanel.setMarryStone();
    }

    public void OnclickbuyStone()
    {
        this.ToMarryOnClick("buyStone", null);
    }

    public void OnclickUpdata()
    {
        ToMarryOnClick("clkupdatelvl", null);
    }

    /// <summary>
    /// Fills the "dokiss" text with the current price. A price equal to or above the yb balance
    /// counts as not enough: with price 100 and balance 100, the dialog offers the shop on toggle 2
    /// instead of the kiss confirmation.
    /// </summary>
    private void openkissPlane()
    {
        string langpark = SystemManager.database.GetLanguagePark("marry", "dokiss");
        langpark = DebugTrace.Printf(langpark, new string[]
        {
            this._curKissNeedYB.ToString()
        });
        if (this._curKissNeedYB >= PlayerManager.characterInfo.yb)
        {
            string langpark2 = SystemManager.database.GetLanguagePark("firstcharge", "notenoughmoney");
            UIToolTipManager.Instance.ShowDialogTip(langpark2, delegate
            {
                GUIManager.PadShop.SetCurrentToggle(2);
                GUIManager.PadShop.ShowPad(true);
            }, null, false, "확인", "취소");
        }
        else
        {
            // Only the confirm action of this dialog reaches openkissbox, which sends the
            // interaction request.
            UIToolTipManager.Instance.ShowDialogTip(langpark, new Action(this.openkissbox), null, false, SystemManager.database.GetLanguagePark("UIMBCheck", "ok"), SystemManager.database.GetLanguagePark("UIMBCheck", "cancel"));
        }
    }

    private void openkissbox()
    {
        List<Variant> arr = LoadConfigManager.svrGeneralConfig.GetMarrydlg()._arr;
        GameDataManager.marryData.LoversInteract(arr[2]["id"]._uint);
    }

    /// <summary>
    /// The change-ring button follows flag. For template 46003 the change button is hidden and the
    /// effect shown; for any other id the effect is hidden and the change button keeps its current
    /// state.
    /// </summary>
    public void SetRingShow(bool flag, int tpid)
    {
        this.ChangeRingBtn.gameObject.SetActive(flag);
        if (tpid == 46003)
        {
            this.changeBtn.SetActive(false);
            this.eff.SetActive(true);
        }
        else
        {
            this.eff.SetActive(false);
        }
        this.Ringitem.SetValue(tpid);
    }

    /// <summary>
    /// An empty item means no stone is needed: the "none" text is shown, buying is blocked and the
    /// upgrade effect follows pt alone. With an item, the effect needs both flag and pt. In both
    /// cases the level and value labels are overwritten.
    /// </summary>
    public void setMarryStone(string item, string lvl, bool flag = false, string value = "")
    {
        if (string.IsNullOrEmpty(item))
        {
            this.NeedItem.text = SystemManager.database.GetLanguagePark("nobility_str", "none");
            this.canbuystone = false;
            this.AddNeedItem.SetActive(false);
            if (this.pt)
            {
                this.SetBtnEff(true);
            }
            else
            {
                this.SetBtnEff(false);
            }
        }
        else
        {
            this.NeedItem.text = item;
            this.canbuystone = true;
            this.AddNeedItem.SetActive(true);
            if (flag && this.pt)
            {
                this.SetBtnEff(true);
            }
            else
            {
                this.SetBtnEff(false);
            }
        }
        this.NeedLevel.text = lvl;
        this.NeedLevelValue.text = value;
    }

    public void SetBtnEff(bool flag)
    {
        this.UpdateEff.SetActive(flag);
    }

    public void OnClickOpenSerectPanel()
    {
        this.SerectPanel.SetActive(true);
        // The key is the character's cid followed by "trans", and it holds the time in seconds
        // when transfer opens again; it is compared with server time in milliseconds divided by
        // 1000. A missing key reads as 0, so the button is enabled. With a stored 1000 and a
        // current time of 940, a 60-second countdown runs and the button stays disabled.
        int @int = PlayerPrefs.GetInt(PlayerManager.characterInfo.cid + "trans");
        int num = (int)(Connection.cur_server_tm / 1000L);
        this.SetTimer(@int, num);
        if (num >= @int)
        {
            this.transTimer.gameObject.SetActive(false);
            this.Transbtn.transform.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            this.transTimer.gameObject.SetActive(true);
            this.Transbtn.transform.GetComponent<UIButton>().isEnabled = false;
        }
    }

    /// <summary>
    /// Starts a countdown only when time remains and no other countdown is running, tracked by
    /// isdoing. The callback passes the captured nexttime and then decrements it, so it shows 60,
    /// 59 and so on down to 0, and the call that receives -1 ends the countdown.
    /// </summary>
    public void SetTimer(int nexttm, int curtm)
    {
        int nexttime = nexttm - curtm;
        if (nexttime > 0 && this.isdoing)
        {
            this.isdoing = false;
            this.timerid = TimerHeap.AddTimer(0u, 1000, delegate
            {
                this.DoTimer(nexttime);
                nexttime--;
            });
        }
    }

    /// <summary>
    /// A non-negative time updates the label. A negative one deletes the timer, hides the label,
    /// sets isdoing back to true so a later opening can start a new countdown, and enables the
    /// transfer button.
    /// </summary>
    private void DoTimer(int time)
    {
        if (time >= 0)
        {
            this.transTimer.text = UIUtility.get_time((uint)time, true);
        }
        else
        {
            TimerHeap.DelTimer(this.timerid);
            this.transTimer.gameObject.SetActive(false);
            this.isdoing = true;
            this.Transbtn.transform.GetComponent<UIButton>().isEnabled = true;
        }
    }

    /// <summary>
    /// True while no countdown is running; SetTimer clears it and DoTimer sets it again.
    /// </summary>
    private bool isdoing = true;

    /// <summary>
    /// Id returned by TimerHeap.AddTimer, kept so DoTimer can delete the countdown it started.
    /// </summary>
    private uint timerid;

    /// <summary>
    /// Checks the same cooldown again before forwarding the transfer event, and closes the secret
    /// panel only when the event is forwarded.
    /// </summary>
    public void OnClickTrans()
    {
        int @int = PlayerPrefs.GetInt(PlayerManager.characterInfo.cid + "trans");
        int num = (int)(Connection.cur_server_tm / 1000L);
        if (num >= @int)
        {
            GUIManager.MarryPanel.marryInfoEventCallBack("btn_lovers_trans", null);
            this.OnClickCloseSerect();
        }
    }

    /// <summary>
    /// This handler and the next two each forward a fixed event name to MarryPanel and then close
    /// the secret panel.
    /// </summary>
    public void OnClickWhisper()
    {
        GUIManager.MarryPanel.marryInfoEventCallBack("btn_lovers_whisper", null);
        this.OnClickCloseSerect();
    }

    public void OnClickConcentric()
    {
        GUIManager.MarryPanel.marryInfoEventCallBack("btn_lovers_team", null);
        this.OnClickCloseSerect();
    }

    public void OnClickLog()
    {
        GUIManager.MarryPanel.marryInfoEventCallBack("btn_lovers_logs", null);
        this.OnClickCloseSerect();
    }

    public void OnClickCloseSerect()
    {
        this.SerectPanel.SetActive(false);
    }
}
