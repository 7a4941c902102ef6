/*
 * Shows an incoming marriage proposal. Open stores the server message and asks for the proposer's
 * player info; the callback fills in the ring item, the effect and the description, then shows the
 * marry pad. Agree and Refuse pass the stored message back to the marriage panel and hide this
 * view. The background texture is loaded on enable and unloaded on disable.
 */
using UnityEngine;

public class AskMarry : MonoBehaviour {

    public UILabel Desc;
    public UITexture bg;
    public GuiBagItem RingItem;
    
    public GameObject eff;
    /// <summary>
    /// Message saved by Open and read by both click handlers and SetAskMarry, so Open must run
    /// first.
    /// </summary>
    NetSocket.Request.s2c_marry_res info;

    public void OnClickAgree()
    {
        GUIManager.MarryPanel._onEvtBack("Agree", info);
        CloseUI();
    }

    public void OnClickDisagree()
    {
        GUIManager.MarryPanel._onEvtBack("Refuse", info);
        CloseUI();
    }

    public void Open(NetSocket.Request.s2c_marry_res msg)
    {
        info = msg;
        RemotePlayerManager.Instance.GetPlayerInfoByCid(
            msg.cid, 
            SetAskMarry,
            -1);

    }

    void SetAskMarry(uint cid, NetSocket.Request.s2c_query_ply_info_res data)
    { 
        RemotePlayerManager.Instance.backActlist.Remove(cid);
        GUIManager.MarryPanel.ShowPad(true, 2);
        RingItem.SetValue(info.id);
        // The effect shows only for ring id 46003 and is hidden for any other id, so a reused view
        // never keeps it from an earlier proposal.
        if(info.id == 46003)
            eff.SetActive(true);
        else
            eff.SetActive(false);

        string name = data.name;
        int sex = (int)data.sex;
        string strSex = SystemManager.database.GetLanguagePark("marry","sex_" + sex);
        int lvl = (int)data.level;
        string carr = SystemManager.database.GetLanguagePark("viewPlayerInfo", "carr");
        carr = DebugTrace.Printf(carr, SystemManager.database.GetLanguagePark("carr", "carr_" + data.camp + "_" + data.carr + "_" + data.carrlvl));
        string tip = SystemManager.database.GetLanguagePark("marry","proposalInfo1");
        // The proposal template takes name, sex text, level and career text in that order; the
        // career text is itself built from camp, career and career level.
        tip = DebugTrace.Printf(tip, name, strSex, lvl.ToString(), carr);
        Desc.text = tip;
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
        GUIManager.MarryPanel.ShowPad(false);
    }
	
    public void OnEnable()
    {
        LuaHelper.LoadTexture("axbj", _setTexture);
    }

    public void OnDisable()
    {
        LuaHelper.UnloadObject("axbj");
    }

    void _setTexture(Texture2D texture)
    {
        if(texture != null)
        {
             bg.mainTexture = texture;
        }
    }
}
