/*
 * Shows an entry pad for three activity types (1, 2, 3) and sends the player into the matching
 * script. Show must run first, because it stores the type and level requirement that ShowRule,
 * ShowAward and OnClickEnterCopy read. Awards come from the activity config's "drop" entry. Script
 * and NPC ids come from the general config, with fixed ids for type 2. ltpids and cacheNPCid are
 * filled lazily on first use and kept afterwards, so later config or camp changes are not
 * reloaded.
 */
using System.Collections.Generic;
using Cross;
using System;

public class Pad_CopyEnter : PadBase 
{
    public UILabel LabTitle;
    public GuiBagItem[] GbiAwards;
    public UILabel LabEnterNeed;
    public UILabel LabRule;
    public UILabel LabeLevelNeed;

    private int level;

    private int type;

    private List<uint> ltpids;

    /// <summary>
    /// uint.MaxValue means not loaded yet. After the first type-1 entry the value stays cached, so
    /// the NPC for the camp at that time is reused.
    /// </summary>
    private uint cacheNPCid = uint.MaxValue;

    public void Show(int type_, string name_,int levelNeed)
    {
        // ShowPad runs before type and level are stored. The display helpers after it depend on
        // type being set first.
        ShowPad(true);
        type = type_;
        level = levelNeed;
        ShowTitleName(name_);
        ShowAward(type_);
        ShowRule();
        ShowLevel(levelNeed);
    }

    private void ShowLevel(int level_)
    {
        LabeLevelNeed.text = level_ + "레벨";
    }

    private void ShowRule()
    {
        // An unknown type leaves the rule empty but still runs the collider and scroll reset.
        string rule = string.Empty;
        switch (type)
        {
            case 1:
                rule = UIUtility.tansformTxt("city_war", "city_war_rule");
                break;
            case 2:
                rule = UIUtility.tansformTxt("city_war", "camp_rule");
                break;
            case 3:
                rule = UIUtility.tansformTxt("city_war", "WL_rule");
                break;
            default:           
                break;
        }
        ShowRule(rule);
    }

    private void ShowAward(int type_)
    {
        Cross.Variant conf = null;
        switch (type_)
        {
            case 1:
                // Camp 2 reads activity 512; every other camp, including 0, reads 502.
                if (PlayerManager.characterInfo.camp == 2)
                {
                    conf = LoadConfigManager.clientActivityViewConf.GetActInfoById(512);
                }
                else
                {
                    conf = LoadConfigManager.clientActivityViewConf.GetActInfoById(502);
                }
                
                break;
            case 2:
                conf = LoadConfigManager.clientActivityViewConf.GetActInfoById(501);
                break;
            case 3:
                conf = LoadConfigManager.clientActivityViewConf.GetActInfoById(541);
                break;
            default:
                break;
        }
        if (conf != null && conf.ContainsKey("drop"))
        {
            // Only the first string of the first nested array is used, as a comma-separated list
            // of item ids. For example, "101,205" fills two slots and hides the rest. int.Parse
            // throws on a non-numeric piece.
            string drop = (string)conf["drop"]._arr[0]._arr[0];
            string[] dropReward = drop.Split(',');           
            for (int i = 0; i < GbiAwards.Length; i++)
            {
                // At most 8 slots are handled; reaching index 8 leaves the method, so any further
                // slots keep their previous state.
                if (i < 8)
                {
                    if (i < dropReward.Length)
                    {
                        GbiAwards[i].SetValue(int.Parse(dropReward[i]));
                        GbiAwards[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        GbiAwards[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    return;
                }
            }
        }
    }

    private void ShowTitleName(string name)
    {
        LabTitle.text = name;
    }

    private void ShowRule(string rule)
    {
        LabRule.text = rule;
        // The label needs a BoxCollider and a parent with a UIScrollView. The collider is sized to
        // the label's new local size and centered at (w/2, -h/2), so a 400x200 label gives a
        // center of (200, -100).
        UnityEngine.BoxCollider lc = LabRule.GetComponent<UnityEngine.BoxCollider>();
        lc.size = new UnityEngine.Vector3(LabRule.localSize.x, LabRule.localSize.y, 1);
        lc.center = new UnityEngine.Vector3(LabRule.localSize.x / 2, -LabRule.localSize.y / 2, 0);
        // Resetting the scroll view after the resize makes the new text extent take effect.
        LabRule.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    public void OnClickEnterCopy()
    {
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        // The level check comes before any type-specific check, so a too-low level blocks every
        // type.
        if (PlayerManager.characterInfo.level < level)
        {
            UIToolTipManager.Instance.ShowPopTipMessage("레벨이 부족합니다", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return;
        }
        switch (type)
        {
            case 1:
                //进入国战
                if (PlayerManager.characterInfo.camp == 0)
                {
                    UIToolTipManager.Instance.ShowPopTipMessage("진영을 선택하지 않았습니다", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                }
                else
                {
                    string clanNPC;
                    if (cacheNPCid == uint.MaxValue)
                    {
                        clanNPC = LoadConfigManager.clientGeneralConfig.GetCommonConf("clanWarNPC")._str;
                        // Camp works as a 1-based index into the comma list, so camp 1 takes the
                        // first NPC id. Camp 0 was already rejected above.
                        cacheNPCid = Convert.ToUInt32(clanNPC.split(",")[PlayerManager.characterInfo.camp - 1]);
                    }

                    string cwlt = LoadConfigManager.clientGeneralConfig.GetCommonConf("clanWarid")._str;
                    // The script id is parsed again on every click with the same camp index,
                    // unlike the NPC id.
                    uint cwlt_uint = Convert.ToUInt32(cwlt.split(",")[PlayerManager.characterInfo.camp - 1]);
                    // Both 0 and uint.MaxValue count as having no clan.
                    if (PlayerManager.characterInfo._clanid > 0 && PlayerManager.characterInfo._clanid != uint.MaxValue)
                    {
                        GUIManager.ScriptEnter.EnterScript(cwlt_uint, cacheNPCid);
                    }
                    else
                    {
                        UIToolTipManager.Instance.ShowPopTipMessage("길드를 가입하지 않았습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                    }
                        
                }
                break;
            case 2:
                //进入阵营战
                if (PlayerManager.characterInfo.camp == 0)
                {
                    UIToolTipManager.Instance.ShowPopTipMessage("진영을 선택하지 않았습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
                }
                else
                {
                    GUIManager.ScriptEnter.EnterScript(501, 201);
                }
                break;
            case 3:
                //进入武林争霸
                uint Wllvlid = getCurWLWarLtpid((int)PlayerManager.characterInfo.worldlvl);
                uint WLNPCid = LoadConfigManager.clientGeneralConfig.GetCommonConf("WLWarNpc")._uint;
                GUIManager.ScriptEnter.EnterScript(Wllvlid, WLNPCid);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Parses "WLWarLvl" once into ltpids and indexes it from 0 by world level. With "7,8,9", level
    /// 1 gives 8, while level 3 or above gives 0.
    /// </summary>
    protected uint getCurWLWarLtpid(int worldlvl)
    {
        if (ltpids == null)
        {
            ltpids = new List<uint>();
            string cbids = LoadConfigManager.clientGeneralConfig.GetCommonConf("WLWarLvl")._str;
            string[] cbidArray = cbids.split(",");
            for (int i = 0; i < cbidArray.Length; i++)
            {
                ltpids.Add(cbidArray[i].ToUint());
            }
        }
        if (ltpids.Count > worldlvl)
        {
            return ltpids[worldlvl];
        }
        return 0;
    }

    public void OnClickClose()
    {
        ShowPad(false);
    }



}
