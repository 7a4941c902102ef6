/*
 * Shows one party member row: SetPlayerData fills name, level and head sprite or hides the row on
 * null, SetSelectbg, SetGenSui and SetTeamLeader toggle markers, _setRemotePlayerData refreshes HP
 * and level for the matching cid, and a background click forwards this row to ActionOnClick.
 */
using UnityEngine;

public class template_main_team : MonoBehaviour
{
    public UILabel PlayerName;
    public UILabel PlayerLevel;
    public UISprite headSpriteName;
    public GameObject Leader; 
    public UIProgressBar hpProgres;
    public GameObject selectbg; 
    public GameObject bg;
    public GameObject gensui;
    public team_teammate data;
    public bool isShowArrBtn;
    private uint cid;
    /// <summary>
    /// The callback is kept out of Unity serialization and is set only from code.
    /// </summary>
    [System.NonSerialized]
    public System.Action<template_main_team> ActionOnClick;
    public GameObject msgGo;
    private void Start()
    {
        // Clicks on the background are routed through OnClickTemp, which does nothing until
        // ActionOnClick is set.
        UIEventListener.Get(bg.gameObject).onClick = OnClickTemp;       
    }
    public void SetPlayerData(team_teammate data)
    {
        this.data =data;       
        // A null member hides the row content; the data field is cleared first, so the row no
        // longer refers to an earlier member.
        if (data ==null)
        {
            msgGo.SetActive(false);
            return;
        }
        else
        {
            this.data = data;
            cid = data.cid;
            // The leader marker is reset on every fill because rows are reused; SetTeamLeader
            // turns it back on afterwards.
            Leader.SetActive(false);
            _setheadSpriteName((int)data.sex, data.camp, (int)data.carr);
            _setPlayerName(data.name);
			_setPlayerLevel((int)data.level, (int)data.carrlvl);
			msgGo.SetActive (true);
		}
    }    
    public void SetSelectbg(bool b)
    {
        isShowArrBtn = b;
        selectbg.SetActive(b);
    }
    public void SetGenSui(bool b)
    {
        gensui.SetActive(b);
    }
    public void SetTeamLeader()
    {
        Leader.SetActive(true);
    }
    public void _setRemotePlayerData(NetSocket.Request.s2c_member_att_change data)
    {
        // Updates arrive for every member, so only the row whose cid matches applies them; e.g. 30
        // hp of 120 max sets the bar to 0.25.
        if (data.cid == this.cid)
        {
            if (hpProgres != null)
            {                
                hpProgres.value =((float)data.hp)/((float)data.maxhp);
            }            
            if (PlayerLevel != null)
                PlayerLevel.text = "Lv." + data.level.ToString();
        }
    }

    private void _setPlayerName(string txt)
    {
        if (PlayerName != null)
            PlayerName.text = txt;
    }

    private void _setPlayerLevel(int lvl,int carr)
    {
        if (PlayerLevel != null)
            PlayerLevel.text = "Lv." + lvl.ToString();
    }
    private void _setheadSpriteName(int sex,uint camp,int carr=0)
    {
        if (headSpriteName != null)
         {
            // Camp 0 uses "head_" plus sex; otherwise career, sex and camp are joined, e.g. career
            // 2, sex 1, camp 3 gives "head_2_1_3".
            if (camp == 0)
            {
                headSpriteName.spriteName = "head_" + sex;
            }
            else
            {
                headSpriteName.spriteName = "head_" +  carr + "_" + sex + "_" + camp;
            }
        }
    }
    private void OnClickTemp(GameObject go)
    {
        // The click sound plays only when a handler is set.
        if (ActionOnClick != null)
        {
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1",false,true);
            ActionOnClick(this);
        }
    }
}
