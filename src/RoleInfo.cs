using System;
using System.Collections.Generic;
using System.Reflection;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The character record: every field the server sends about the player (PlayerManager.characterInfo)
/// and the changes applied to it. Lua reads and writes the fields through Lua_RoleInfo.
/// </summary>
public class RoleInfo
{
	public uint cid;
	public uint iid;
	public uint camp;
	public uint sex;
	public int hp;
	public int max_hp;
	public int mp;
	public int max_mp;
	// Run speed in units a second: the server sends none, so the attributes' default (BaseAttrib).
	public float speed = 6f;
	public int weapon_right_;
	public bool isEduCloth;
	public bool isEduWeapon;
	public int cur_mainMission_id;
	public uint cdol_tm_old;
	public long serverTime;
	public uint cltecdtm;
	public int clanawd;
	public bool isUsingAngrySkill;
	public uint eqp_flvl_total_lvl;
	public uint eqp_stone_total_lvl;
	public uint eqp_fh_total_lvl;
	public List<EquipInfo> eqp = new List<EquipInfo>();
	public skilldata[] OwnedskilList = new skilldata[0];
	public elfInfo[] elfDatas = new elfInfo[0];
	/// <summary>Position on the map in server coordinates.</summary>
	public Vector3 pos;
	public List<msg_state_par> _selfStates = new List<msg_state_par>();
	public List<msg_state_par> _blessStates = new List<msg_state_par>();
	public List<msg_pvipinfo> pvipinfo = new List<msg_pvipinfo>();
	public List<msg_data_lst> undo_data_ = new List<msg_data_lst>();
	public List<msg_pet_breeder_awd> pet_breeder_awd = new List<msg_pet_breeder_awd>();
	public List<msg_yb_cost_rnk_pt_arr> yb_cost_rnk_pt_arr = new List<msg_yb_cost_rnk_pt_arr>();

	public uint _clanid;
	public uint _ybcharge;
	public uint achpt;
	public List<uint> achs = new List<uint>();
	public int act_v;
	public int add_atker_atk;
	public int add_def;
	public uint adult;
	public int agi;
	public int agia;
	public int agipt;
	public int agry;
	public int animationIndex;
	public int atk;
	public int atk_add;
	public int atk_max;
	public int atk_max_add;
	public int atk_max_mul;
	public int atk_min;
	public int atk_min_add;
	public int atk_min_mul;
	public int atk_mul;
	public int atk_rate;
	public int atk_rate_add;
	public int atk_rate_mul;
	public int atkcdtm;
	public int atktp;
	public int att_pt;
	public uint batpt;
	public long bndyb;
	public int camp_sys_type_;
	public int carr;
	public bool carrchief;
	public int carrlvl;
	public uint cdol_tm;
	public uint cexp_get;
	public int clan_pt;
	public int clana;
	public int clang;
	// The guild's id is _clanid's, which the activity hall and the main screen read.
	public uint clanid
	{
		get { return _clanid; }
		set { _clanid = value; }
	}
	public string clanname = string.Empty;
	public int clothing;
	public uint cltechcnt;
	public int combpt;
	public int con;
	public int cona;
	public uint congcnt;
	public uint congexp;
	public int conpt;
	public int criatk;
	public int cridmg;
	public uint crttm;
	public int cur_clanagld;
	public int cur_clanayb;
	public int cur_clang;
	public int cur_hexp;
	public int cur_kp;
	public int cur_mission_id;
	public int cur_mission_step;
	public int currentDevilID;
	public int def;
	public int def_add;
	public int def_mul;
	public int defaultSkillID;
	public int devil;
	public uint direct_add_all_atk;
	public uint direct_sub_all_atk_bak;
	public uint direct_sub_atker_atk;
	public uint direct_sub_def;
	public int dobrate;
	public int dp;
	public int eidolonExp;
	public int eidolonLevel;
	public int elf_on;
	public int eqp_cloak_bpt;
	public int exatk;
	public int exdmg;
	public uint exp;
	public int exper_add;
	public uint extra_add_all_atk_val;
	public int face;
	public int fhpt;
	public bool fjoin;
	public int foot;
	public uint free_frgcnt;
	public uint freelot;
	public int glove;
	public uint gm;
	public long gold;
	public uint guid_gm;
	public int hair;
	public int hexp;
	public int hexpt;
	public int hp_add;
	public int hp_mul;
	public bool in_pczone;
	public int inte;
	public int intea;
	public int intept;
	public bool isFirstInit;
	public int joblvl;
	public int km;
	public int kp;
	public uint level_;
	public bool LevelChanged;
	public uint line;
	public int lotexpt;
	public int lvlsideid;
	public uint map_id;
	public uint marryid;
	public uint matk;
	public int matk_add;
	public int matk_max;
	public int matk_min;
	public int matk_mul;
	public int matk_rate;
	public int matk_rate_add;
	public int matk_rate_mul;
	public int max_dp;
	public int max_exp_;
	public int maxSpirit;
	public uint mdef;
	public int mdef_add;
	public int mdef_mul;
	public int meribpt;
	public uint meriv;
	public uint mexatk;
	public uint mexper_add;
	public int miss_rate;
	public int miss_rate_add;
	public int miss_rate_mul;
	public uint mline_awd;
	public uint mlmisid;
	public int mmiss_rate;
	public int mmiss_rate_add;
	public int mmiss_rate_mul;
	public int mntbpt;
	public string name = string.Empty;
	public uint noblv;
	public uint nobpt;
	public bool nobshow;
	public bool obtainVipItems;
	public int pet;
	public uint pet_breeder_lvl;
	public int pet_breeder_pt;
	public int pet_exp_;
	public uint pet_level_;
	public int petbpt;
	public string pf = string.Empty;
	public uint phoneverify;
	public uint pk_state;
	public int pk_v;
	public int pkatkrate;
	public int pkmisrate;
	public short pkValue;
	public uint platid;
	public uint platvip;
	public uint platyvip;
	public int player_monster_type;
	public bool prepo;
	public uint prestige;
	public uint prizelvl;
	public uint pvip;
	public int qexp;
	public uint rednm;
	public uint resetlvl;
	public uint resetlvl_cnt;
	public int respawn_tms;
	public int rev;
	public uint room;
	public string selfTitle = string.Empty;
	public int shoppt;
	public int skexp;
	public uint skilv;
	public int soulpt;
	public int spirit;
	public int state;
	public int str;
	public int stra;
	public int strpt;
	public int sub_mdef;
	public uint supervip;
	public uint tcyb_lott;
	public uint tcyb_lott_cost;
	public int teamStatus;
	public uint[] tech_list_ = new uint[0];
	public int tol_tm;
	public uint total_cost_yb;
	public ushort transferLevel;
	public string tribe = string.Empty;
	public int tribeId;
	public int tribeJob;
	public int tribeLevel;
	public int trousers;
	public uint uid;
	public uint vip;
	public uint vip_grow_val;
	public int wingbpt;
	public int wis;
	public int wisa;
	public int wispt;
	public uint worldlvl;
	public string worldTitle = string.Empty;
	public long yb;
	public uint ybcharge;
	public uint ybpt;
	public uint ypvip;

	/// <summary>The level; level_ is the stored value the server sets.</summary>
	public uint level
	{
		get { return level_; }
	}

	public bool isVip
	{
		get { return vip > 0; }
	}

	// ---- from the server's messages ----

	public void SetVaules(s2c_join_world_res msg)
	{
		cid = msg.cid;
		name = msg.name;
		carr = (int)msg.carr;
		sex = msg.sex;
		camp = msg.camp;
		SetLevel(msg.level);
		exp = msg.exp;
		gold = msg.gold;
		yb = msg.yb;
		pk_state = msg.pk_state;
		marryid = 0;
	}

	public void SetVaules(s2c_player_detail_info msg)
	{
		cid = msg.cid;
		name = msg.name;
		SetLevel(msg.level);
		max_hp = msg.max_hp;
		hp = msg.hp;
	}

	public void UpdateVaules(s2c_self_attchange msg)
	{
		max_hp = msg.max_hp;
		max_mp = msg.max_mp;
		hp = msg.hp;
		mp = msg.mp;
	}

	public void UpdateVaules(s2c_lvl_up msg)
	{
		if (msg.iid == iid)
			on_lvl_up(msg);
	}

	public void UpdateVaules(s2c_detail_info_change msg)
	{
		if (msg.cid == cid && msg.level != level_)
		{
			SetLevel(msg.level);
			LevelChanged = true;
		}
	}

	public void UpdateVaules(s2c_attchange msg)
	{
		if (msg.iid != iid)
			return;
		max_hp = msg.max_hp;
		hp = msg.hp;
	}

	/// <summary>The pet's news (the message carries its owner's names only).</summary>
	public void UpdatePetValues(s2c_ply_msg msg)
	{
		if (!string.IsNullOrEmpty(msg.clan_name))
			clanname = msg.clan_name;
	}

	public void on_lvl_up(s2c_lvl_up msg)
	{
		if (msg.level <= level_)
			return;
		SetLevel(msg.level);
		LevelChanged = true;
	}

	/// <summary>The level, and the exp that passes it (max_exp_, the level table's Exp; 0 past the table); the player's unit takes the level too.</summary>
	void SetLevel(uint lvl)
	{
		level_ = lvl;
		if (PlayController.Instance != null && PlayController.Instance.components.attr != null && PlayController.Instance.components.attr.characterInfo == this)
			PlayController.Instance.components.attr.mBaseAttrib.level = (int)lvl;
		LevelExperienceData row;
		max_exp_ = SystemManager.database != null && SystemManager.database.LevelExperienceDataIndexs.TryGetValue((int)lvl, out row) ? row.Exp : 0;
	}

	/// <summary>Experience gained (or lost); it never goes below zero.</summary>
	public void on_mod_exp(s2c_mod_exp msg)
	{
		long e = (long)exp + msg.exp;
		exp = e > 0 ? (uint)e : 0;
	}

	public void OnClanSKillUp(s2c_skexp_up_res msg)
	{
		skexp = (int)msg.skexp;
	}

	public void SetBless(List<msg_state_par> states)
	{
		_blessStates = states != null ? states : new List<msg_state_par>();
	}

	/// <summary>A blessing added to or taken from the player.</summary>
	public void BlessChange(s2c_bstate_change msg)
	{
		if (msg.iid != iid)
			return;
		for (int i = _blessStates.Count - 1; i >= 0; i--)
		{
			if (_blessStates[i].id == msg.id)
				_blessStates.RemoveAt(i);
		}
		if (msg.add)
		{
			msg_state_par st = new msg_state_par();
			st.id = msg.id;
			st.bless = true;
			_blessStates.Add(st);
		}
		StateChange();
	}

	/// <summary>The buffs changed: the main screen's buff window shows them.</summary>
	public void StateChange()
	{
		if (GUIManager.MainGUIPanel != null)
			GUIManager.MainGUIPanel.refreshStateTileInfo();
	}

	/// <summary>Shows the player's heaven (pet) info; the panel is the screens' part.</summary>
	public void SetPlayHeavnInfo()
	{
	}

	/// <summary>Shows which side of a war map the player fights on (lvlsideid); the label is the screens' part.</summary>
	public void ShowSideInfo()
	{
	}

	public bool IsInRange(Vector3 target, int range)
	{
		return Vector3.Distance(pos, target) <= range;
	}

	/// <summary>The anger skill is used once the anger bar is full (1000); its tutorial shows then.</summary>
	public void AngrySkillChange(bool on)
	{
		isUsingAngrySkill = on && agry >= 1000;
		if (isUsingAngrySkill)
			ShowAngrySkillTutorial();
	}

	/// <summary>The tutorial shows the anger skill before the bar is full.</summary>
	public void SimulateAngrySkillChange(bool on)
	{
		isUsingAngrySkill = on;
		if (on)
			ShowAngrySkillTutorial();
	}

	/// <summary>
	/// The rage skill's tutorial: the cutscene pad's skill step 4, its tip button for the class's rage
	/// skill, pointed at with the guide's words.
	/// </summary>
	void ShowAngrySkillTutorial()
	{
		Pad_cutscene pad = GUIManager.CutscenePad;
		if (pad != null)
		{
			// A pad not up (no cutscene level's clock or forced exit holds it) shows the step's own parts
			// only: the level's clock, which no StartClock fills here, and its leave button stay hidden.
			bool levelsPad = pad.gameObject.activeSelf;
			pad.ShowSkillTutorial(4, 4, SystemManager.database.GetLanguagePark("guide_tips", "angry"));
			if (!levelsPad)
			{
				pad.clock.SetActive(false);
				pad.LevaBtn.SetActive(false);
			}
		}
	}

	public string GetCarrName(uint carr)
	{
		return GetCarrName(camp, carr, (uint)carrlvl);
	}

	public string GetCarrName(uint camp, uint carr, uint carrlvl)
	{
		return SystemManager.database.GetLanguagePark("carr", "carr_" + camp + "_" + carr + "_" + carrlvl);
	}

	public List<EquipInfo> GetEquipArr()
	{
		return eqp;
	}

	/// <summary>Adds a newly learned skill to OwnedskilList unless it is already there.</summary>
	public void GetNewSkill(ushort skid)
	{
		for (int i = 0; i < OwnedskilList.Length; i++)
		{
			if (OwnedskilList[i].skid == skid)
				return;
		}
		skilldata[] list = new skilldata[OwnedskilList.Length + 1];
		Array.Copy(OwnedskilList, list, OwnedskilList.Length);
		skilldata sk = new skilldata();
		sk.skid = skid;
		sk.sklvl = 1;
		list[OwnedskilList.Length] = sk;
		OwnedskilList = list;
	}

	public void RefreshSkill()
	{
		Array.Sort(OwnedskilList, delegate(skilldata a, skilldata b) { return a.skid.CompareTo(b.skid); });
	}

	public int AnimationIndex()
	{
		return animationIndex;
	}

	/// <summary>True when the record has a field or property of that name (scripts test optional data).</summary>
	public bool hasOwnProperty(string name)
	{
		Type t = typeof(RoleInfo);
		return t.GetField(name, BindingFlags.Public | BindingFlags.Instance) != null
			|| t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance) != null;
	}

	public int getMainMispremis()
	{
		return cur_mainMission_id;
	}

	public void SetTechListValue(int idx, uint val)
	{
		if (idx < 0)
			return;
		if (idx >= tech_list_.Length)
			Array.Resize(ref tech_list_, idx + 1);
		tech_list_[idx] = val;
	}

	public void SetLvlsideid(int sideid)
	{
		lvlsideid = sideid;
	}

	public void SetPKState(uint state)
	{
		pk_state = state;
	}

	// ---- currencies: a cost never takes a value below zero ----

	/// <summary>Spends gems; with useBnd the bound gems are spent first and the rest from yb.</summary>
	public void sub_yb(uint cnt, bool useBnd)
	{
		long left = cnt;
		if (useBnd)
		{
			long fromBnd = Math.Min(bndyb, left);
			bndyb -= fromBnd;
			left -= fromBnd;
		}
		yb = Math.Max(0, yb - left);
		total_cost_yb += cnt;
		OnMoneyChange();
	}

	public void sub_bndyb(uint cnt)
	{
		bndyb = Math.Max(0, bndyb - cnt);
		OnMoneyChange();
	}

	public void sub_gold(uint cnt)
	{
		gold = Math.Max(0, gold - cnt);
		OnMoneyChange();
	}

	public void sub_ybpt(uint cnt)
	{
		ybpt = ybpt > cnt ? ybpt - cnt : 0;
		OnMoneyChange();
	}

	public void sub_clang(int cnt)
	{
		clang = Math.Max(0, clang - cnt);
	}

	public void sub_clana(int cnt)
	{
		clana = Math.Max(0, clana - cnt);
	}

	public void mode_clang(int add)
	{
		clang = Math.Max(0, clang + add);
	}

	public void mode_clana(int add)
	{
		clana = Math.Max(0, clana + add);
	}

	public void mode_clanpt(int add)
	{
		clan_pt = Math.Max(0, clan_pt + add);
	}

	public void mode_fhpt(int add)
	{
		fhpt = Math.Max(0, fhpt + add);
	}

	public void mode_hexp(int add)
	{
		hexp = Math.Max(0, hexp + add);
	}

	public void mode_lotexpt(int add)
	{
		lotexpt = Math.Max(0, lotexpt + add);
	}

	public void mode_nobpt(int add)
	{
		nobpt = (uint)Math.Max(0, nobpt + add);
	}

	public void mode_shoppt(int add)
	{
		shoppt = Math.Max(0, shoppt + add);
	}

	public void ModAchpt(int add)
	{
		achpt = (uint)Math.Max(0, achpt + add);
	}

	/// <summary>Shows the changed currencies (the money labels are the screens' part).</summary>
	public void OnMoneyChange()
	{
	}

	// ---- hp, mp, anger, experience ----

	public void modHp(int add)
	{
		hp = Math.Min(max_hp, Math.Max(0, hp + add));
	}

	public void modMp(int add)
	{
		mp = Math.Min(max_mp, Math.Max(0, mp + add));
		if (GUIManager.MainGUIPanel != null)
			GUIManager.MainGUIPanel.UpdateMp();
	}

	/// <summary>A cast's rage change; below a full bar (1000) the rage skill is no longer in use.</summary>
	public void on_angery_v_change(int add)
	{
		agry = Math.Max(0, agry + add);
		if (agry < 1000)
			isUsingAngrySkill = false;
	}

	public void on_skexp_change(int add)
	{
		skexp = Math.Max(0, skexp + add);
	}

	public void on_qexp_change(int add)
	{
		qexp = Math.Max(0, qexp + add);
	}

	public void _adjustFactionName()
	{
		if (clanid == 0)
			clanname = string.Empty;
	}
}
