/*
 * Chooses, checks and casts skills for one controller, and cycles or locks onto targets for it. A
 * cast normally runs UseSkill → AttackRange → SendTargetSkill, and ends in AttackTarget.
 * AttackRange picks the target and the combo step and walks into range. SendTargetSkill sends the
 * cast request and replays it locally. AttackTarget plays the animation, effects and cooldown
 * display. AttackTarget also stores the last cast in preSkillTemplate and the cast time in
 * _cdGroup, and CheckCD and GetNormalAttackId read both back, so the order of casts decides both
 * the cooldown and the combo step. HandleSkillRes applies the server's MP and anger costs
 * afterwards.
 */
using System;
using System.Collections.Generic;
using Cross;
using UnityEngine;

public class SkillMgr {


    /// <summary>
    /// Reusable record of the skill being played by AttackTarget; HitTime holds
    /// Time.realtimeSinceStartup when the cast started, and the object is overwritten on every
    /// cast.
    /// </summary>
    public class CombatSkill
    {
        public int   skillId;
        public int   actionId;
        public int   resId;
        public float HitTime;
    }


    /// <summary>
    /// State of the last skill played by AttackTarget; CoolDownTime and LoseComboTime are absolute
    /// Time.realtimeSinceStartup values, compared against the current time by CheckCD,
    /// CheckActionCd and GetNormalAttackId.
    /// </summary>
    public class PreSkill
    {
        public SkillTemplate sk;
        public bool IsComboSkill;
        public float CoolDownTime; //攻击动作或者技能动作的CD时间
        public float LoseComboTime;  //技能动作内容的连招时效时间
        /// <summary>
        /// Overwritten with the skill's actionId on each cast, so after the first cast it no longer
        /// holds the default 1.
        /// </summary>
        public int skillCombo = 1;
    }

    
    #region private valiable

    /// <summary>
    /// The controller this manager casts for; every position, state and AI call goes through it.
    /// </summary>
    BaseController inst;
    public PreSkill preSkillTemplate;
    CombatSkill combatskill = new CombatSkill();
    float PublicCoolDown = 0;
    /// <summary>
    /// Maps a skill's cdgroup to the realtime of its last cast; it is written only when the caster
    /// is the major character, and CheckCD adds SkillCooldown to it.
    /// </summary>
    Dictionary<int, float> _cdGroup = new Dictionary<int, float>();
    public BaseController _target;
    public BaseController _clicktarget;
    /// <summary>
    /// Normal attack skill id indexed by the carr value, so carr 1 gives 100 and carr 3 gives 300.
    /// </summary>
    int[] normal_attack = new int[] { 100, 100, 200, 300, 400 };
    /// <summary>
    /// Last id returned by getNextSkillId; it is 0 until the first call, which is what starts the
    /// normal attack count.
    /// </summary>
    int _nextSkillId;
    BaseController _switchTarget;

    #endregion
    List<int> cacheautoskilllist;

    /// <summary>
    /// Loaded from config on first read using the local character's carr and carrlvl, then cached
    /// for the life of this instance, so later class changes are not picked up.
    /// </summary>
    List<int> _autoFightSkilList
    {
        get
        {
            if (cacheautoskilllist == null)
            {
                cacheautoskilllist = LoadConfigManager.clientGeneralConfig.GetAttackSKill((int)PlayerManager.characterInfo.carr, (int)PlayerManager.characterInfo.carrlvl);
            }
            return cacheautoskilllist;
        }
    }

    /// <summary>
    /// The owner controller must be passed in, since almost every method dereferences inst without
    /// a check.
    /// </summary>
    public SkillMgr(BaseController es)
    {
        inst = es;
        preSkillTemplate = new PreSkill();
    }

    ~SkillMgr()
    {
        preSkillTemplate = null;
        inst = null;
    }

    public BaseController target
    {
        get
        {
            // Assigning through this property, unlike writing _target directly, also updates the
            // AI kill flag and the selection marker.
            return _target;
        }
        set
        {
            _target = value;
            // isTargeKill ends up true for any non-null target and false for null.
            inst.components.aiMgr.isTargeKill = true;
            if (_target == null)
            {
                inst.components.aiMgr.isTargeKill = false;
                // Slot 0 of the selection marker follows the attack target, and only for the major
                // character.
                if (inst != null && inst.ObType == ObjectType.MajorCharacter)
                    PlayerManager.Instance.RemoveSelectRoot(0);
            }
            else
            {
                if (inst != null && inst.ObType == ObjectType.MajorCharacter)
                    PlayerManager.Instance.AddSelectRoot(value,0);
            }
        }
    }

    public BaseController ClickTarget
    {
        get { return _clicktarget; }
        set
        {
            _clicktarget = value;
            if (_clicktarget == null)
            {
                // Slot 1 of the selection marker follows the clicked target, separately from the
                // attack target's slot 0.
                if (inst != null && inst.ObType == ObjectType.MajorCharacter)
                    PlayerManager.Instance.RemoveSelectRoot(1);
            }
            else
            {
                if (inst != null && inst.ObType == ObjectType.MajorCharacter)
                    PlayerManager.Instance.AddSelectRoot(value,1);
            }
        }
    }

    public void SetClickTarget(uint iid)
    {
        // An iid not present in Recipients leaves the current click target unchanged.
        if (PlayerManager.Instance != null && PlayerManager.Instance.Recipients.ContainsKey(iid))
        {
            ClickTarget = PlayerManager.Instance.Recipients[iid];
        }
    }

    /// <summary>
    /// Picks the next skill for auto-fight in a fixed order: first the auto-fight button list, then
    /// the anger skill on skillbutton4, and last the class's normal attack.
    /// </summary>
    public int getNextSkillId()
    {
        SkillTemplate temp_skilldata = null;
        // The first learned skill that is off cooldown and affordable wins. MP is compared against
        // the cost in the skill config's level 1 entry, whatever the skill's actual level.
        if (PlayerSkillUseController.Instance != null)
            for (int i = 0; i < PlayerSkillUseController.Instance.autoFightSkilList.Count; i++)
            {

                SkillBtnContainer sbc = PlayerSkillUseController.Instance.autoFightSkilList[i];
                if (sbc == null || sbc.skillId <= 0)
                    continue;
                int paramSkillid = sbc.skillId;
                if (GameDataManager.skillData.isLearnSkill(paramSkillid))
                {
                    temp_skilldata = SystemManager.database.GetSkill(paramSkillid);
                    Variant config = LoadConfigManager.svrSkillConfig.get_skill_conf(paramSkillid);
                    if (!CheckCD(temp_skilldata) && PlayerManager.characterInfo.mp >= (int)config["lv"][(int)1]["mp_c"])
                    {
                        _nextSkillId = paramSkillid;
                        return _nextSkillId;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        // The anger skill is tried only when the autoUseAngerySkil option exists and is on and the
        // button holds a skill.
        if (PlayerSkillUseController.Instance != null && GameDataManager.systemData != null && GameDataManager.systemData._autoData != null && GameDataManager.systemData._autoData.ContainsKey("autoUseAngerySkil") && PlayerSkillUseController.Instance.skillbutton4 != null)
        {
            if (PlayerSkillUseController.Instance.skillbutton4.skillId > 0 && GameDataManager.systemData._autoData["autoUseAngerySkil"]._bool)
            {
                temp_skilldata = SystemManager.database.GetSkill(PlayerSkillUseController.Instance.skillbutton4.skillId);
                Variant config = LoadConfigManager.svrSkillConfig.get_skill_conf(PlayerSkillUseController.Instance.skillbutton4.skillId);
                if (!CheckCD(temp_skilldata) && PlayerManager.characterInfo.mp >= (int)config["lv"][(int)1]["mp_c"])
                {
                    _nextSkillId = PlayerSkillUseController.Instance.skillbutton4.skillId;
                    return _nextSkillId;
                }
            }
        }
        // The normal attack branch returns the same id either way and only decides the counter.
        // Starting at 0, calls give counts 1, 2 and 3; the fourth call sees count 3, resets it to
        // 0 and still returns the normal attack.
        if (_nextSkillId == 0 || (_nextSkillId == normal_attack[(int)PlayerManager.characterInfo.carr] && normal_attackCount < 3))
        {
            normal_attackCount++;
            _nextSkillId = normal_attack[(int)PlayerManager.characterInfo.carr];
            return _nextSkillId;
        }
        normal_attackCount = 0;
        _nextSkillId = normal_attack[(int)PlayerManager.characterInfo.carr];
        return _nextSkillId;
    }

    int normal_attackCount = 0;

    /// <summary>
    /// 使用技能
    /// </summary>
    /// <param name="skillid"></param>
    /// <returns></returns>
    public int UseSkill(int skillid, bool isai = false)
    {
        // Returns 0 when the cast proceeds to AttackRange. It returns 1 when there is no database,
        // the skill is unknown or the caster is invalid, 2 when the caster can't cast or lacks the
        // configured MP, 3 while on cooldown, and 4 when the magic component's MP is below the
        // template cost.
        if (SystemManager.database == null)
            return 1;
        SkillTemplate temp_skilldata = SystemManager.database.GetSkill(skillid);
        if (temp_skilldata == null) { Debug.LogError(skillid + " is not exist"); return 1; }

        // Auto buff skills and the pending anger skill are cast before any of the checks below, so
        // they go out even when this skill is then rejected.
        if (temp_skilldata.skillPos != 4 && temp_skilldata.skillPos != 5)//随机跟变身时不使用buff技能
            UseAutoBuffSkill();
        if (inst != null && inst.ObType == ObjectType.MajorCharacter)
        {
            if (PlayerManager.characterInfo.isUsingAngrySkill)
            {
                // carr is passed to UseSpecificSkill as the skill id.
                UseSpecificSkill(PlayerManager.characterInfo.carr);
            }
        }
        // Only player-initiated casts, not AI ones, hide the tutorial head icon through Lua.
        if (!isai)
        {
            LuaBindingManager.CallLuaFunction("Pad_MainUI.TutorialSetHeadIcon", new object[] { false });
        }
        if (!inst.IsValid())
            return 1;

        if (!inst.CanCastSkill())
        {
            return 2;
        }
        int mpc = LoadConfigManager.svrSkillConfig.get_skill_mp_cost_by_skillid(temp_skilldata.skillID);
        // A shortfall shows the database's error message for code -201 and returns 2.
        if (mpc > PlayerManager.characterInfo.mp)
        {
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetSystemErrorMsg(-201), PopTipMsgType.SYSMSG_TYPE_MIDMSG);
            return 2;
        }
        if (CheckCD(temp_skilldata))
        {
            return 3;
        }
        if (inst.components.magic.currentmp < temp_skilldata.mp)
        {
            return 4;
        }
        AttackRange(temp_skilldata);
        return 0;
    }

    /// <summary>
    /// Skips every check and sends the cast with no target or position, relying on
    /// SendTargetSkill's per-type defaults.
    /// </summary>
    public void UseSpecificSkill(int skillid)
    {
        SkillTemplate temp_skilldata = SystemManager.database.GetSkill(skillid);
        SendTargetSkill(temp_skilldata, 0u, null);
    }

    /// <summary>
    /// buff技能 自动使用
    /// </summary>
    /// <returns></returns>
    public void UseAutoBuffSkill()
    {
        // Sends every auto buff skill that is off cooldown, with no target.
        if(PlayerManager.Instance == null)
            return;
        List<uint> list = PlayerManager.Instance.GetAutoBuffSkill();
        if (list == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            SkillTemplate temp_skilldata = SystemManager.database.GetSkill((int)list[i]);
            // A missing template stops the whole loop, so later buffs in the list are not tried
            // that call.
            if (temp_skilldata == null)
                return;
            if (CheckCD(temp_skilldata))
                continue;
            SendTargetSkill(temp_skilldata, 0u, null);
        }
    }

    /// <summary>
    /// Returns which step of a combo chain to cast: sk itself to start or restart the chain, the
    /// previous skill's nextSkillid to continue it, or 0 to wait. Non-combo skills (endActionId
    /// &lt;= 0) give 0.
    /// </summary>
    public int GetNormalAttackId(SkillTemplate sk, BaseController target)
    {
        if (sk.endActionId <= 0)
        { return 0; }
        float distance = 0f;
        if (target != null)
        {
            // Distance is measured on the ground (x, z) plane only, and stays 0 with no target,
            // which counts as in range.
            var pos = inst.MainObject.transform.position;
            distance = Math.Abs(Vector2.Distance(new Vector2(pos.x, inst.MainObject.transform.position.z), new Vector2(target.MainObject.transform.position.x, target.MainObject.transform.position.z)));
        }
        // The chain restarts when the target is beyond _attackRange + 0.5, the last cast was not a
        // combo skill, or its combo window has expired.
        if (distance > sk._attackRange + 0.5f || !preSkillTemplate.IsComboSkill || preSkillTemplate.LoseComboTime < Time.realtimeSinceStartup)
        {
            // The same skill whose window is still open returns 0. Example: last cast at t=10 with
            // LoseComboTime 11.5 and the target out of range at t=11 gives 0, so AttackRange casts
            // nothing.
            if (preSkillTemplate.sk != null && preSkillTemplate.sk.skillID == sk.skillID && preSkillTemplate.LoseComboTime > Time.realtimeSinceStartup)
            {
                return 0;
            }
            return sk.skillID;
        }
        else
        {
            // Example: previous combo skill with LoseComboTime 12, now t=11, target 1.0 away with
            // range 2 → the previous skill's nextSkillid is cast.
            return preSkillTemplate.sk.nextSkillid;
        }
    }

    /// <summary>
    /// Checks target eligibility by skillUseTarget. 0 accepts anyone, 1 requires an enemy, 2 and 3
    /// require a friend with or without bosses, 4 only the caster, and 5 only the click target; any
    /// other value is accepted and a null target never is.
    /// </summary>
    public bool CanAttack(BaseController target, SkillTemplate sk)
    {
        if (target == null)
            return false;
        if (sk.skillUseTarget == 0)//无条件攻击
        {
            return true;
        }
        else if (sk.skillUseTarget == 1)//敌方
        {
            if (!inst.isEnemy(target))
                return false;
        }
        else if (sk.skillUseTarget == 2)//友军，包括         boss
        {
            if (!inst.isFriend(target, true))
                return false;
        }
        else if (sk.skillUseTarget == 3)//友军，不包括     boss
        {
            if (!inst.isFriend(target, false))
                return false;
        }
        else if (sk.skillUseTarget == 4)//自己
        {
            return target.IID == inst.IID;
        }
        else if (sk.skillUseTarget == 5)
        {
            return ClickTarget != null && ClickTarget.IID == target.IID;
        }
        return true;
    }

    /// <summary>
    /// Returns the point distance units from start toward end. Example: start (10,0,0), end
    /// (0,0,0), distance 2 gives (8,0,0); equal points give a zero direction and so start itself.
    /// </summary>
    private Vector3 GetBetweenPoint(Vector3 start, Vector3 end, float distance)
    {
        Vector3 normalDir = (end - start).normalized;
        return normalDir * distance + start;
    }

    /// <summary>
    /// Resolves the target and the combo step for sk, then either casts (dashing first if DartDis
    /// is set) or, when the target is out of reach, stops and paths toward it.
    /// </summary>
    private void AttackRange(SkillTemplate sk)
    {
        // The PlayerPrefs key combines server sid and character cid, so this anger skill change
        // runs once per character while a monster with mid 4005 is present; after "Done" is stored
        // it is skipped.
        if (MonsterManager.Instance.MonsterControllers != null && MonsterManager.Instance.MonsterControllers.Count > 0)
        {
            foreach (var item in MonsterManager.Instance.MonsterControllers)
            {
                if (item.Value.mid == 4005)
                {
                    var haveShowTips = PlayerPrefs.GetString(SystemManager.sid + "_" + PlayerManager.characterInfo.cid + "_haveShowNuqi");
                    if (haveShowTips != "Done")
                    {
                        PlayerPrefs.SetString(SystemManager.sid + "_" + PlayerManager.characterInfo.cid + "_haveShowNuqi", "Done");
                        if (PlayerManager.characterInfo.agry >= 1000)
                            PlayerManager.characterInfo.AngrySkillChange(true);
                        else
                            PlayerManager.characterInfo.SimulateAngrySkillChange(true);
                    }
                }
            }
        }
        if (sk == null) { return; }
        // A missing, invalid or ineligible target is replaced by SearchForNear. The result is
        // written to _target directly, bypassing the property's AI flag, and click-target skills
        // (5) skip the search.
        if (_target == null || !_target.IsValid() || !CanAttack(_target, sk))
        {
            if (sk.skillUseTarget != 5)
            {
                BaseController temp_target = SearchForNear(sk);
                if (temp_target != null && temp_target.IsValid())
                {
                    _target = temp_target;
                }
                else
                {
                    _target = null;
                }
            }
        }
        BaseController te = null;
        // Click-target skills fall back to the caster when nothing is clicked.
        if (sk.skillUseTarget == 5)
        {
            te = ClickTarget;
            if (ClickTarget == null)
            {
                te = inst;
            }
        }
        else
        {
            te = _target;
        }

        int id = 0;
        if (sk.endActionId > 0)
        {
            id = GetNormalAttackId(sk, te);
        }
        else
        {
            id = sk.skillID;
        }
        // 0 means the combo is waiting for its window, so nothing is sent.
        if (id == 0)
            return;
        if (inst.ObType == ObjectType.MajorCharacter)
        {
            if (GameDataManager.systemData != null && GameDataManager.systemData._autoData != null && PlayerManager.characterInfo != null && SystemManager.database != null && UIToolTipManager.Instance != null && PlayController.Instance.IsValid())
            {
                if (GameDataManager.systemData._autoData.ContainsKey("autoUseAngerySkil") && GameDataManager.systemData._autoData["autoUseAngerySkil"]._bool)
                {
                    // With the auto anger option on and anger at or above 1000, the anger skill is
                    // removed from the tip list and cast through the local player's manager,
                    // passing carr as the skill id.
                    if (PlayerManager.characterInfo.agry >= 1000)
                    {
                        string paramBuffName = SystemManager.database.GetLanguagePark("skillName", PlayerManager.characterInfo.carr.ToString());
                        UIToolTipManager.Instance.ToolSkillUseTip.RemoveSkillUseTip(paramBuffName);
                        PlayController.Instance.components.skillmgr.UseSpecificSkill(PlayerManager.characterInfo.carr);
                    }
                }
            }
        }
        if (SystemManager.database == null)
            return;
        // blastSkill is the resolved combo step, which may differ from sk, and it decides the
        // range type and dash distance from here on.
        SkillTemplate blastSkill = SystemManager.database.GetSkill(id);
        uint targetId = 0;
        // Range type 0 casts right away with no distance check, sending the target's IID or 0.
        if (blastSkill.rangeType == 0)
        {
            if (blastSkill.DartDis > 0)
            {
                // The dash point lies DartDis ahead of the caster's facing and is sent as a move
                // before the cast.
                Vector3 movePos = (inst.GetReadyBc().CacheTrans.position + (inst.MainObject.transform.forward) * blastSkill.DartDis);
                PlayController.Instance.SendMoveMsg(movePos, true, true, true);
            }
            if (te == null)
            {
                SendTargetSkill(blastSkill, 0u, null);
            }
            else
            {
                targetId = te.IID;
                SendTargetSkill(blastSkill, targetId, null);
            }
        }
        else if (te == null)
        {
            if (blastSkill.DartDis > 0.0f)
            {
                Vector3 movePos = (inst.GetReadyBc().CacheTrans.position + inst.GetReadyBc().CacheTrans.forward * blastSkill.DartDis);
                DebugTrace.Log("s：" + movePos);
                PlayController.Instance.SendMoveMsg(movePos, true, true, true);
            }
            if (blastSkill.skillUseTarget == 4)
            {
                targetId = inst.IID;
            }
            // With no target, type 1 is sent without a target, and type 2 aims at a ground point 2
            // units in front of the caster.
            if (blastSkill.rangeType == 1)
            {
                SendTargetSkill(blastSkill, 0u, null);
            }
            else if (blastSkill.rangeType == 2)
            {
                Vector3 ske = inst.CacheTrans.position + inst.CacheTrans.forward * 2;
                SendTargetSkill(blastSkill, 0u, null, ske.x, ske.z);
            }
        }
        else
        {
            Vector3 skt = te.GetReadyBc().CacheTrans.position;
            Vector3 skp = inst.GetReadyBc().CacheTrans.position;
            // Planar distance again; the cast happens within effectRadius + 0.5, otherwise the
            // caster moves.
            float distance = Math.Abs(Vector2.Distance(new Vector2(skp.x, skp.z), new Vector2(skt.x, skt.z)));

            if (distance < blastSkill.effectRadius + 0.5f)
            {
                // Movement is stopped before casting, and a dash is sent toward the target only
                // when the animator allows it.
                inst.components.locomotor.Stop();
                if (blastSkill.DartDis > 0.0f)
                {
                    if (inst.AnimState.CheckCanAnimatorMove(te))
                    {
                        Vector3 movePos = (inst.GetReadyBc().CacheTrans.position + (te.GetReadyBc().CacheTrans.position - inst.GetReadyBc().CacheTrans.position).normalized * blastSkill.DartDis);
                        PlayController.Instance.SendMoveMsg(movePos, true, true, true);
                    }
                }
                if (blastSkill.rangeType == 1)
                {
                    SendTargetSkill(blastSkill, te.IID, te.GetReadyBc().CacheTrans);
                }
                else if (blastSkill.rangeType == 2)
                {


                    SendTargetSkill(blastSkill, te.IID, te.GetReadyBc().CacheTrans, skt.x, skt.z, 0);
                }
                // Return here so the move branch below is not reached after a cast.
                return;
            }
            else if (inst.ObState != ObjectState.Run)
            {
                inst.components.locomotor.StopWithoutDone();
                Vector3 nskt = te.GetReadyBc().CacheTrans.position;
                if (inst.ObType == ObjectType.MajorCharacter)
                {
                    // The major character stops halfway into the effect radius. Example: target at
                    // (10,0,0), caster at (0,0,0), effectRadius 4 → path to (8,0,0).
                    nskt = GetBetweenPoint(te.GetReadyBc().CacheTrans.position, inst.GetReadyBc().CacheTrans.position, blastSkill.effectRadius / 2f);
                }
                List<MapNode> paths = MapManager.Instance.findPath(new Point(inst.GetReadyBc().CacheTrans.position.x, inst.GetReadyBc().CacheTrans.position.z), new Point(nskt.x, nskt.z), null);
                inst.components.locomotor.moveToPoint(paths);
            }
        }
    }


    /// <summary>
    /// Squared grid distance scaled by 1024. Example: (0,0) and (3,4) give 25 × 1024 = 25600.
    /// </summary>
    protected uint _getDistancePower(int p1x, int p1y, int p2x, int p2y)
    {
        uint pool = ((uint)((p1x - p2x) * (p1x - p2x) + (p1y - p2y) * (p1y - p2y)));
        return (pool * 1024);
    }

    /// <summary>
    /// Plays a cast locally. It records cooldowns, faces the target, starts the effect and
    /// animation, runs the jump shift, and stores preSkillTemplate, which later CheckCD and
    /// GetNormalAttackId read. targetx and targety are in hundredths of a unit.
    /// </summary>
    public void AttackTarget(BaseController target, SkillTemplate sk, msg_jump jump = null, msg_fly fly = null, msg_telep telep = null, uint targetx = 0, uint targety = 0)
    {
        if (inst.ObType == ObjectType.MajorCharacter)
        {
            // The cdgroup time is stored before the buff check, so buff skills also start their
            // group cooldown but return before any animation.
            if (_cdGroup.ContainsKey(sk.cdgroup))
            {
                _cdGroup[sk.cdgroup] = Time.realtimeSinceStartup;
            }
            else
            {
                _cdGroup.Add(sk.cdgroup, Time.realtimeSinceStartup);
            }
        }
        if (IsBuffSkill(sk))
            return;
        if (inst.ObType == ObjectType.MajorCharacter || inst.ObType == ObjectType.RemoteCharacter)
        {
            if (inst.readyState == eReadyState.Mount)
            {
                inst.HideMount();
            }
            if (inst.AnimState != null)
            {
                inst.AnimState.RemoveIdleStateTimer();
            }
        }
        if (inst.ObType == ObjectType.MajorCharacter && PlayController.Instance != null && SkillCdController.Instance != null)
        {
            // The cooldown UI is driven only for slots strictly between 0 and MaxSkillPos.
            if (sk.skillPos > 0 && sk.skillPos < SkillCdController.Instance.MaxSkillPos)
            {
                SkillCdController.Instance.InitCDTime(sk.skillPos, sk.SkillCooldown);
                SkillCdController.Instance.ShowActionCd(sk.skillPos, sk.actionCd);
            }
        }

        if (inst.AnimState == null)
            return;
        inst.AnimState.SetMoveSpeed(0);
        // actionId 88 leaves the caster Idel and skips the named animation below; any other action
        // sets Attack.
        if (sk.actionId != 88)
            inst.ObState = ObjectState.Attack;
        else
            inst.ObState = ObjectState.Idel;
        combatskill.skillId = sk.skillID;
        combatskill.actionId = sk.actionId;
        combatskill.resId = sk.resourceId;
        combatskill.HitTime = Time.realtimeSinceStartup;
        float delayTime = 0.0f;
        if (inst.MainObject == null)
            return;
        if (target != null && target.MainObject != null && (inst.MainObject != null))
        {
            if (inst.ObType == ObjectType.MajorCharacter)
            {
                if (target.IsShield())
                    target.OnShieldStateExit();
            }
            // LookAt keeps the caster's own y so it turns only horizontally.
            inst.MainObject.transform.LookAt(new Vector3(target.MainObject.transform.position.x, inst.MainObject.transform.position.y, target.MainObject.transform.position.z));
        }
        else if (targetx != 0 || targety != 0)
        {
            // Coordinates are divided by 100, matching the hundredths used in the cast messages
            // sent by SendTargetSkill.
            inst.MainObject.transform.LookAt(new Vector3((float)targetx / 100, inst.MainObject.transform.position.y, (float)targety / 100));
        }
        //开始播放特效

        SkillManager.PlaySkillEffect(inst, combatskill.resId, target);
        if (sk.actionId != 88)
            inst.AnimState.SetActionWidthName(sk.actionName, combatskill.actionId);
        // Remote characters use their own carr; for anyone else the local player's carr is used.
        int carr = (int)((inst.ObType == ObjectType.RemoteCharacter) ? inst.components.attr.RemotePlayerInfo.carr : (uint)PlayerManager.characterInfo.carr);
        if (jump != null)
        {
            if (carr == 1)
            {
                Vector3 jumppos = new Vector3((float)jump.to_x / 100, inst.GetReadyBc().CacheTrans.position.y,
                    (float)jump.to_y / 100);
                // jump.tm is divided by 1000 into the same unit as Time.realtimeSinceStartup; this
                // delay also pushes back the cooldown and combo window recorded below.
                delayTime = (float)(jump.tm) / 1000;
                // Only carr 1 and 2 perform the shift attack; the callback re-faces the target and
                // restores animation speed 1 when it ends.
                inst.AnimState.StartShiftAttack(jumppos, delayTime, carr, () =>
                {
                    inst.MainObject.transform.LookAt(new Vector3(target.MainObject.transform.position.x, inst.MainObject.transform.position.y, target.MainObject.transform.position.z));
                    inst.AnimState.SetAnimSpeed(1);
                });
            }
            else if (carr == 2)
            {
                Vector3 jumppos = new Vector3((float)jump.to_x / 100, inst.GetReadyBc().CacheTrans.position.y,
                    (float)jump.to_y / 100);
                delayTime = (float)(jump.tm) / 1000;
                inst.AnimState.StartShiftAttack(jumppos, delayTime, carr, () =>
                {
                    inst.MainObject.transform.LookAt(new Vector3(target.MainObject.transform.position.x, inst.MainObject.transform.position.y, target.MainObject.transform.position.z));
                    inst.AnimState.SetAnimSpeed(1);
                });
            }
        }
        if (inst.ObType == ObjectType.MajorCharacter || (inst.ObType == ObjectType.Boss && MapManager.Instance.IsCurmapCutSceneMap(false)))
        {
            SkillManager.CameraEffect(sk);
        }
        preSkillTemplate.sk = sk;
        preSkillTemplate.IsComboSkill = IsCombSkill(sk);
        preSkillTemplate.skillCombo = sk.actionId;
        // Example: cast at t=10 with actionCd 0.5, ComboMaxEffectTime 1.5 and delay 0.4 → action
        // cooldown until 10.9 and combo window until 11.9.
        preSkillTemplate.CoolDownTime = Time.realtimeSinceStartup + sk.actionCd + delayTime;
        preSkillTemplate.LoseComboTime = Time.realtimeSinceStartup + sk.ComboMaxEffectTime + delayTime;
        if (PlayerSkillUseController.Instance != null)
            PlayerSkillUseController.Instance.SkillFiveLab(sk.skillID);
    }
    /// <summary>
    /// Remembers, by GUID, which targets the current switch cycle has already picked, so repeated
    /// switches step through different units.
    /// </summary>
    private Dictionary<uint, bool> SwichRecord=new Dictionary<uint, bool>();
    /// <summary>
    /// Sends the cast request chosen by the skill's server config tag type, not by rangeType, then
    /// replays the cast locally. Positions are sent as unsigned hundredths of a unit.
    /// </summary>
    private void SendTargetSkill(SkillTemplate sk, uint targetid, Transform target, float x = 0, float y = 0, int angle = 0)
    {
        int dt = LoadConfigManager.svrSkillConfig.get_skill_tag_tp_by_skillid(sk.skillID);
        switch (dt)
        {
            case 0://自己
                NetSocket.Request.c2s_cast_self_skill temp_data = new NetSocket.Request.c2s_cast_self_skill();
                temp_data.start_tm = (uint)NetSocket.Connection.cur_server_ms_tm;
                temp_data.sid = (uint)sk.skillID;
                temp_data.to_iid = targetid;
                NetworkManager.ClientHandle.Send(temp_data);
                break;
            case 1://直接指向物体
                NetSocket.Request.c2s_cast_target_skill temp_data1 = new NetSocket.Request.c2s_cast_target_skill();
                temp_data1.sid = (uint)sk.skillID;
                temp_data1.start_tm = (uint)NetSocket.Connection.cur_server_ms_tm;
                temp_data1.to_iid = targetid;
                if (target == null)
                {
                    // With no target transform, the point 2 units ahead of the caster (200
                    // hundredths) is used.
                    temp_data1.x = (uint)(inst.MainObject.transform.position.x * 100 + inst.MainObject.transform.forward.x * 200f);
                    temp_data1.y = (uint)(inst.MainObject.transform.position.z * 100 +
                                          inst.MainObject.transform.forward.z * 200f);
                }
                else
                {
                    temp_data1.x = (uint)(target.position.x * 100);
                    temp_data1.y = (uint)(target.position.z * 100);
                }
                NetworkManager.ClientHandle.Send(temp_data1);
                // The local replay goes through the local player's manager, whatever controller
                // this instance belongs to.
                if (RemotePlayerManager.Instance.RemotePlayerControllers.ContainsKey(targetid))
                {
                    PlayController.Instance.components.skillmgr.AttackTarget(RemotePlayerManager.Instance.RemotePlayerControllers[targetid], sk);
                }
                if (MonsterManager.Instance.MonsterControllers.ContainsKey(targetid))
                {
                    PlayController.Instance.components.skillmgr.AttackTarget(MonsterManager.Instance.MonsterControllers[targetid], sk);
                }
                if (targetid == PlayController.Instance.IID)
                {
                    PlayController.Instance.components.skillmgr.AttackTarget(PlayController.Instance, sk);
                }
                // At no unit in view the cast is played (and its cooldown kept) as the caster's own.
                if (targetid == 0)
                {
                    PlayController.Instance.HandleCastSkill(inst.IID, 0, (uint)sk.skillID, 0, null, null, null);
                }
                break;
            case 2://地面指向
                NetSocket.Request.c2s_cast_ground_skill temp_data2 = new NetSocket.Request.c2s_cast_ground_skill();
                temp_data2.start_tm = (uint)NetSocket.Connection.cur_server_ms_tm;
                temp_data2.sid = (uint)sk.skillID;
                temp_data2.to_iid = targetid;
                temp_data2.x = (uint)(x * 100);
                temp_data2.y = (uint)(y * 100);
                temp_data2.angle = angle;
                NetworkManager.ClientHandle.Send(temp_data2);
                // The ground cast is played (and its cooldown kept) as the caster's own, facing its point.
                PlayController.Instance.HandleCastSkill(inst.IID, 0, (uint)sk.skillID, 0, null, null, null, temp_data2.x, temp_data2.y);
                break;
            default:
                Debug.LogError("SkillRangeType not extis" + sk.rangeType);
                break;
        }
    }

    /// <summary>
    /// Returns the first eligible unit in Recipients, in key order, that lies within range, not the
    /// closest one. The current _target itself is skipped.
    /// </summary>
    private BaseController SearchForNear(SkillTemplate sk)
    {
        BaseController final_target = null;
        if (sk == null)
        {
            return final_target;
        }
        if (sk.skillUseTarget == 5)
        {
            return ClickTarget;
        }
        Dictionary<uint, BaseController> list2 = PlayerManager.Instance.Recipients;
        // Keys are copied so the loop indexes a fixed snapshot of Recipients.
        List<uint> keylist = new List<uint>(list2.Keys);
        float attackRange = sk._attackRange;
        // Combo skills use effectRadius instead of _attackRange while MajorShiftAttack is true.
        if (sk.endActionId > 0)
        {
            if (PlayerManager.Instance.MajorShiftAttack())
            {
                attackRange = sk.effectRadius;
            }
        }
        for (int j = 0; j < list2.Count; j++)
        {
            BaseController b = list2[keylist[j]];
            if (b == _target)
            {
                continue;
            }
            if (!b.IsValid())
            {
                continue;
            }
            if (b.is_collect)
            {
                continue;
            }
            if (b.isCutsceneHide())
            {
                continue;
            }
            // Use targets 0 and 4 return at the first candidate that passes the filters above:
            // null for 0, the caster for 4.
            if (sk.skillUseTarget == 0)//无条件攻击
            {
                return null;
            }
            else if (sk.skillUseTarget == 1)//敌方
            {
                //判断是否敌方
                if (!inst.isEnemy(b))
                    continue;
            }
            else if (sk.skillUseTarget == 2)//友军，包括  boss
            {
                //判断是否友军
                if (!inst.isFriend(b))
                    continue;
            }
            else if (sk.skillUseTarget == 3)//友军，不包括   boss
            {
                //判断是否友军
                if (!inst.isFriend(b, false))
                    continue;
            }
            else if (sk.skillUseTarget == 4)//自己
            {
                return inst;
            }
            float distance;
            Vector3 a_pos = inst.MainObject.transform.position;
            distance = Math.Abs(Vector2.Distance(new Vector2(a_pos.x, inst.MainObject.transform.position.z), new Vector2(b.MainObject.transform.position.x, b.MainObject.transform.position.z)));
            if (distance < attackRange)
            {
                final_target = b;
                break;
            }
        }
        if (final_target != null)
        {
            // The selection marker is set before the level check, and a remote character below
            // level 50 is then rejected with a pop-up message.
            PlayerManager.Instance.AddSelectRoot(final_target, 0);
            if (final_target.ObType == ObjectType.RemoteCharacter)
            {
                if (final_target.components.attr.RemotePlayerInfo.level < 50)
                {
                    final_target = null;
                    UIToolTipManager.Instance.ShowPopTipMessage("50레벨이하의 유저를 공격할 수 없습니다.", PopTipMsgType.SYSMSG_TYPE_MSGBOX);
                }
            }
        }
        else
        {
            PlayerManager.Instance.RemoveSelectRoot(0);
        }
        return final_target;
    }
    /// <summary>
    /// 切换玩家
    /// </summary>
    /// <returns></returns>
    public BaseController SwitchPlayer()
    {
        // Steps through nearby enemy remote players, returning one not yet picked this cycle, and
        // clears the record and returns null when the last entry in the snapshot was already
        // picked.
        Dictionary<uint, RemotePlayerController> list2 = RemotePlayerManager.Instance.RemotePlayerControllers;
        List<uint> keylist = new List<uint>(list2.Keys);
        for (int j = 0; j < list2.Count; j++)
        {
            BaseController b = list2[keylist[j]];
            if (!b.IsValid())
            {
                continue;
            }
            if (b.is_collect)
            {
                continue;
            }
            // Switching from another type restarts the cycle and clears target through its
            // property.
            if (lastSwitchType != ObjectType.RemoteCharacter)
            {
                SwichRecord.Clear();
                lastSwitchType=ObjectType.RemoteCharacter;
                target = null;
            }
            if (b.ObType != ObjectType.RemoteCharacter)
            {
                continue;
            }
            //判断是否敌方
            if (!inst.isEnemy(b))
                continue;
            float distance;
            Vector3 a_pos = inst.MainObject.transform.position;
            distance = Math.Abs(Vector2.Distance(new Vector2(a_pos.x, inst.MainObject.transform.position.z), new Vector2(b.MainObject.transform.position.x, b.MainObject.transform.position.z)));
            // MaxDistance (7) is the switching radius, measured on the ground plane.
            if (distance < MaxDistance)
            {

                if (SwichRecord.ContainsKey(b.GUID) && SwichRecord[b.GUID])
                {
                    if (j == list2.Count - 1)
                    {
                        SwichRecord.Clear();
                        return null;
                    }
                        
                    continue;
                }
                SwichRecord[b.GUID] = true;
                return b;
            }
        }
        return null;
    }

    private float MaxDistance = 7;
    private ObjectType lastSwitchType;
    /// <summary>
    /// 切换目标 敌怪
    /// </summary>
    /// <returns></returns>
    public void SwitchEnemy(ObjectType enemyType)
    {

        // Tries a remote player first when asked, otherwise or on failure cycles through nearby
        // monsters and bosses. It locks onto the result, or clears the cycle and shows a message
        // when none is found.
        BaseController final_target = null;
        if (enemyType == ObjectType.RemoteCharacter)
        {
            final_target = SwitchPlayer();
        }
        if (final_target == null)
        {

            Dictionary<uint, MonsterController> list2 = MonsterManager.Instance.MonsterControllers;
            List<uint> keylist = new List<uint>(list2.Keys);
            for (int j = 0; j < list2.Count; j++)
            {
                BaseController b = list2[keylist[j]];
                if (!b.IsValid())
                {
                    continue;
                }
                if (lastSwitchType != enemyType)
                {
                    SwichRecord.Clear();
                    lastSwitchType = enemyType;
                    target = null;
                }
                if (b.ObType != ObjectType.Monster && b.ObType != ObjectType.Boss)
                {
                    continue;
                }
                if (b.is_collect)
                {
                    continue;
                }
                if (b.isCutsceneHide())
                {
                    continue;
                }
                //判断是否敌方
                if (!inst.isEnemy(b))
                    continue;
                float distance;
                Vector3 a_pos = inst.MainObject.transform.position;
                distance = Math.Abs(Vector2.Distance(new Vector2(a_pos.x, inst.MainObject.transform.position.z), new Vector2(b.MainObject.transform.position.x, b.MainObject.transform.position.z)));
                if (distance < MaxDistance)
                {
                    if (SwichRecord.ContainsKey(b.GUID) && SwichRecord[b.GUID])
                    {
                        // Unlike SwitchPlayer, reaching an already picked last entry clears the
                        // record and picks that entry, so the cycle wraps instead of failing.
                        if (j == list2.Count - 1)
                        {
                            SwichRecord.Clear();
                            final_target = b;
                        }
                    }
                    else
                    {
                        final_target = b;
                        SwichRecord[b.GUID] = true;
                        break;
                    }
                }
            }
        }
        if (final_target != null)
        {
            StartLockEnemyAI(final_target);
        }
        else
        {
            SwichRecord.Clear();
            _switchTarget = null;
        }
        if (final_target == null)
        {
            UIToolTipManager.Instance.ShowPopTipMessage("주위에 해당 유형의 적이 없습니다.", PopTipMsgType.SYSMSG_TYPE_MIDMSG);
        }
        // The lock has already started, so a remote player below minpklevel is unlocked again;
        // int.Parse throws if the config value is not an integer.
        int minPkLevel;
        if (final_target != null && final_target.ObType == ObjectType.RemoteCharacter)
        {
            minPkLevel = int.Parse(LoadConfigManager.clientGeneralConfig.GetCommonConf("minpklevel")._str);
            if (final_target.components.attr.RemotePlayerInfo.level < minPkLevel)
            {
                final_target = null;
                StopLockEnemyAI();
                UIToolTipManager.Instance.ShowPopTipMessage(minPkLevel + "레벨이하의 유저를 공격할 수 없습니다. ", PopTipMsgType.SYSMSG_TYPE_MSGBOX);
            }
        }
    }
    /// <summary>
    /// 开始锁定攻击目标
    /// </summary>
    /// <param name="enemy"></param>
    public void StartLockEnemyAI(BaseController enemy)
    {
        // Replaces any running lock. The enemy's DieAction is set to stop the AI, so the lock ends
        // when that enemy dies.
        StopLockEnemyAI();
        AIActKillTarget actTemp = new AIActKillTarget(APP.createGroup("iid", enemy.IID));
        enemy.DieAction = inst.components.aiMgr.stop;
        _switchTarget = enemy;
        inst.components.aiMgr.doAct(actTemp);
        PlayerManager.Instance.AddSelectRoot(enemy, 0);
    }
    /// <summary>
    /// 关闭锁定攻击目标
    /// </summary>
    public void StopLockEnemyAI()
    {
        // Stops the AI and removes the DieAction hooks from both the attack target and the switch
        // target.
        if (inst.components.aiMgr.running)
        {
            inst.components.aiMgr.stop();
        }
        if(_target != null)
        {
            if (_target.DieAction != null)
            {
                _target.DieAction = null;
            }
        }
        if (_switchTarget != null)
        {
            if (_switchTarget.DieAction != null)
            {
                _switchTarget.DieAction = null;
            }
        }
    }

    /// <summary>
    /// Cooling down means either the last action's CoolDownTime is still ahead, or the skill's
    /// cdgroup was cast less than SkillCooldown ago. Example: group cast at t=20 with SkillCooldown
    /// 5 blocks until t=25.
    /// </summary>
    public bool CheckCD(SkillTemplate sk)
    {
        if (preSkillTemplate.sk != null && preSkillTemplate.CoolDownTime > Time.realtimeSinceStartup)
        {
            return true;
        }
        if (_cdGroup.ContainsKey(sk.cdgroup))
        {
            if (_cdGroup[sk.cdgroup] + sk.SkillCooldown > Time.realtimeSinceStartup)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same as the first half of CheckCD: only the previous action's cooldown, ignoring cooldown
    /// groups.
    /// </summary>
    public bool CheckActionCd()
    {
        if (preSkillTemplate.sk != null)
        {
            if (preSkillTemplate.CoolDownTime > Time.realtimeSinceStartup)
            {
                return true;
            }
        }
        return false;
    }

    public void HandleSkillRes(NetSocket.Request.s2c_cast_skill_res msg)
    {

        // Negative results show the database's error message, except -766, -773 and -788, which
        // are ignored silently.
        if (msg.res < 0)
        {
            if (msg.res == -766 || msg.res == -773 || msg.res == -788)
            {
                return;
            }
            UIToolTipManager.Instance.ShowPopTipMessage(SystemManager.database.GetSystemErrorMsg(msg.res), PopTipMsgType.SYSMSG_TYPE_MSGBOX);
        }
        else if (msg.res == 1)
        {
            // On result 1 the reported MP and anger costs are subtracted, unless they are at or
            // below -9999999; other non-negative results change nothing.
            if (msg.mp_c > -9999999)
            {
                PlayerManager.characterInfo.modMp(-msg.mp_c);
            }
            if (msg.agry_c > -9999999)
            {
                PlayerManager.characterInfo.on_angery_v_change(-msg.agry_c);
            }
        }
    }

    /// <summary>
    /// Shared by all instances and loaded on first use; while the config returns null it is fetched
    /// again on every call.
    /// </summary>
    public static Variant buffskill;

    public bool IsCombSkill(SkillTemplate sk)
    {
        return sk.endActionId > 0;

    }
    public bool IsBuffSkill(SkillTemplate sk)
    {
        if (buffskill == null)
        {
            buffskill = LoadConfigManager.clientGeneralConfig.get_buffSkill();
        }
        if (buffskill == null)
        {
            return false;
        }
        // Buff skills are keyed by the skill ID as a string.
        if (buffskill.ContainsKey(sk.skillID.ToString()))
        {
            return true;
        }
        return false;
    }
}
