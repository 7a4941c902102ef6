/*
 * Shows one arena opponent: a 3D model, name, combat power and rank, plus an attack button that
 * enters the ladder level. SetValue stores the ChallengeData and calls Updata. Monsters spawn at
 * once from the monster table. Players are fetched asynchronously, and the callback fills in the
 * name, combat power and equipment. The model is respawned only when the equipment snapshot
 * differs from the previous one.
 */
using UnityEngine;

using System;
using NetSocket.Request;
using Cross;

public class ModePanel : MonoBehaviour {

    public GuiModelBag modeplayer;
    public GuiModelBag modestor;
    public UILabel lableName;
    public UILabel lableCom;
    public UILabel lableRank;
    public UIButton btnAtk;
    private int rank;
    public int id;
    private ChallengeData data;
    private bool isCreatModeMon = false;

    /// <summary>
    /// These are the previous and current equipment snapshots. judgeCreatMode compares them to skip
    /// respawning an identical model.
    /// </summary>
    private bufferData _OldData = null;
    private bufferData _NowData = null;
    private bool isEduCloth = false;
    private bool isEduWeapon = false;
    private int weapon_right_;
    private int clothing;
    private int BaoBao_id;

    public Action<ModePanel> ActionOnClick;

    // Use this for initialization
    void Start () {

        UIEventListener.Get(modeplayer.gameObject).onClick = OnClickItem;
        UIEventListener.Get(btnAtk.gameObject).onClick = OnEnterLvl;


    }

    void OnEnable() {
        SetModeGray(false);
    }

    public void SetModeGray(bool isGray) {
        modeplayer.SetModeGray(isGray);
    }


   

    public void SetValue(ChallengeData data) {
        if (data == null) {
            return;
        }

        this.data = data;
        // This flag lets SetModelMon spawn the monster model only once per SetValue.
        isCreatModeMon = data.ismon;
        this.id = (int)data.id;
        Updata();
    }

    public void Updata() {
        if (data == null) {
            return;
        }

        if (data.ismon == true) {
            SetName(SystemManager.database.GetLanguagePark("monName",data.id.ToString()));
            SetModelMon();
            SetCom(data.combpt);
        } else {
            SetModel();
        }
        // The rank is stored one-based for display. OnEnterLvl subtracts the one again.
        SetRank( (int)data.rank+1);

    }

    public int getRank() {
        return this.rank;
    }

    public void SetName(string name) {
        lableName.text = name;
    }
    public void SetCom(int name) {
        lableCom.text = UIUtility.transToArtword(name.ToString(),"[h{0}]");
    }
    public void SetRank(int name) {
        this.rank = name;
        lableRank.text = UIUtility.transToArtword(name.ToString(),"[p{0}]");
    }
    public void SetModel() {
        RemotePlayerManager.Instance.GetPlayerInfoByCid(data.id, onGetPlyModeChallengeInfoRes,1);
    }

    //进行创建模型判断
    bool judgeCreatMode() {
        // The first response always spawns a model. Later responses spawn one only when the cid,
        // clothing, weapon or either edu flag has changed. BaoBao_id is not compared.
        if(_OldData == null) {
            return true;
        } else {
            if(_NowData.cid == _OldData.cid &&
                _NowData.clothing == _OldData.clothing &&
                _NowData.weapon_right_ == _OldData.weapon_right_ &&
                _NowData.isEduCloth == _OldData.isEduCloth&&
                _NowData.isEduWeapon == _OldData.isEduWeapon) {
                return false;
                    } else {
                return true;
            }
        }
    }
    

    void onGetPlyModeChallengeInfoRes(uint cid, s2c_query_ply_info_res data) {
        // The previous snapshot moves to _OldData before UpdateEqp overwrites the equipment
        // fields.
        _OldData = _NowData;
        UpdateEqp(data);
        _NowData = new bufferData();
        _NowData.cid = cid;
        _NowData.clothing = clothing;
        _NowData.weapon_right_ = weapon_right_;
        _NowData.isEduCloth = isEduCloth;
        _NowData.isEduWeapon = isEduWeapon;
        _NowData.BaoBao_id = BaoBao_id;
        SetCom((int)data.combpt);
        SetName(data.name);
        if (judgeCreatMode()) {

            // These locals shadow the fields. The spawn uses the GetEduTpid values for active edu
            // gear, else the ones UpdateEqp derived.
            uint weapon_right_ = (uint)this.weapon_right_;
            bool isEduWeapon = this.isEduWeapon;
            uint clothing = (uint)this.clothing;
            bool isEduCloth = this.isEduCloth;
            if(data.edu_equip != null && data.edu_equip.is_active) {
                clothing = LoadConfigManager.clientGeneralConfig.GetEduTpid(data.edu_equip.id, data.edu_equip.line);
                isEduCloth = true;
            }
            if (data.edu_weapon != null && data.edu_weapon.is_active) {
                weapon_right_ = LoadConfigManager.clientGeneralConfig.GetEduTpid(data.edu_weapon.id, data.edu_weapon.line);
                isEduWeapon = true;
            }

            modeplayer.SpawnGuiCharModel(modeplayer.transform, (int)data.carr, (int)data.sex, (int)clothing, (int)weapon_right_, 110f, isEduCloth, isEduWeapon, null, 150);
            if (data.noblv > 0)
            {
                modeplayer.AddWuxunEffectToModel((int)data.noblv, (int)data.camp);
            }
        }

		// The cid is dropped from backActlist once its response has been handled.
		if(RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
		{
			RemotePlayerManager.Instance.backActlist.Remove(cid);
		}
    }
    /// <summary>
    /// 进行装备的赋值设置
    /// </summary>
    public void UpdateEqp(s2c_query_ply_info_res msg) {

        // Every field is reset first, so slots missing from this message end up as 0 rather than
        // keeping old values.
        isEduWeapon = false;
        weapon_right_ = 0;
        isEduCloth = false;
        clothing = 0;
        BaoBao_id = 0;

        if (msg.equip != null) {
            for (int j = 0; j < msg.equip.Count; j++) {
                EquipInfo equip = msg.equip[j];
                int pos = LoadConfigManager.svrItemConfig.getEqpPosByTpid(equip.tpid);
                // Only the right weapon, clothing and bao slots are kept. Other equipment is
                // ignored, and later entries in a slot overwrite earlier ones.
                if (pos == ((int)enum_eqp_pos.epos_weapon_right)) {
                    weapon_right_ = (int)equip.tpid;
                } else if (pos == ((int)enum_eqp_pos.epos_clothing)) {
                    clothing = (int)equip.tpid;
                } else if (pos == ((int)enum_eqp_pos.epos_bao)) {
                    BaoBao_id = (int)equip.tpid;
                }
            }
            
        }


        if (msg.edu_equip != null && msg.edu_equip.is_active) {
            Variant eduConf = LoadConfigManager.clientGeneralConfig.GetEduConfByIdAndLine(msg.edu_equip.id, msg.edu_equip.line);
            Variant eduConf2 = LoadConfigManager.svrGeneralConfig.GetEducationConfById(msg.edu_equip.id);
            if (eduConf.ContainsKey("cha")) {
                // The first cha entry that has no attchk, or whose first check passes, replaces
                // the config. If none qualifies, the base config is kept.
                for (int i = 0; i < eduConf["cha"]._arr.Count; i++) {
                    Variant tmp = eduConf["cha"]._arr[i];
                    if (!tmp.ContainsKey("attchk")) {
                        eduConf = tmp;
                        break;
                    } else {
                        if (PlayerManager.chks.attchk(PlayerManager.characterInfo, tmp["attchk"]._arr[0])) {
                            eduConf = tmp;
                            break;
                        }
                    }
                }
            }
            if (eduConf.ContainsKey("ava")) {
                // The first ava id replaces the clothing tpid and marks the clothing as edu.
                clothing = eduConf["ava"][0]["id"]._int32;
                isEduCloth = true;
            }
        }
        if (msg.edu_weapon != null && msg.edu_weapon.is_active) {
            Variant eduConf = LoadConfigManager.clientGeneralConfig.GetEduConfByIdAndLine(msg.edu_weapon.id, msg.edu_weapon.line);
            Variant eduConf2 = LoadConfigManager.svrGeneralConfig.GetEducationConfById(msg.edu_weapon.id);
            if (eduConf.ContainsKey("cha")) {
                for (int i = 0; i < eduConf["cha"]._arr.Count; i++) {
                    Variant tmp = eduConf["cha"]._arr[i];
                    if (!tmp.ContainsKey("attchk")) {
                        eduConf = tmp;
                        break;
                    } else {
                        if (PlayerManager.chks.attchk(PlayerManager.characterInfo, tmp["attchk"]._arr[0])) {
                            eduConf = tmp;
                            break;
                        }
                    }
                }
            }
            if (eduConf.ContainsKey("ava")) {
                weapon_right_ = eduConf["ava"][0]["id"]._int32;
                isEduWeapon = true;
            }
        }
    }

    public void SetShowAtk(bool atk) {
        btnAtk.gameObject.SetActive(atk);
    }

    public void SetModelMon() {
        if (isCreatModeMon == true) {
            Monster monmon = SystemManager.database.GetMonster((int)(data.id));
            if (monmon != null && monmon.modelId > 0 && modeplayer!=null) {
                // The flag clears only after a successful spawn. A monster with no model stays
                // eligible on the next Updata.
                modeplayer.SpawnNuiModel(modeplayer.transform, monmon.modelId);
                isCreatModeMon = false;
            }
        }
    }

    public void OnEnterLvl(GameObject go) {

        // While the hall's cd_lock is set, the attack only shows the server error tip.
        if (GUIManager.ActivityHallPanel.cd_lock == false) {
            Variant cdata = LoadConfigManager.clientGeneralConfig.GetChallengelvl();
            uint levelid = LoadConfigManager.svrLevelConfig.GetChallengelvl(cdata["ltpid"]);
            // getRank() minus one turns the displayed rank back into the zero-based rank that
            // ToEnterScript stores.
            GUIManager.ScriptEnter.EnterScript_Ladder(levelid, 0, 1, getRank() - 1);
			GUIManager.ActivityHallPanel._isChallenged = true;
        } else {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetLanguagePark("ServerErrorCode", "-2800"), PopTipMsgType.SYSMSG_TYPE_RB1);
        }
    }

	void OnClickItem(GameObject go)
	{
        if (ActionOnClick != null)
        {
            // The click sound plays whether or not a handler is attached.
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
            ActionOnClick.Invoke(this);
        }
        else
        {
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1");
        }
	}

}
