/*
 * Drives one upgradeable skill slot. SetData builds a NeedShowInfo from the skill config, the
 * skill panel's upgrade data and tips, and the player's stats, then picks one of three looks:
 * active with the Mlus button and effect, coloured but not upgradeable, or greyed. Holding Mlus
 * starts a coroutine on GUIManager that sends one level-up request every 0.2 seconds until release
 * or until the planned count is used up. ShowSkillInfo passes the built info to the panel.
 */
using System.Collections;
using System.Collections.Generic;
using Cross;
using UnityEngine;

public class skillprefab : MonoBehaviour
	{
		public UISprite SkillSpite;
		public UISprite Effect;

		public UISprite Skillframe;
	
		public GameObject LevelObj;
	
		public UILabel SkillLevel;
	
		public UILabel SkillName;
        
		/// <summary>
		/// Built by SetData and read by ShowSkillInfo and the press handler, so both need SetData
		/// to have run first.
		/// </summary>
		private NeedShowInfo info;
	
		private skillsInfo _skillinfo;
	
		public GameObject eff;
	
		public GameObject Mlus;
	
		/// <summary>
		/// True while Mlus is held; the coroutine loops only while it stays true.
		/// </summary>
		private bool isRuning;
	
		/// <summary>
		/// Levels left to the limit, computed when the press starts.
		/// </summary>
		private int _canUplvlcnt;
	
		/// <summary>
		/// Planned request count: the smaller of the levels left and the player's qexp.
		/// </summary>
		private int uplvlcnt;
	
		private int index;
	
		private bool _firstset = true;

		/// <summary>
		/// Hooks the press listener onto Mlus, so Mlus must be assigned before Awake runs.
		/// </summary>
		public void Awake()
		{
			this.AddOnPress();
		}

		public void SetData(skillsInfo data)
		{
			if (data != null)
			{
				this._skillinfo = data;
				if (this._firstset)
				{
					string skillIconName = LoadConfigManager.svrSkillConfig.GetSkillIconName((int)data.skid);
					if (!string.IsNullOrEmpty(skillIconName) && GUIManager.Instance != null)
					{
						GUIManager.Instance._LoadTexture(skillIconName, this.SkillSpite);
						this._firstset = false;
					}
				}
				Variant var = LoadConfigManager.svrSkillConfig.get_skill_conf((int)data.skid);
				this._setSkillName(data.skid);
				PlayerSkills.MultiNeed upData = GUIManager.SkillPanel.getSkillUpData(var, data.sklvl);
				TipDatas tipDatas = GUIManager.SkillPanel.getQiSkillTipData(data);
				this.info = new NeedShowInfo();
				this.info.skillID = data.skid;
				this.info.skillname = SystemManager.database.GetLanguagePark("skillName", data.skid.ToString());
				this.info.skillevel = data.sklvl;
				if (var.ContainsKey("lv"))
				{
					// The limit is the lv entry count minus one, so 21 entries give 20.
					this.info.skilllevellimit = (uint)(var["lv"].Count - 1);
				}
				this.info.curskilllevel = (data.sklvl.ToString() + "레벨");
				// A next-level name is set only when lv has at least sklvl+1 entries; for example,
				// sklvl 5 with 21 entries gives "6레벨".
				if (var["lv"].Count >= (long)((ulong)(data.sklvl + 1u)))
				{
					this.info.nextskilllevel = (data.sklvl + 1u).ToString() + "레벨";
				}
				this.info.curskilldcr = tipDatas.curSkillTips;
				this.info.nextskilldcr = tipDatas.nextSkillTips;
				if (upData != null && upData.plv > 0u)
				{
					this.info.needlevel = upData.plv;
				}
				else
				{
					this.info.needlevel = 0u;
				}
				if (upData != null && upData.qexp > 0u)
				{
					this.info.exepoint = upData.qexp;
				}
				else
				{
					this.info.exepoint = 0u;
				}
				// The prerequisite skill is recorded only for an unlearned skill; from level 1 on,
				// both fields are zero.
				if (data.sklvl == 0u)
				{
					if (var.ContainsKey("need_skill"))
					{
						this.info.need_skill = var["need_skill"]._uint;
					}
					else
					{
						this.info.need_skill = 0u;
					}
					if (var.ContainsKey("need_skill_lvl"))
					{
						this.info.need_skill_lvl = var["need_skill_lvl"]._uint;
					}
					else
					{
						this.info.need_skill_lvl = 0u;
					}
				}
				else
				{
					this.info.need_skill = 0u;
					this.info.need_skill_lvl = 0u;
				}
				this._setSKlevle(this.info.skillevel, this.info.skilllevellimit);
				if (upData != null)
				{
					// At the displayed cap of 20 plus limitAddNum the slot stays coloured, with
					// Mlus hidden.
					if ((long)((ulong)data.sklvl) == (20 + GUIManager.SkillPanel.limitAddNum))
					{
					    
							this._setlearnEff(false, false);
					}
					else if (PlayerManager.characterInfo.qexp >= (long)((ulong)upData.qexp) && PlayerManager.characterInfo.level >= (long)((ulong)upData.plv))
					{
					    // The player has enough qexp and level here. A carr_lvl entry adds a
					    // carrlvl check, and a need_skill entry adds a prerequisite check.
					    if (var.ContainsKey("carr_lvl"))
					    {
					        if (PlayerManager.characterInfo.carrlvl >= (long)var["carr_lvl"]._int)
					        {
					            if (var.ContainsKey("need_skill"))
					            {
					                System.Collections.Generic.Dictionary<uint, skillsInfo> dictionary = GameDataManager.skillData.get_all_skill_list();
					                if (var["need_skill"]._uint == 0u)
					                {
					                    // 无需前置技能
					                    this._setMlus(this.info.skillevel, this.info.skilllevellimit);
					                }
					                else if (dictionary.ContainsKey(var["need_skill"]._uint) && dictionary[var["need_skill"]._uint].sklvl >= var["need_skill_lvl"]._uint)
					                {
					                    // 有前置技能  需已学习 且等级达标
					                    this._setMlus(this.info.skillevel, this.info.skilllevellimit);
					                }
					                else
					                {
					                    // The prerequisite is missing or below need_skill_lvl: the
					                    // slot is greyed and Mlus is hidden.
					                    this._setlearnEff(false, true);
					                }
					            }
					        }
					        else
					        {
					            this._setlearnEff(false, true);
					        }
					    }
					    else
					    {
					        // With no carr_lvl entry, only the qexp and level checks apply.
					        this._setMlus(this.info.skillevel, this.info.skilllevellimit);
					    }
						
					}
					else
					{
						// The player cannot afford the upgrade: a learned skill stays coloured and
						// an unlearned one is greyed.
						if (this.info.skillevel > 0u)
						{
							this._setlearnEff(false, false);
						}
						else
						{
							this._setlearnEff(false, true);
						}
					}
				}
				else
				{
					// With no upgrade data the slot is coloured, with Mlus hidden.
					this._setlearnEff(false, false);
				}
				if (upData == null && this.info.skillevel == this.info.skilllevellimit)
				{
					this.IsGrey(false);
				}
			}
		}

		private void _setSKlevle(uint level, uint limit)
		{
			if (this.SkillLevel != null)
			{
				// The shown maximum is 20 + limitAddNum, not the limit argument; for example,
				// level 7 with limitAddNum 5 shows "7/25".
				this.SkillLevel.text = level.ToString() + "/" + (20 + GUIManager.SkillPanel.limitAddNum);
			}
		}

		private void _setSkillName(uint id)
		{
			if (this.SkillName != null)
			{
				string txt = SystemManager.database.GetLanguagePark("skillName", id.ToString());
				this.SkillName.text = txt;
			}
		}

		/// <summary>
		/// Below the limit, Mlus shows only when the player has some qexp. At the limit the slot
		/// greys. Above the limit nothing changes.
		/// </summary>
		private void _setMlus(uint sklvl, uint limit)
		{
			if (sklvl < limit)
			{
				if (PlayerManager.characterInfo.qexp > 0)
				{
					this._setlearnEff(true, true);
				}
			}
			else if (sklvl == limit)
			{
				this._setlearnEff(false, true);
			}
		}

		private void _setlearnEff(bool isshow, bool isGray = true)
		{
			if (isshow)
			{
				this.Mlus.SetActive(true);
				this.Effect.gameObject.SetActive(true);
				this.IsGrey(false);
			}
			else
			{
				this.Mlus.SetActive(false);
				GUIManager.Instance.StopCoroutine(this.SendLevelUpMessage());
				this.IsGrey(isGray);
				this.Effect.gameObject.SetActive(false);
			}
		}

		public void IsGrey(bool flag)
		{
			if (flag)
			{
				this.SkillSpite.SetGray(true);
				this.Skillframe.SetGray(true);
				// Greying also hides the level display.
				this.LevelObj.SetActive(false);
			}
			else
			{
				this.SkillSpite.SetGray(false);
				this.Skillframe.SetGray(false);
				this.LevelObj.SetActive(true);
			}
		}

		public void ShowSkillInfo()
		{
			GUIManager.SkillPanel._skillprefabpanel.SetSkillDate(this.info);
		}

		public void OnClickMlus()
		{
			GUIManager.SkillPanel.setIsCanSendSkillUpMsg();
			GUIManager.SkillPanel.upLvlQiGong(this._skillinfo);
			GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
		}

		/// <summary>
		/// Sends an upgrade for a temporary skillsInfo that carries the given level instead of the
		/// stored one, so repeated requests can name successive levels.
		/// </summary>
		public void OnClickMlus2(uint cnt)
		{
			skillsInfo skillsInfo = new skillsInfo();
			skillsInfo.skid = this._skillinfo.skid;
			skillsInfo.sklvl = cnt;
			GUIManager.SkillPanel.setIsCanSendSkillUpMsg();
			GUIManager.SkillPanel.upLvlQiGong(skillsInfo);
		}

		private void AddOnPress()
		{
			UIEventListener uIEventListener = UIEventListener.Get(this.Mlus);
			if (uIEventListener == null)
			{
				Debug.LogError("there is no UIEventListener on " + this.Mlus.name);
				return;
			}
			uIEventListener.onPress = new UIEventListener.BoolDelegate(this._OnPress);
		}

		private void _OnPress(GameObject go, bool isPressed)
		{
			if (isPressed)
			{
				// Example: limit 20, level 15 and qexp 3 give _canUplvlcnt 5 and uplvlcnt 3.
				this._canUplvlcnt = (int)(this.info.skilllevellimit - this.info.skillevel);
				this.isRuning = true;
				this.uplvlcnt = ((PlayerManager.characterInfo.qexp <= this._canUplvlcnt) ? PlayerManager.characterInfo.qexp : this._canUplvlcnt);
				// The coroutine runs on GUIManager rather than on this object.
				GUIManager.Instance.StartCoroutine(this.SendLevelUpMessage());
			}
			else
			{
				this.isRuning = false;
			}
		}

		private IEnumerator SendLevelUpMessage()
        {
            index = 0;
            float currentTime = Time.time;
            // Levels sent are counted from the level at press time, not from any change to
            // _skillinfo during the hold.
            uint CurrentLevel = _skillinfo.sklvl;

            while (this.isRuning)
            {
                // At most one request goes out per 0.2 seconds; other frames only yield.
                if (Time.time - currentTime > 0.2f)
                {
                    currentTime = Time.time;
                    // index is compared before it is incremented. With uplvlcnt 3 this sends
                    // CurrentLevel, +1, +2 and +3 on four ticks, then stops on the fifth.
                    if (this.index++ <= this.uplvlcnt)
                    {
                        this.OnClickMlus2((uint)(this.index - 1 + CurrentLevel));
                    }
                    else
                    {
                        this.isRuning = false;
                    }
                }
                yield return null;
            }
		}
	}
