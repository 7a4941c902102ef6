/*
 * Tracks one controller's hit points, the attackers that have damaged it, and the UI that shows
 * its health. Local damage goes through ConsumeHp, which credits attackers through UpdateCurrEnemy
 * and, in the int overload, applies the new value through SetVal. Server hp messages arrive
 * through OnHpChange, which adjusts hp, spawns floating head text and triggers death. SetVal and,
 * under some conditions, OnHpChange end in UpdateUI, which picks the main panel, the boss bar or
 * the head hp display by object type. Only one boss bar exists at a time, shared across instances
 * through two static fields that UpdateBossBlood keeps in step with the Lua UI calls.
 */
using UnityEngine;
using System.Collections.Generic;



namespace Nordarix
{
    public class Health
    {
        /// <summary>
        /// The owner whose hp this tracks; its IID separates self-caused changes from attackers,
        /// and its ObType picks the display path in OnHpChange and UpdateUI.
        /// </summary>
        public BaseController inst;
        public int maxHp;
        /// <summary>
        /// A floor that SetVal applies only when it is above zero; OnHpChange ignores it.
        /// </summary>
        public int minHp;
        /// <summary>
        /// SetVal and OnHpChange keep this between 0 and maxHp, and IsDead counts 0 or less as
        /// dead.
        /// </summary>
        public int currenthp;
        public int Relivecount;
        /// <summary>
        /// The scale depends on which method set it last: the constructor stores 200, ResetHp 100,
        /// SetHealthByPercent the raw argument, and SetVal a ratio of currenthp to maxHp.
        /// </summary>
        private float _currHpPercent;
        public bool nofadeout; //无法淡出血条
        public static uint goddessRelivetime = 15000;  //女神复活时间
        public static int MaxRelivecount = 2;  //最大复活次数 
        /// <summary>
        /// SetVal invokes this after clamping on every call, even when the value did not change.
        /// </summary>
        public System.Action OnChange;
        /// <summary>
        /// Attackers ordered by summed harm, highest first, after each UpdateCurrEnemy call.
        /// </summary>
        public List<EnemyInfo> enemies;
        /// <summary>
        /// IID of the most recent source passed to UpdateCurrEnemy.
        /// </summary>
        public uint LastAttackEnemy;
        /// <summary>
        /// Static, so it is shared by every Health instance: one boss bar is shown at a time, and
        /// UpdateBossBlood sets this field together with CurrentBossBloodGuid.
        /// </summary>
        public static bool IsBossBloodShow = false;
        public static uint CurrentBossBloodGuid = 0;

        /// <summary>
        /// Starts at 200 of 200 hp with an empty enemy list; minHp 0 means no floor is applied.
        /// </summary>
        public Health(BaseController es)
        {
            inst = es;
            maxHp = 200;
            minHp = 0;
            currenthp = maxHp;
            _currHpPercent = 200f;
            nofadeout = false;
            enemies = new List<EnemyInfo>();
        }

        ~Health()
        {
            OnChange = null;
            inst = null;
        }

        public float currHpPercent
        {
            get
            {
                return _currHpPercent;
            }
        }

        /// <summary>
        /// Truncates maxHp * percent toward zero, so percent is a fraction: 0.5 of 200 gives 100.
        /// No clamping, no OnChange and no UI refresh happen here.
        /// </summary>
        public void SetHealthByPercent(float percent)
        {
            currenthp = (int)(maxHp * percent);
            _currHpPercent = percent;
        }

        /// <summary>
        /// Returns the list itself, not a copy, so callers see later re-sorting and ClearEnemies.
        /// </summary>
        public List<EnemyInfo> GetEnemyList()
        {
            return enemies;
        }

        public void ClearEnemies()
        {
            enemies.Clear();
        }

        /// <summary>
        /// Copies the IIDs in the list's current order, highest harm first.
        /// </summary>
        public List<uint> GetEnemyCIDList()
        {
            List<uint> ent = new List<uint>();
            foreach (EnemyInfo inf in enemies)
            {
                ent.Add(inf.entCID);
            }
            return ent;
        }

        /// <summary>
        /// One attacker's record: entCID holds the source's IID, harmValue its summed harm,
        /// lastHitTick the Unity Time.time of its latest hit.
        /// </summary>
        public class EnemyInfo
        {
            public uint entCID;
            public int harmValue;
            public float lastHitTick;
        }

        /// <summary>
        /// Finds the source by IID with a linear scan, then adds val to its total or creates a new
        /// entry. It stamps the hit time and re-sorts the whole list. Example: A at 30 and B at 50,
        /// then A hits for 40, so A reaches 70 and sorts ahead of B.
        /// </summary>
        public void UpdateCurrEnemy(BaseController src, int val)
        {
            EnemyInfo storedInfo = null;
            foreach (EnemyInfo inf in enemies)
            {
                if (inf.entCID == src.IID)
                {
                    storedInfo = inf;
                    break;
                }
            }
            if (null == storedInfo)
            {
                storedInfo = new EnemyInfo();
                storedInfo.entCID = src.IID;
                storedInfo.harmValue = val;
                enemies.Add(storedInfo);
            }
            else
            {
                storedInfo.harmValue += val;
            }
            storedInfo.lastHitTick = Time.time;
            // Returns -1 when the first total is larger, 0 when equal and 1 when smaller, giving
            // descending order; List.Sort is not stable, so entries with equal totals may swap
            // places.
            enemies.Sort((EnemyInfo enemy1, EnemyInfo enemy2)=>{
				return (enemy1.harmValue >= enemy2.harmValue ? (enemy1.harmValue != enemy2.harmValue ? -1 : 0) : 1);
			});
            LastAttackEnemy = src.IID;
        }

        #region consume blood
        /// <summary>
        /// Only credits the attacker with hpModify plus attachHatredValue; currenthp is not changed
        /// here. Settlements whose source is the owner are skipped.
        /// </summary>
        public void ConsumeHp(ref SkillSettlement damageInfo)
        {
            if (damageInfo.source.IID != inst.IID)
                UpdateCurrEnemy(damageInfo.source, damageInfo.hpModify + damageInfo.attachHatredValue);//伤害里已经包含额外伤害
        }

        /// <summary>
        /// Credits the attacker unless it is the owner, then subtracts val through SetVal, so a
        /// negative val raises hp up to maxHp.
        /// </summary>
        public void ConsumeHp(int val, BaseController src, string causeinfo)
        {
            if (src.IID != inst.IID)
                UpdateCurrEnemy(src, val);
            SetVal(currenthp - val, causeinfo);
        }
        #endregion
        /// <summary>
        /// Refills hp and refreshes the display without invoking OnChange.
        /// </summary>
        public void ResetHp()
        {
            currenthp = maxHp;
            _currHpPercent = 100f;
            UpdateUI();
        }
        /// <summary>
        /// Clamps to maxHp before computing the ratio, and applies the minHp and zero floors after
        /// it. Example with maxHp 200: val 250 gives 200 and ratio 1, while val -50 leaves
        /// currenthp at 0 but stores -0.25. OnChange then fires, followed by UpdateUI.
        /// </summary>
        public void SetVal( int val, string causeinfo)
        {
            int oldHp = currenthp;

            currenthp = val;
            if (currenthp > maxHp)
            {
                currenthp = maxHp;
            }
            _currHpPercent = (float)currenthp / (float)maxHp;
            if (minHp > 0)
            {
                if (currenthp < minHp)
                {
                    currenthp = minHp;
                }
            }
            if (currenthp < 0)
            {
                currenthp = 0;
            }

            if (OnChange != null)
            {
                OnChange();
            }

            UpdateUI();
        }

        /// <summary>
        /// Applies a server hp message. A death sets hp to 0; otherwise hpadd is added, and the
        /// result is clamped to the range 0 to maxHp. It then shows head text and refreshes the
        /// display where that applies, and finally runs the death handling.
        /// </summary>
        public void OnHpChange(msg_hpchange hpchange)
        {
            if (hpchange.die)
            {
                currenthp = 0;
            }
            else
            {
                currenthp += hpchange.hpadd;
            }
            if (currenthp > maxHp)
            {
                currenthp = maxHp;
            }
            if (currenthp < 0)
            {
                currenthp = 0;
            }


            // Head text appears only for the player's own character or when the player's character
            // caused the change. Other owners refresh their hp display only when this boss owns
            // the shown bar, or when the monster's hp display is already on.
            if (inst.ObType == ObjectType.MajorCharacter || hpchange.frm_iid == PlayerManager.characterInfo.iid)
            {
                BaseController target = null;
                // target stays null when frm_iid is 0 or missing from Recipients, and the code
                // below checks it before use.
                if (hpchange.frm_iid != 0)
                {
                    if (PlayerManager.Instance.Recipients.ContainsKey(hpchange.frm_iid))
                    {
                        target = PlayerManager.Instance.Recipients[hpchange.frm_iid];
                    }
                }
                // Code 0 is checked apart from the chain below that handles codes 1 to 5: a
                // nonzero sid shows mianyi, otherwise hpadd is shown as a number.
                if (hpchange.hited == 0)
                {//ASHelper.NetAttackType.Normal:
                    if (hpchange.sid != 0)
                    {
                        HeadTextEffectManager.Instance.AddHeadTextByTargetID(inst.GUID, inst.ObType, 0, 0, false, HeadsDisplay.eNumType.mianyi);
                    }
                    else
                    {
                        HeadTextEffectManager.Instance.AddHeadTextByTargetID(inst.GUID, inst.ObType, (int)hpchange.hpadd, 0, false, HeadsDisplay.eNumType.normal);
                    }
                }
                if (hpchange.hited == 1)
                {//ASHelper.NetAttackType.Miss:
                    HeadTextEffectManager.Instance.AddHeadTextByTargetID(inst.GUID, inst.ObType, 0, 0, true, HeadsDisplay.eNumType.miss);
                }
                else if (hpchange.hited == 2)
                {// ASHelper.NetAttackType.NoticeDodge:
                    HeadTextEffectManager.Instance.AddHeadTextByTargetID(inst.GUID, inst.ObType, 0, 0, false, HeadsDisplay.eNumType.shanbi);
                }
                else if (hpchange.hited == 4)
                {// ASHelper.NetAttackType.IndomitableCounter:
                    HeadTextEffectManager.Instance.AddHeadTextByTargetID(inst.GUID, inst.ObType, 0, 0, false, HeadsDisplay.eNumType.wugongmianyi);
                }
                else if (hpchange.hited == 5)
                {// ASHelper.NetAttackType.NoticeInvincible:
                    HeadTextEffectManager.Instance.AddHeadTextByTargetID(inst.GUID, inst.ObType, 0, 0, false, HeadsDisplay.eNumType.wudimianyi);
                }
                else if (hpchange.hited == 3)
                {// ASHelper.NetAttackType.Critical)
                    if (hpchange.hpadd != 0)
                    {
                        HeadTextEffectManager.Instance.AddHeadTextByTargetID(inst.GUID, inst.ObType, (int)hpchange.hpadd, 0, false, HeadsDisplay.eNumType.normal);

                        if (hpchange.criatk != null)
                        {
                            for (int i = 0; i < hpchange.criatk.Count; i++)
                            {
                                int criatkType = (int)hpchange.criatk[i];
                                HeadsDisplay.eNumType type = GetHudKind(criatkType);
                                if (criatkType == 6)
                                {
                                    HeadTextEffectManager.Instance.AddHeadTextByTargetID(inst.GUID, inst.ObType, 0, 0, false, type);
                                }
                                else if(target != null)
                                {
                                    if (target.ObType == ObjectType.MajorCharacter 
                                        || target.ObType == ObjectType.RemoteCharacter)
                                    {
                                        /// 服务器标识值攻击降防 :攻降/重击/破甲夹子显示在人物身上，只有反击是显示在其他生物处，其他夹子显示都显示在人物身上
                                        /// 保证原来加减防效果不变
                                        if ((criatkType >= 2 && criatkType <= 4))
                                        {
                                            HeadTextEffectManager.Instance.AddHeadTextByTargetID(inst.GUID, inst.ObType, 0, 0, false, type);
                                        }
                                        else
                                        {
                                            HeadTextEffectManager.Instance.AddHeadTextByTargetID(target.GUID, target.ObType, 0, 0, false, type);
                                        }
                                    }
                                    else if (inst.ObType == ObjectType.Monster || inst.ObType == ObjectType.Boss)
                                    {
                                        HeadTextEffectManager.Instance.AddHeadTextByTargetID(target.GUID, target.ObType, 0, 0, false, type);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With zero hpadd, only kinds 10 and 13 are shown, on the source, and only
                        // when it was found.
                        for (int i = 0; i < hpchange.criatk.Count; i++)
                        {
                            int criatkType = (int)hpchange.criatk[i];
                            HeadsDisplay.eNumType type = GetHudKind(criatkType);  
                            if (criatkType == 10 || criatkType == 13)
                            {
                                if (target != null)
                                {
                                    HeadTextEffectManager.Instance.AddHeadTextByTargetID(target.GUID, target.ObType, 0, 0, false, type);
                                }
                            }
                        }
                    }
                }
                UpdateUI();
            }
            else if (inst.ObType == ObjectType.Boss && IsBossBloodShow && CurrentBossBloodGuid == inst.GUID)
            {
                UpdateUI();
            }
            else if (inst.ObType == ObjectType.Monster && HeadTextEffectManager.Instance != null && HeadTextEffectManager.Instance.GetHpShowState(inst.GUID))
            {
                UpdateUI();
            }

            if (hpchange.die)
            {
                // Set for every death, whoever died: the server time divided by 1000, plus 30.
                UIToolTipManager.Instance.ToolDeathTip.tmLong = NetSocket.Connection.cur_server_tm / 1000 + 30;

                // Monsters and bosses hide their name and pass the killer resolved from frm_iid.
                // Any other owner dies with kind 1 and no killer. Every branch passes the same 2f
                // argument.
                if (inst.ObType == ObjectType.Monster || inst.ObType == ObjectType.Boss)
                {
                    inst.CanShowName = false;
                    BaseController src = null;
                    if (hpchange.frm_iid != 0)
                    {
                        if (PlayerManager.Instance.Recipients.ContainsKey(hpchange.frm_iid))
                        {
                            src = PlayerManager.Instance.Recipients[hpchange.frm_iid];
                        }
                    }
                    // A monster whose skill id finds no template dies with kind 1.
                    SkillTemplate skillTemp = SystemManager.database.GetSkill((int)hpchange.sid);
                    if (skillTemp != null)
                    {
                        inst.OnDeath(skillTemp.KillDieType, 2f, src);
                    }
                    else
                    {
                        inst.OnDeath(1, 2f, src);
                    }
                }
                else
                {
                    inst.OnDeath(1, 2f, null);
                }
            }
        }

        /// <summary>
        /// Maps criatk kinds 2 to 16 to head-text types; any other value logs an error and falls
        /// back to mianyi.
        /// </summary>
        public HeadsDisplay.eNumType GetHudKind(int type)
        {
            switch (type)
            {
                case 2:
                    return HeadsDisplay.eNumType.zhimingyiji;
                case 3:
                    return HeadsDisplay.eNumType.lianji;
                case 4:
                    return HeadsDisplay.eNumType.wugongzhiming;
                case 5:
                    return HeadsDisplay.eNumType.yihuajiemu;
                case 6:
                    return HeadsDisplay.eNumType.siliangqianjin;
                case 7:
                    return HeadsDisplay.eNumType.zhenwujueji;
                case 8:
                    return HeadsDisplay.eNumType.anyingjuesha;
                case 9:
                    return HeadsDisplay.eNumType.baqihujia;
                case 10:
                    return HeadsDisplay.eNumType.hushengangqi;
                case 11:
                    return HeadsDisplay.eNumType.wujianbucui;
                case 12:
                    return HeadsDisplay.eNumType.wuzhongshengyou;
                case 13:
                    return HeadsDisplay.eNumType.zhuanshouweigong;
                case 14:
                    return HeadsDisplay.eNumType.nuhaikuanglan;
                case 15:
                    return HeadsDisplay.eNumType.dunchunijing;
                case 16:
                    return HeadsDisplay.eNumType.pojiacihun;
                default:
                    Debug.LogError("no this kind of headtext");
                    return HeadsDisplay.eNumType.mianyi;
            }
        }

        /// <summary>
        /// The main character refreshes the main panel, a boss drives the shared boss bar, and
        /// every other owner updates its head hp display when that manager exists.
        /// </summary>
        public void UpdateUI()
        {
            if (inst.ObType == ObjectType.MajorCharacter)
            {
                if (GUIManager.MainGUIPanel != null)
                {
                    GUIManager.MainGUIPanel.UpdateRoleValue();
                }
            }
            else if (inst.ObType == ObjectType.Boss)
            {
                inst.CanShowName = true;
                // Only a negative currenthp takes the removal path, and only when this boss owns
                // the shown bar.
                if (currenthp >= 0)
                {
                    UpdateBossBlood(inst.GUID, false, inst.components.attr.monsterTemplate.name, inst.components.attr.monsterTemplate.BossIcon, currenthp, maxHp);
                }
                else if (CurrentBossBloodGuid == inst.GUID)
                {
                    UpdateBossBlood(inst.GUID, true, null, null, 0, maxHp);
                }
            }
            else
            {
                if (HeadTextEffectManager.Instance != null)
                {
                    if (inst.ObType == ObjectType.Monster)
                    {
                        inst.CanShowName = true;
                    }
                    HeadTextEffectManager.Instance.UpdateHpShow(inst.GUID, currenthp, maxHp);
                }
            }
        }

        /// <summary>
        /// Opens or switches the bar with a full ShowBossHp call when no bar is shown or a
        /// different boss owns it; otherwise it sends only the new numbers. Removal hides the bar
        /// and resets both static fields.
        /// </summary>
        public static void UpdateBossBlood(uint bossGuid, bool isRemove, string name, string headName, int hp, int maxHp)
        {
            if (!isRemove)
            {
                if (!IsBossBloodShow || bossGuid != CurrentBossBloodGuid)
                {
                    LuaBindingManager.CallLuaFunction("Pad_MainUI.ShowBossHp",
                        new object[] { bossGuid, true, name, headName, hp, maxHp });
                    CurrentBossBloodGuid = bossGuid;
                    IsBossBloodShow = true;
                }
                else if (bossGuid == CurrentBossBloodGuid)
                {
                    LuaBindingManager.CallLuaFunction("Pad_MainUI.UpdateBossHp", new object[] { hp, maxHp });
                }

                // While a boss bar is active, the other-player head is hidden.
                if (GUIManager.MainGUIPanel.otherPlayerHead.activeInHierarchy)
                {
                    GUIManager.MainGUIPanel.ShowOtherPlayerHead(false, null);
                }
            }
            else
            {
                // Removal does not compare bossGuid with the current owner; UpdateUI does that
                // check before calling.
                LuaBindingManager.CallLuaFunction("Pad_MainUI.ShowBossHp",
                        new object[] { bossGuid, false, null, null, 0, maxHp });
                IsBossBloodShow = false;
                CurrentBossBloodGuid = 0;
            }
        }

        /// <summary>
        /// Treats 0 or less as dead, so a minHp floor above zero keeps this false.
        /// </summary>
        public bool IsDead()
        {
            return currenthp <= 0;
        }
    }
}
