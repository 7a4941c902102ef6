/*
 * Drives three clickable link bars in the bag view, each backed by one entry from a server array.
 * CreateChainTile parses that array into BagLinkTipInfo records, and each bar's background turns
 * grey when the player's level is below the entry's needlvl. A click resolves an index (0, 1 or 2)
 * and picks the record at that list position. GetChainTipsText then builds either a locked message
 * or a marker-delimited string from the server item config, and Search_string cuts that string
 * back into the fields of a BagLinkInfo for UIToolTipManager. GetChainTipsText sets _notopen and
 * HandleChainSystemMouseCallBack reads it right after, so the two must run in that order.
 */
using UnityEngine;
using Cross;
using System.Collections.Generic;

/// <summary>
/// Descipation: 链接条（装备强化，宝石镶嵌，魂力附灵）
/// </summary>
public class BagLinkTips : MonoBehaviour
{
    /// <summary>
    /// Awake registers OnClickChain on each of these three objects. Its switch matches on the
    /// GameObject name, so renaming them in the scene changes which index a click resolves to.
    /// </summary>
    public GameObject StrengthenTip;//强化
    public GameObject InlayTip;//镶嵌
    public GameObject SoulTip;//附魂

    /// <summary>
    /// _setData switches each background's spriteName between a grey locked sprite and the icon
    /// named by the server record.
    /// </summary>
    public UISprite StrengthenBg;
    public UISprite InlayBg;
    public UISprite SoulBg;


    /// <summary>
    /// Filled by CreateChainTile and read by click position, so the handlers rely on the server
    /// array's order being 0 strengthen, 1 inlay, 2 soul. It stays null until the first non-empty
    /// array arrives.
    /// </summary>
    List<BagLinkTipInfo> _TipDatas;
    /// <summary>
    /// Indexed with the same index as the clicked bar, so this order must match the switch in
    /// OnClickChain.
    /// </summary>
    private string[] TitleStrs = { "강화연결", "인첸트연결", "혼력부여연결" };//标题对应“0、1、2”
    /// <summary>
    /// Set by GetChainTipsText. It is true only when the last call returned the locked message, and
    /// HandleChainSystemMouseCallBack reads it straight after that call to choose between plain
    /// text and the parsed layout.
    /// </summary>
    private bool _notopen;//该级别等级未开启
    private int curlevel;

    //当前选中链接条索引
    private int index = -1;//0：强化，1：镶嵌，2：附魂
    public void Awake()
    {
        // All three bars share one handler, which tells them apart by GameObject name.
        UIEventListener.Get(StrengthenTip).onClick += OnClickChain;
        UIEventListener.Get(InlayTip).onClick += OnClickChain;
        UIEventListener.Get(SoulTip).onClick += OnClickChain;

    }

    //客户端接收服务器数据方法
    public void CreateChainTile(Variant tileDataArray, RoleInfo selfPlayer)
    {
        // A null or empty array returns early and leaves the previous _TipDatas and sprites as
        // they were.
        if (tileDataArray == null || tileDataArray.Count == 0)
            return;
        // Each call replaces the list, so only the latest server data is used by later clicks.
        _TipDatas = new List<BagLinkTipInfo>();
        for (int i = 0; i < tileDataArray.Count; i++)
        {
            BagLinkTipInfo linkTipInfoTmp = new BagLinkTipInfo();
            Variant currItem = tileDataArray[i];
            linkTipInfoTmp.id = currItem["id"]._int;
            linkTipInfoTmp.name = currItem["name"]._str;
            linkTipInfoTmp.needlvl = currItem["needlvl"]._int;
            linkTipInfoTmp.tipswidth = currItem["tipswidth"]._int;
            linkTipInfoTmp.icon = currItem["icon"]._str;
            _TipDatas.Add(linkTipInfoTmp);
        }
        // The sprites are refreshed at once, using the level of the player passed in here rather
        // than the global character.
        _setData(_TipDatas, selfPlayer);
    }
    //根据服务器端数据给链接条种类赋值
    private void _setData(List<BagLinkTipInfo> data, RoleInfo selfPlayer)
    {
        if (data == null || data.Count == 0)
        {
            return;
        }
        for (int i = 0; i < data.Count; i++)
        {
            // The record's id, not its list position, picks which background changes, and ids
            // other than 0, 1 and 2 are ignored. Example: with needlvl 30 and player level 25, 30
            // > 25, so the grey sprite is set; at level 30 the server icon is shown.
            if (data[i].id == 0)
            {
                if (data[i].needlvl > selfPlayer.level)
                {
                    StrengthenBg.spriteName = "streng_grey";
                }
                else
                {
                    StrengthenBg.spriteName = data[i].icon;
                }
            }
            else if (data[i].id == 1)
            {
                if (data[i].needlvl > selfPlayer.level)
                {
                    InlayBg.spriteName = "inlay_grey";
                }
                else
                {
                    InlayBg.spriteName = data[i].icon;
                }
            }
            else if (data[i].id == 2)
            {
                if (data[i].needlvl > selfPlayer.level)
                {
                    SoulBg.spriteName = "soul_grey";
                }
                else
                {
                    SoulBg.spriteName = data[i].icon;
                }
            }
        }
    }
    //声明链接条点击方法
    public void OnClickChainStrengthen()
    {
        // These three methods differ from OnClickChain only in fixing the index instead of reading
        // a name. Index is set before the empty check so that the TitleStrs lookup later uses the
        // same value.
        index = 0;
        if (_TipDatas == null || _TipDatas.Count == 0)
        {
            return;
        }
        HandleChainSystemMouseCallBack(_TipDatas[index]);
    }
    public void OnClickChainInlay()
    {
        index = 1;
        if (_TipDatas == null || _TipDatas.Count == 0)
        {
            return;
        }
        HandleChainSystemMouseCallBack(_TipDatas[index]);
    }
    public void OnClickChainSoul()
    {
        index = 2;
        if (_TipDatas == null || _TipDatas.Count == 0)
        {
            return;
        }
        HandleChainSystemMouseCallBack(_TipDatas[index]);

    }
    public void OnClickChain(GameObject go)
    {
        // Reset on every click; the switch then maps the clicked object's name to 0, 1 or 2.
        index = -1;
        switch (go.name)
        {
            case "StrengthenTip":
                index = 0;
                break;
            case "InlayTip":
                index = 1;
                break;
            case "SoulTip":
                index = 2;
                break;
            default:
                break;
        }
        if (_TipDatas == null || _TipDatas.Count == 0)
        {
            return;
        }
        // The record is chosen by list position, not by its id field.
        HandleChainSystemMouseCallBack(_TipDatas[index]);
    }

    private void HandleChainSystemMouseCallBack(BagLinkTipInfo tile)
    {
        
        if (tile == null)
            return;
        // The tip is built for the current global character, not the player passed to
        // CreateChainTile.
        RoleInfo selfPlayer = PlayerManager.characterInfo;
        //链接条tips显示
        string tipsText = GetChainTipsText(selfPlayer, tile, false,true);
        // An empty result means the record, player or item config was missing, and no tip is
        // shown.
        if (tipsText == string.Empty)
            return;
        // When locked, tipsText is the finished locked message, passed as plain text with no
        // BagLinkInfo.
        if (_notopen)
        {
            UIToolTipManager.Instance.ShowBagLinkInfos(TitleStrs[index], null,true,tipsText);
        }
        else
        {
            // Each field is the text between one marker and the next. Example:
            // "cur12curAtt+5\nnext20nextAtt+8\nend" yields curlevel "12", curAtt "+5\n", nextlevel
            // "20" and nextAtt "+8\n".
            BagLinkInfo now = new BagLinkInfo();
            now.curlevel = Search_string(tipsText, "cur", "curAtt");
            now.curAtt = Search_string(tipsText, "curAtt", "next");
            now.nextlevel = Search_string(tipsText, "next", "nextAtt");
            now.nextAtt = Search_string(tipsText, "nextAtt", "end");
            UIToolTipManager.Instance.ShowBagLinkInfos(TitleStrs[index], now,true,string.Empty);
        }
    }

    //截取
    private string Search_string(string s, string s1, string s2)
    {
        // Fallback when the marker is absent, as in the fully-levelled text. The text is split on
        // newlines: "cur" returns the first line and "curAtt" returns everything after it, so the
        // congratulation line and the attribute lines land in curlevel and curAtt; any other
        // marker gives empty.
        if (!s.Contains(s1))
        {
            string[] splitshank = s.split("\n");
            if (s1.Equals("cur"))
            {
               
                return splitshank[0];
            }
            else if (s1.Equals("curAtt"))
            {
              
                return s.Substring((splitshank[0] + "\n").Length);
            }
            return string.Empty;
        }
        int a = 0, b = 0;
        // a is the index just past the first occurrence of s1, and b is the next occurrence of s2
        // at or after a; the text between them is returned.
        a = s.IndexOf(s1, 0) + s1.Length;  //定义a保存在字符出现的位置 
        b = s.IndexOf(s2, a);
        return s.Substring(a, b - a);
    }

    /// <summary>
    /// 规范获取链接条tip方法
    /// </summary>
    string GetChainTipsText(RoleInfo selfplayer, BagLinkTipInfo tiledata, bool hasTitle,bool isSelf)
    {
        // Missing data returns empty, which the caller treats as "show nothing".
        if (tiledata == null || tiledata.name == null)
            return string.Empty;
        if (selfplayer == null)
            return string.Empty;
        SvrItemsConfig svrItemConf = LoadConfigManager.svrItemConfig;
        if (svrItemConf == null)
            return string.Empty;
        string ret = string.Empty;
        // Cleared at the start of each build so a previous locked result cannot carry over.
        _notopen = false;
        // Locked branch: the record's name picks the language entry, needlvl is formatted into it,
        // and _notopen is raised before returning.
        if (selfplayer.level < tiledata.needlvl)
        {
            if (tiledata.name == "streng")
            {
                ret = SystemManager.database.GetLanguagePark("qianghua", "1");
            }
            else if (tiledata.name == "inlay")
            {
                ret = SystemManager.database.GetLanguagePark("xiangqian", "1");
            }
            else if (tiledata.name == "soul")
            {
                ret = SystemManager.database.GetLanguagePark("fushu", "1");
            }
            ret = DebugTrace.Printf(ret, new string[] { tiledata.needlvl.ToString() });
            _notopen = true;
            return ret;
        }
        _notopen = false;
        string result = string.Empty;
        string tilestitle = string.Empty;
        string tilestitle_now = string.Empty;
        string tilestitle_next = string.Empty;
        string attText_now = string.Empty;
        string attText_next = string.Empty;
        string nextLevel = string.Empty;
        string congratulation = string.Empty;
        string goalLevelDesc = string.Empty;
        string typeName = string.Empty;
        // The type label's key is built from the record name, for example "tips_type_streng".
        typeName = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_type_" + tiledata.name);
        if (hasTitle)//如果先添加类型名称
        {
            tilestitle = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_hastitle");
            tilestitle = DebugTrace.Printf(tilestitle, new string[] { typeName, typeName });
        }
        else
            tilestitle = string.Empty;


        // Tier after the player's current one. Null means there is none, and the else branch
        // treats that as fully levelled.
        Variant nextConf = this.getChainServerConfig(selfplayer, tiledata.name);

        if (nextConf != null)
        {
            goalLevelDesc = this.getChainGoalDesc(tiledata.name, typeName, selfplayer, nextConf);
            // Attributes of the next tier. In the self form they go after the nextAtt marker.
            attText_now = this.getChainAttributeString(nextConf);
           
            if (tiledata.name == "streng")
            {
                // nextLevel is the next tier's min total. tilestitle_now is the player's current
                // total for the same type, read from the global character rather than selfplayer.
                nextLevel = nextConf["min"]._str;
                tilestitle_now = PlayerManager.characterInfo.eqp_flvl_total_lvl.ToString();
            }
            else if (tiledata.name == "inlay")
            {
                nextLevel = nextConf["min"]._str;
                tilestitle_now = PlayerManager.characterInfo.eqp_stone_total_lvl.ToString();
            }
            else if (tiledata.name == "soul")
            {
                nextLevel = nextConf["min"]._str;
                tilestitle_now = PlayerManager.characterInfo.eqp_fh_total_lvl.ToString();
            }

        }
        else
        {
            // No next tier: a congratulation line is followed by the current tier's attributes,
            // and the text is returned without markers, which sends Search_string into its
            // fallback.
            Variant selfConf = null;
            if (tiledata.name == "streng")
            {
                selfConf = svrItemConf.get_eqp_flvl_total_lvl_conf((int)selfplayer.eqp_flvl_total_lvl);
            }
            else if (tiledata.name == "inlay")
            {
                selfConf = svrItemConf.get_eqp_stone_total_lvl_conf((int)selfplayer.eqp_stone_total_lvl);
            }
            else if (tiledata.name == "soul")
            {
                selfConf = svrItemConf.get_eqp_fh_total_lvl_conf((int)selfplayer.eqp_fh_total_lvl);
            }

            congratulation = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_congratulation");
            congratulation = DebugTrace.Printf(congratulation, new string[] { typeName });

            attText_now = this.getChainAttributeString(selfConf);
            result = congratulation + attText_now;
            return result;
        }
        // Tier matching the player's current total. Without a tier or an id, attText_next stays
        // empty and the curAtt section is empty.
        Variant servCurConf = this.getChainCurrentServerConfig(svrItemConf, selfplayer, tiledata.name);

        if (servCurConf != null && servCurConf["id"] != null)
        {
            tilestitle_next = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_cur_att");
            tilestitle_next = DebugTrace.Printf(tilestitle_next, new string[] { typeName, NumberToChar(servCurConf["id"]._int) });

            attText_next = this.getChainAttributeString(servCurConf);
            
        }

        if (isSelf)
        {
            // The markers are plain words joined to the values so Search_string can cut each
            // section back out. Current-tier attributes follow curAtt, and next-tier attributes
            // follow nextAtt.
            result = "cur"+tilestitle_now + "curAtt" + attText_next + "next" + nextLevel + "nextAtt" + attText_now + "end";
        }
        else
        {
            // Non-self form: the current tier heading plus its attributes, or a "no chain" message
            // with the type name when both are empty.
            result = tilestitle_next + attText_next;
            if (result == string.Empty)
            {
                result = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_nochain_add");
                result = DebugTrace.Printf(result, new string[] { typeName });
            }
        }
       
        return result;
    }
    /// <summary>
    /// 取当前等级链接规则
    /// </summary>
    Variant getChainCurrentServerConfig(SvrItemsConfig svrItemConf, RoleInfo selfplayer, string type)
    {
        // Looks up the tier for the player's current total of the given type; an unknown type
        // returns null.
        Variant curConf = null;
        if (type == "streng")
        {
            curConf = svrItemConf.get_eqp_flvl_total_lvl_conf((int)selfplayer.eqp_flvl_total_lvl);
        }
        else if (type == "inlay")
        {
            curConf = svrItemConf.get_eqp_stone_total_lvl_conf((int)selfplayer.eqp_stone_total_lvl);
        }
        else if (type == "soul")
        {
            curConf = svrItemConf.get_eqp_fh_total_lvl_conf((int)selfplayer.eqp_fh_total_lvl);
        }
        return curConf;
    }
    /// <summary>
    /// 取下一级的链接规则
    /// </summary>
    /// <param name="type">类型</param>
    Variant getChainServerConfig(RoleInfo selfplayer, string type)
    {
        Variant servCurConf = null;
        Variant result = null;
        // A null player falls back to the global character.
        if (selfplayer == null)
            selfplayer = PlayerManager.characterInfo;
        SvrItemsConfig svrItemConf = LoadConfigManager.svrItemConfig;
        if (type == "streng")
        {
            servCurConf = svrItemConf.get_eqp_flvl_total_lvl_conf((int)selfplayer.eqp_flvl_total_lvl);
            // With no current tier or id, tier 1 is requested; otherwise current id + 1. Example:
            // current id 3 requests 4. The caller treats a null result as the top already reached.
            if (servCurConf == null || servCurConf["id"] == null)
            {
                result = svrItemConf.get_next_eqp_flvl_total_lvl_conf(1);
            }
            else
            {
                result = svrItemConf.get_next_eqp_flvl_total_lvl_conf(servCurConf["id"]._int + 1);
            }
        }
        else if (type == "inlay")
        {
            servCurConf = svrItemConf.get_eqp_stone_total_lvl_conf((int)selfplayer.eqp_stone_total_lvl);
            if (servCurConf == null || servCurConf["id"] == null)
            {
                result = svrItemConf.get_next_eqp_stone_total_lvl_conf(1);
            }
            else
            {
                result = svrItemConf.get_next_eqp_stone_total_lvl_conf(servCurConf["id"]._int + 1);
            }
        }
        else if (type == "soul")
        {
            servCurConf = svrItemConf.get_eqp_fh_total_lvl_conf((int)selfplayer.eqp_fh_total_lvl);
            if (servCurConf == null || servCurConf["id"] == null)
            {
                result = svrItemConf.get_next_eqp_fh_total_lvl_conf(1);
            }
            else
            {
                result = svrItemConf.get_next_eqp_fh_total_lvl_conf(servCurConf["id"]._int + 1);
            }
        }
        return result;
    }

    /// <summary>
    /// 再升一级轴的加成需求
    /// </summary>
    string getChainGoalDesc(string type, string typeName, RoleInfo selfPlayer, Variant serverConf)
    {
        // Any missing input returns empty.
        if (type == null || typeName == null || selfPlayer == null || serverConf == null)
            return string.Empty;
        uint nextHID = 0;
        string now = string.Empty, result = string.Empty;
        string forReach = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_desc_cur");
        string reachText = SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_desc_reach");
        uint curlvl = 0;
        uint nextlvl = 0;
        if (type == "streng")
        {
            curlvl = selfPlayer.eqp_flvl_total_lvl;
            // The target is the next tier's min total, compared in the text with the player's
            // current total.
            nextlvl = serverConf["min"]._uint;
        }
        else if (type == "inlay")
        {
            curlvl = selfPlayer.eqp_stone_total_lvl;
            nextlvl = serverConf["min"]._uint;
        }
        else if (type == "soul")
        {
            curlvl = selfPlayer.eqp_fh_total_lvl;
            nextlvl = serverConf["min"]._uint;
        }
        // The next tier's id, turned into words by NumberToChar.
        nextHID = serverConf["id"]._uint;
        now = NumberToChar((int)nextHID);
        // The reach text receives, in order, the type name, the target min, the current total and
        // the target min again.
        result = DebugTrace.Printf(forReach, new string[] { now }) + DebugTrace.Printf(reachText, new string[] { typeName, nextlvl.ToString(), curlvl.ToString(), nextlvl.ToString() });
        return result;
    }
    //把等级转化为文字
    public string NumberToChar(int num)
    {
        // Negative input returns empty.
        if (num < 0)
        {
            return string.Empty;
        }
        string str = string.Empty;
        List<string> numList = new List<string>();
        // Loads eleven language entries, tips_level_0 to tips_level_10, on every call; entry 10
        // serves as the tens word.
        for (int i = 0; i < 11; i++)
        {
            numList.Add(SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_level_" + i));
        }

        // Examples: 7 gives entry 7; 15 gives entry 10 then 5; 30 gives 3 then 10; 42 gives 4,
        // then 10, then 2.
        if (num <= 10)
        {
            str = numList[num];
        }
        else if (num < 20 && num > 0)
        {
            str = numList[10] + numList[num % 10];
        }
        else if (num % 10 == 0)
        {
            str = numList[num / 10] + numList[10];
        }
        else
        {
            str = numList[num / 10] + numList[10] + numList[num % 10];
        }
        return str;
    }

    /// <summary>
    /// tips自动增长
    /// </summary>
    string[] cacheorderStr;
    string getChainAttributeString(Variant servConf)
    {
        string result = string.Empty;
        if (servConf == null)
        {
            return string.Empty;
        }
        if (cacheorderStr == null)
        {
            // The config value is a comma-separated list of attribute keys.
            cacheorderStr = LoadConfigManager.clientGeneralConfig.GetCommonConf("chain_att_order")._str.split(",");
        }

        string val = string.Empty;
        for (int i = 0; i < cacheorderStr.Length; i++)
        {
            val = cacheorderStr[i];
            // Only att[0] is read. Each key in the configured order that att[0] holds adds one
            // line, so output order follows the config, not the server data. Example: order hp,atk
            // with att[0] holding atk 50 gives one line formatted with "+50" and ending in a
            // newline.
            if (servConf["att"][0].ContainsKey(val))
            {
                string value = SystemManager.database.GetLanguagePark("base_attr_name", val);
                string textStr = DebugTrace.Printf(value, new string[] { "+" + (string)servConf["att"][0][val] });
                result += textStr + "\n";
            }
        }
        return result;
    }


}
/************************************/
public class BagLinkTipInfo
{
    /// <summary>
    /// CreateChainTile overwrites all of these defaults. An id of -999 would match none of the
    /// sprite branches in _setData.
    /// </summary>
    public int id = -999;
    public string name = string.Empty;//具体名称内部代号（“streng,inlay,soul"）
    public int needlvl = -999;//需求等级
    public int tipswidth;
    public string icon = string.Empty;
}
/// <summary>
/// Carries the sections Search_string cuts from the marker string to
/// UIToolTipManager.ShowBagLinkInfos.
/// </summary>
public class BagLinkInfo
{
    public string curlevel;
    public string curAtt;
    public string nextlevel;
    public string nextAtt;
    public string curtitle;
}
