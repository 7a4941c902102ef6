/*
 * Drives scripted character movement outside normal walking: timed "cross" jumps between two
 * points (optionally through a midpoint or by rising, flying and dropping), a mission-triggered
 * wing flight, and carrying an NPC attached to the left hand. CrossCollisionToPos and
 * DelaySetPlayerFly queue work items (_crossArr, _flyArr) that cross_process and FlyProgress must
 * be called each frame to advance. Both paths share the same motion state (startTime, totaltime,
 * startPos, endpos, MoveVector, verticleSpeed, currentJumpState, currenJumpAction), so only one
 * jump or flight can be animated correctly at a time. Completion is judged on server time, while
 * per-frame interpolation uses Unity's Time.time. HugNpc attaches or releases an NPC; SpawnFakeNpc
 * and DisposFakeNpc wrap it for a locally spawned placeholder.
 */
using System;
using System.Collections.Generic;
using Cross;
using UnityEngine;
public class MovCharacterController : BaseController
{
    /// <summary>
    /// Builds one cross entry from the collision config for data.cross_id and queues it. Nothing
    /// happens if no config exists. The character stops moving and turns toward the target, and a
    /// mount is hidden for the duration; cross_process restores it.
    /// </summary>
    public void CrossCollisionToPos(cross data)
    {
        Cross.Variant crossarr = new Cross.Variant();
        Cross.Variant crossconf = LoadConfigManager.clientGeneralConfig.GetCrossCollisionConf((int)data.cross_id);
        if (crossconf == null)
        {
            return;
        }


        crossarr["cross_conf"] = crossconf;

        // Defaults used when the config lacks keys: a rise height of 0 and a midpoint of (0,0).
        // UpdateJumpState treats a (0,0) midpoint as "no midpoint" and skips the middle jump.
        int topheight = 0;
        Vector2 midPoint = Vector2.zero;
        if (crossconf.ContainsKey("up"))
        {
            topheight = (int)crossconf["up"];
        }

        if (crossconf.ContainsKey("midx") && crossconf.ContainsKey("midy"))
        {
            midPoint = new Vector2((float)crossconf["midx"], (float)crossconf["midy"]);
        }

        crossarr["up_height"] = topheight;
        components.locomotor.Stop();
        // The start time is stored as a string here and read back as an int64 in cross_process.
        // Elapsed time there is the current server time minus this value.
        crossarr["start_tm"] = NetSocket.Connection.cur_server_tm.ToString();
        crossarr["total_tm"] = data.tm;

        // Points are stored as world (x, z) pairs. The Point's y holds world z, which is why later
        // code builds Vector3(x, height, y).
        crossarr["start_pos"] = new Point(CacheTrans.position.x, CacheTrans.position.z);
        crossarr["mid_pos"] = new Point(midPoint.x, midPoint.y);
        Point endPt = new Point((float)data.to_x, (float)data.to_y);
        crossarr["end_pos"] = endPt;

        CacheTrans.LookAt(new Vector3(endPt.x, CacheTrans.position.y, (float)endPt.y));

        crossarr["crossing"] = true;
        if (ObType == ObjectType.MajorCharacter)
        {
            // The camera change lasts slightly less than the cross: total_tm is in milliseconds,
            // so 1500 gives 1.5 s minus 0.2 = 1.3 s.
            CameraController.Instance.ChangeCameraView(40f, -100f, -100f, (float)crossarr["total_tm"] / 1000.0f - 0.2f, null, true);
        }
        _crossArr.pushBack(APP.createGroup("cross", crossarr));

        if (readyState == eReadyState.Mount)
        {
            HideMount();
        }
    }

    /// <summary>
    /// Aborts every queued cross at once, resets the jump state so the next SetJumpAction starts a
    /// new action chain, restores a hidden mount and returns to idle.
    /// </summary>
    public void StopJump()
    {
        _crossArr._arr.Clear();
        currentJumpState = JumpingState.None;
        currenJumpAction = null;
        if (readyState == eReadyState.HideMount)
        {
            ShowMount();
        }
        AnimState.SetAction(88);
        ObState = ObjectState.Idel;
    }

    /// <summary>
    /// Per-frame driver for queued crosses. An entry finishes when server time has passed total_tm,
    /// or, for UpDown jumps, when the jump state reaches jumpOver. On finishing, the character is
    /// snapped to ground height at the end point and the entry is removed. Otherwise only
    /// non-Normal jump types are animated here.
    /// </summary>
    public void cross_process()
    {
        if (_crossArr == null || _crossArr.Count == 0)
        {
            return;
        }
        for (int i = 0; i < _crossArr.Count; i++)
        {
            Cross.Variant cross = _crossArr[i];
            if (!cross["cross"]["crossing"])
            {
                continue;
            }
            long pass_total_tm = NetSocket.Connection.cur_server_tm - cross["cross"]["start_tm"]._int64;
            // The && binds tighter than ||, so this reads (timed out and not UpDown) or (UpDown
            // and landed). UpDown jumps ignore total_tm and end only on landing.
            if (pass_total_tm > cross["cross"]["total_tm"]._int64 && currentJumpType != JumpType.UpDown ||
                currentJumpType == JumpType.UpDown && currentJumpState == JumpingState.jumpOver)
            {
                CacheTrans.position = TerrainWorldManager.JumpRayCast(new Vector3((float)cross["cross"]["end_pos"]._point.x,
                    0, (float)cross["cross"]["end_pos"]._point.y));
                if (ObType == ObjectType.MajorCharacter)
                {
                    CameraController.Instance.ChangeCameraViewBack();
                }
                cross["cross"]["crossing"] = false;
                currentJumpState = JumpingState.None;
                currenJumpAction = null;
                ObState = ObjectState.Idel;
                if (readyState == eReadyState.HideMount)
                {
                    ShowMount();
                }
                // The entry is removed in place, so i is stepped back to avoid skipping the entry
                // that shifts into this slot.
                _crossArr._arr.RemoveAt(i);
                i--;
            }
            else
            {
                // A non-positive duration returns from the whole loop rather than skipping, so
                // later entries are not processed this frame.
                if (cross["cross"]["total_tm"]._int64 <= 0)
                {
                    return;
                }
                ObState = ObjectState.Jump;
                if (currentJumpType != JumpType.Normal)
                {
                    UpdateJumpState(cross);
                    UpdateTransPos();
                }
            }
        }

    }

    /// <summary>
    /// Lets outside code set the shared motion state directly, in the same form UpdateJumpState
    /// produces, for UpdateTransPos to interpolate.
    /// </summary>
    public void InitialJumpParam(JumpingState state, float _starttime, float _totalTime,
                             float _midtime, Vector2 _startPos, Vector2 _endPos, Vector2 _movevec, float _verticlespeed)
    {
        currentJumpState = state;
        startTime = _starttime;
        totaltime = _totalTime;
        midtime = _midtime;
        startPos = _startPos;
        endpos = _endPos;
        MoveVector = _movevec;
        verticleSpeed = _verticlespeed;
    }

    /// <summary>
    /// Advances a jump's state machine, choosing the next configured action and setting the segment
    /// that UpdateTransPos interpolates. It does nothing until CheckNextJumpTime, set by
    /// SetJumpAction, has passed, so each action plays for at least its AttachNextJumpTime before
    /// the next is chosen.
    /// </summary>
    void UpdateJumpState(Cross.Variant cross)
    {
        if (CheckNextJumpTime > Time.time)
        {
            return;
        }
        if (currentJumpType == JumpType.Normal)
        {
            if (currenJumpAction != null)
            {
                return;
            }

            CacheTrans.LookAt(new Vector3(cross["cross"]["end_pos"]._point.x, CacheTrans.position.y, (float)cross["cross"]["end_pos"]._point.y));
            if (currenJumpAction == null)
            {
                SetJumpAction(JumpActionType.normal);
            }  
            // The Normal jump goes straight from start to end over total_tm seconds, descending at
            // a constant rate. For example, starting 2 units above the landing with a duration of
            // 0.5 s gives h=2, s=4 and verticleSpeed=-4 per second.
            currentJumpState = JumpingState.JumpNormal;
            startTime = Time.time;
            totaltime = cross["cross"]["total_tm"]._int64 / 1000.0f;
            midtime = totaltime * 0.5f + Time.time;
            startPos = new Vector2((float)cross["cross"]["start_pos"]._point.x, (float)cross["cross"]["start_pos"]._point.y);
            endpos = new Vector2((float)cross["cross"]["end_pos"]._point.x, (float)cross["cross"]["end_pos"]._point.y);
            MoveVector = endpos - startPos;
            CacheTrans.LookAt(new Vector3(endpos.x, CacheTrans.position.y, endpos.y));
            Vector3 endheight = TerrainWorldManager.JumpRayCast(new Vector3(endpos.x, 10.0f, endpos.y));
            float h = CacheTrans.position.y - endheight.y;
            float s = h / totaltime;
            verticleSpeed = -s;
        }
        else if (currentJumpType == JumpType.Middle)
        {
            // The Middle jump has two legs, start to midpoint and then midpoint to end. Each leg
            // lasts its action's JumpActionTotalTime and rises or falls by up_height over that
            // time.
            if (currenJumpAction == null)
            {
                SetJumpAction(JumpActionType.jumptomiddle);
                if (currenJumpAction == null)
                {

                    return;
                }
                if (cross["cross"]["mid_pos"]._point.x == 0 && cross["cross"]["mid_pos"]._point.y == 0)
                {
                    return;
                }
                currentJumpState = JumpingState.JumpToMiddle;
                AnimState.CanUpdateJumpMove = true;
                startTime = Time.time;
                totaltime = currenJumpAction.JumpActionTotalTime;

                startPos = new Vector2((float)cross["cross"]["start_pos"]._point.x, (float)cross["cross"]["start_pos"]._point.y);
                endpos = new Vector2((float)cross["cross"]["mid_pos"]._point.x, (float)cross["cross"]["mid_pos"]._point.y);
                MoveVector = endpos - startPos;
                CacheTrans.LookAt(new Vector3(endpos.x, CacheTrans.position.y, endpos.y));
                verticleSpeed = cross["cross"]["up_height"]._int / totaltime;
                verticleSpeed = verticleSpeed * Time.deltaTime;
            }
            else
            {
                // Because currenJumpAction is already set, SetJumpAction follows its
                // NextJumpActionid chain for the second leg. The leg only starts when the state
                // has been reset to None.
                SetJumpAction(JumpActionType.jumpfrommiddle);

                if (currenJumpAction == null)
                {
                    return;
                }
                if (currentJumpState != JumpingState.None)
                {
                    return;
                }
                currentJumpState = JumpingState.JumpFromMiddle;
                AnimState.CanUpdateJumpMove = true;
                startTime = Time.time;
                totaltime = currenJumpAction.JumpActionTotalTime;

                startPos = new Vector2((float)cross["cross"]["mid_pos"]._point.x, (float)cross["cross"]["mid_pos"]._point.y);
                endpos = new Vector2((float)cross["cross"]["end_pos"]._point.x, (float)cross["cross"]["end_pos"]._point.y);
                MoveVector = endpos - startPos;
                CacheTrans.LookAt(new Vector3(endpos.x, CacheTrans.position.y, endpos.y));
                verticleSpeed = cross["cross"]["up_height"]._int / totaltime;
                verticleSpeed = -verticleSpeed * Time.deltaTime;
            }
        }
        else if (currentJumpType == JumpType.UpDown)
        {
            //跳到上空
            if (currenJumpAction == null)
            {
                // Starts an UpDown jump in place: no horizontal movement and zero vertical speed,
                // with the rise coming from the action itself.
                SetJumpAction(JumpActionType.Up);
                currentJumpState = JumpingState.JumpUp;
                AnimState.CanUpdateJumpMove = true;
                startTime = Time.time;
                totaltime = currenJumpAction.JumpActionTotalTime;
                startPos = new Vector2(CacheTrans.position.x, CacheTrans.position.z);
                MoveVector = Vector2.zero;
                verticleSpeed = 0;
                return;
            }
            //升至设定高度
            if (currentJumpState == JumpingState.JumpUp)
            {
                // up_height is compared in thousandths of a unit, so a value of 3000 means keep
                // repeating the Up action until y reaches 3.0.
                if (CacheTrans.position.y < cross["cross"]["up_height"]._int / 1000.0f)
                {
                    SetJumpAction(JumpActionType.Up);
                    currentJumpState = JumpingState.JumpUp;
                    AnimState.CanUpdateJumpMove = true;
                    startTime = Time.time;
                    totaltime = currenJumpAction.JumpActionTotalTime;
                    startPos = new Vector2(CacheTrans.position.x, CacheTrans.position.z);
                    MoveVector = Vector2.zero;
                    verticleSpeed = 0;
                }
                else
                {
                    SetJumpAction(JumpActionType.fly);
                    currentJumpState = JumpingState.JumpMove;
                    AnimState.CanUpdateJumpMove = true;
                    startTime = Time.time;
                    totaltime = currenJumpAction.JumpActionTotalTime;
                    startPos = new Vector2(CacheTrans.position.x, CacheTrans.position.z);
                    endpos = new Vector2((float)cross["cross"]["end_pos"]._point.x, (float)cross["cross"]["end_pos"]._point.y);
                    float length = Vector2.Distance(startPos, endpos);
                    // The flight stops 1 unit short of the target when that is possible. At a
                    // distance of 5, the move vector has length 4; at a distance of 0.6, it keeps
                    // the full 0.6.
                    MoveVector = (endpos - startPos).normalized * (length - 1 > 0 ? (length - 1) : length);
                    verticleSpeed = 0;
                }



            }
            else if (currentJumpState == JumpingState.JumpMove)
            {
                SetJumpAction(JumpActionType.down);
                currentJumpState = JumpingState.JumpDown;
                AnimState.CanUpdateJumpMove = true;
                startTime = Time.time;
                totaltime = currenJumpAction.JumpActionTotalTime;
                startPos = new Vector2(CacheTrans.position.x, CacheTrans.position.z);

                // The descent moves 1 unit along the current facing, and the landing point is the
                // end position plus that step. The drop height subtracts the action's VerticleDis
                // so that the action's own motion covers the rest.
                MoveVector = new Vector2(CacheTrans.forward.x, CacheTrans.forward.z) * 1.0f;
                endpos = new Vector2((float)cross["cross"]["end_pos"]._point.x, (float)cross["cross"]["end_pos"]._point.y) + MoveVector;

                Vector3 endheight = TerrainWorldManager.JumpRayCast(new Vector3(endpos.x, 10.0f, endpos.y));
                float h = CacheTrans.position.y - endheight.y - currenJumpAction.VerticleDis;
                float s = h / totaltime;
                verticleSpeed = -s;
            }
            else if (currentJumpState == JumpingState.JumpDown)
            {
                // Landing is detected by ground distance: within 0.1 of the terrain under the
                // character counts as landed.
                Vector3 enstpos = TerrainWorldManager.JumpRayCast(new Vector3(CacheTrans.position.x, 10.0f, CacheTrans.position.z));
                if (CacheTrans.position.y - enstpos.y < 0.1f)
                {
                    currentJumpState = JumpingState.jumpOver;
                    AnimState.CanUpdateJumpMove = true;
                    return;
                }

            }
        }

    }

    /// <summary>
    /// Interpolates the current segment linearly by elapsed time. For example, with startTime 10,
    /// totaltime 2 and now 11, per=0.5 and the position is halfway along MoveVector. Height follows
    /// verticleSpeed but never goes below the terrain sampled at the new point.
    /// </summary>
    void UpdateTransPos()
    {

        float passtime = (Time.time - startTime);
        float per = passtime / totaltime;
        Vector2 pos = startPos + MoveVector * per;
        // Past the end of the segment, the position is left alone. Only a JumpDown segment is
        // marked finished here, which lets cross_process end an UpDown jump.
        if (per > 1)
        {
            if (currentJumpState == JumpingState.JumpDown)
            {
                currentJumpState = JumpingState.jumpOver;
                AnimState.CanUpdateJumpMove = true;
            }
            return;
        }
        Vector3 height = TerrainWorldManager.JumpRayCast(new Vector3(pos.x, 10.0f, pos.y));

        float h = CacheTrans.position.y + verticleSpeed * Time.deltaTime < height.y ? height.y :
              CacheTrans.position.y + verticleSpeed * Time.deltaTime;
        CacheTrans.position = new Vector3(pos.x, h, pos.y);

    }

    /// <summary>
    /// Picks the next jump action from the database for this Carr and action type. The first action
    /// of a chain uses id 0, and later ones follow the previous action's NextJumpActionid. On a
    /// zero Carr or a missing config, it logs and returns without setting the timer, animation,
    /// shake or effect.
    /// </summary>
    public void SetJumpAction(JumpActionType ActionType)
    {
        int index = UnityEngine.Random.Range(0, 4);
        if (Carr == 0)
        {
            UnityEngine.Debug.LogError("carr is 0");
            return;
        }
        if (currenJumpAction == null)
        {
            currenJumpAction = SystemManager.database.GetJumpConfig(Carr, (int)ActionType, 0);
        }
        else
        {
            currenJumpAction = SystemManager.database.GetJumpConfig(Carr, (int)ActionType, currenJumpAction.NextJumpActionid);
        }

        if (currenJumpAction == null)
        {
            UnityEngine.Debug.LogError(Carr + " is null");
            return;
        }
        CheckNextJumpTime = Time.time + currenJumpAction.AttachNextJumpTime;
        AnimState.SetAction(currenJumpAction.ActionID);

        if (currenJumpAction.shaketype != 0)
        {
            SkillManager.ShakeCamera(currenJumpAction.shaketype);
        }
        if (!string.IsNullOrEmpty(currenJumpAction.effectname) && !string.IsNullOrEmpty(currenJumpAction.effectbindparent))
        {

            SkillManager.PlayEffectWithName(currenJumpAction.effectname, currenJumpAction.effectbindparent, this, 0);
        }
    }

    /// <summary>
    /// Attaches an NPC to the left-hand bind point (isEnterState true) or releases it. Both the NPC
    /// and this character must have finished initialising, or nothing happens. The character's
    /// animation is then refreshed to match its idle or run state.
    /// </summary>
    public void HugNpc(NPCController npcbc, bool isEnterState)
    {
        DebugTrace.Log("hugnpc-npc:" + npcbc);
        if (npcbc == null || !npcbc.IsCompInitialed_get)
        {
            return;
        }
        if (!IsCompInitialed_get)
        {
            return;
        }
        if (isEnterState)//进入状态  
        {

            // The NPC object is deactivated while it is reparented onto the hand and reactivated
            // afterwards. Its original position and rotation are saved so the release can put it
            // back.
            npcbc.MainObject.SetActive(false);
            if (readyState == eReadyState.Mount)
            {
                HideMount();
            }
            components.equipModelMgr.HideOrShowEquip("addon_lefthand", false);
            npcinitialPos = npcbc.CacheTrans.position;
            npcinitialAngle = npcbc.CacheTrans.eulerAngles;
            if (characterGene != null)
            {
                characterGene.AddGoToPartObj(npcbc.CacheTrans, "addon_lefthand", goname);
            }

            npcbc.MainObject.SetActive(true);
            npcbc.AnimState.PlayHugNpc(true);
            AnimState.PlayHugNpc(true);
            readyState = eReadyState.HugNpc;
            if (ObState == ObjectState.Idel)
            {
                AnimState.PlayIdelAnim();
            }
            else if (ObState == ObjectState.Run)
            {
                AnimState.PlayMoveAnim();
            }
        }
        else
        {
            // A real NPC is detached back under the NPC manager at its saved pose. A fake NPC is
            // removed from the scene instead.
            if (!npcbc.IsFakeNpc)
            {
                npcbc.MainObject.SetActive(false);
                if (characterGene != null)
                {
                    characterGene.RmvGoInPartObj("addon_lefthand", goname, false, NpcManager.Instance.transform, npcinitialPos, npcinitialAngle);
                }
                npcbc.MainObject.SetActive(true);
                npcbc.AnimState.PlayHugNpc(false);
            }
            else
            {
                fakenpc.RemoveFromScene();
            }
            components.equipModelMgr.HideOrShowEquip("addon_lefthand", true);
            AnimState.PlayHugNpc(false);
            readyState = eReadyState.Normal;
            if (ObState == ObjectState.Idel)
            {
                AnimState.PlayIdelAnim();
            }
            else if (ObState == ObjectState.Run)
            {
                AnimState.PlayMoveAnim();
            }
        }
    }

    /// <summary>
    /// Reuses an existing fake NPC if there is one. Otherwise it spawns one asynchronously and hugs
    /// it in the spawn callback, storing it in fakenpc for DisposFakeNpc.
    /// </summary>
    public void SpawnFakeNpc()
    {
        if (fakenpc != null)
        {
            HugNpc(fakenpc, true);
            return;
        }
        NPCInfo npcinfo = new NPCInfo();
        npcinfo.nid = 99999;//假的NPC
        // Random.Range with int bounds excludes the maximum, so the NPC appears 2 or 3 units along
        // both x and z.
        npcinfo.pos = CacheTrans.position + UnityEngine.Random.Range(2, 4) * new Vector3(1.0f, 0, 1.0f);
        // The facing is turned into eighths of a circle: a yaw of 90 gives (360-90)/45 = 6.
        npcinfo.nr = (uint)((360f - CacheTrans.eulerAngles.y) / 45);
        NpcManager.Instance.Spawn(npcinfo, (npc) =>
        {
            fakenpc = npc;
            HugNpc(npc, true);
        }, true);
    }
    public void DisposFakeNpc()
    {
        // If fakenpc is null, HugNpc returns early, and the field is still cleared.
        HugNpc(fakenpc, false);
        fakenpc = null;
    }
    /// <summary>
    /// Name under which the hugged NPC is attached to and removed from the hand bind point.
    /// </summary>
    const string goname = "hugnpc";
    float startTime = 0;
    float midtime = 0;
    float totaltime = 0;
    float verticleSpeed = 0;
    Vector2 MoveVector = Vector2.zero;
    /// <summary>
    /// Queue of pending crosses. Each element is a group whose payload is read back under the key
    /// "cross".
    /// </summary>
    Cross.Variant _crossArr = new Cross.Variant();
    Vector2 endpos = Vector2.zero;
    Vector2 startPos = Vector2.zero;
    private JumpingState currentJumpState = JumpingState.None;
    JumpType currentJumpType = JumpType.Normal;
    JumpActionConfig currenJumpAction;
    /// <summary>
    /// Time.time before which UpdateJumpState will not advance to the next action.
    /// </summary>
    float CheckNextJumpTime = 0;
    Vector3 npcinitialPos;
    Vector3 npcinitialAngle;
    NPCController fakenpc;

    /// <summary>
    /// On a map change, any jump in progress is aborted before the animator is told of the change.
    /// </summary>
    public void ChangeMapState()
    {
        if (ObState == ObjectState.Jump)
        {
            StopJump();
        }
        if (AnimState != null)
        {
            AnimState.OnChangeMapState();
        }
    }

    public int CurFlyMissionid = 0;
    FlySwingConfig currentFlySwingConfig = null;

    public bool _isFly = false;
    FlyPositionConfig currentFlyPositionConfig;
    /// <summary>
    /// Defers DelaySetPlayerFly through a one-shot call on the app timer with a delay of 1000.
    /// </summary>
    public void SetPlayerFly(int missionId_)
    {
        APP.Instance.timer.doOnce(1000, () =>
        {
            DelaySetPlayerFly(missionId_);
        }, true);
    }
    public void DelaySetPlayerFly(int missionId_)
    {
        // The mission id is recorded even when the tutorial check returns early.
        CurFlyMissionid = missionId_;

        if (GUIManager.TutorialPad.IsGuild)
        {
            return;
        }
        // Builds a flight from the mission's position config: start at the player's current x/z,
        // end at the configured point, timed from the current server time. Only the major
        // character queues it for FlyProgress.
        FlyPositionConfig currentFlyPositionConfig = SystemManager.database.GetFlyPosition(missionId_);
        if (currentFlyPositionConfig == null)
        {
            Debug.LogError("翅膀位置配置错误");
            return;
        }
        FlyData flydata = new FlyData();
        flydata.totalTime = currentFlyPositionConfig.totaltime;
        flydata.fStartPosx = PlayController.Instance.CacheTrans.position.x;
        flydata.fStartPosy = PlayController.Instance.CacheTrans.position.z;
        flydata.upHeight = currentFlyPositionConfig.upHeight;
        flydata.fEndPosx = currentFlyPositionConfig.endpositionx;
        flydata.fEndPosy = currentFlyPositionConfig.endpositiony;
        flydata.misId = currentFlyPositionConfig.taskId;
        flydata.startTime = NetSocket.Connection.cur_server_tm;

        CacheTrans.LookAt(new Vector3(flydata.fEndPosx, CacheTrans.position.y, flydata.fEndPosy));


        flydata.flying = true;
        if (ObType == ObjectType.MajorCharacter)
        {
            _flyArr.Add(flydata);
        }

        if (readyState == eReadyState.Mount)
        {
            HideMount();
        }
    }
    private List<FlyData> _flyArr = new List<FlyData>();
    /// <summary>
    /// Per-frame driver for queued flights, mirroring cross_process. Completion restores the UI,
    /// effects, controls and mount, reports the final position to the server, and resumes the
    /// flight's mission.
    /// </summary>
    public void FlyProgress()
    {
        if (_flyArr == null || _flyArr.Count == 0)
        {
            return;
        }
        for (int i = 0; i < _flyArr.Count; i++)
        {
            FlyData flydata = _flyArr[i];
            if (!flydata.flying)
            {
                continue;
            }
            long pass_total_tm = NetSocket.Connection.cur_server_tm - flydata.startTime;
            if (pass_total_tm > flydata.totalTime && currentJumpType != JumpType.UpDown ||
                currentJumpType == JumpType.UpDown && currentJumpState == JumpingState.jumpOver)
            {
                if (ObType == ObjectType.MajorCharacter)
                {
                    flydata.flying = false;
                }
                currentJumpState = JumpingState.None;
                currenJumpAction = null;
                ObState = ObjectState.Idel;
                if (readyState == eReadyState.HideMount)
                {
                    ShowMount();
                }

                GUIManager.MainGUIPanel.ShowMainUI();
                DeleteFlyHandEffect(currentFlySwingConfig.effectLeftHand);
                DeleteFlyDownEffect(currentFlySwingConfig.effectFlyDown);

                // The swing model is removed after a timer delay. currentFlySwingConfig is cleared
                // only then, and UpdateFlyState will not set up a new flight while it is still
                // set.
                APP.Instance.timer.doOnce(1000, () =>
                {
                    PlayController.Instance.components.equipModelMgr.DeleteFlySwing(currentFlySwingConfig.model + "(Clone)");
                    currentFlySwingConfig = null;
                }, true);

                PlayController.Instance.SendMoveMsg(CacheTrans.position, true, false, false);
                PlayController.Instance.SendStopMsg(CacheTrans.position);
                // Puts back the control panel that UpdateFlyState moved far off-screen to x=-9999.
                GUIManager.Instance.controlmanager.transform.localPosition =
                    new Vector3(0, 0, 0);
                PlayerManager.Instance.mission.AutoMis((uint)flydata.misId);
                _isFly = false;
                _flyArr.RemoveAt(i);
                i--;
                if (_flyArr.Count == 0)
                {
                    CurFlyMissionid = 0;
                }
            }
            else
            {
                // As in cross_process, a non-positive duration returns from the whole loop.
                if (flydata.totalTime <= 0)
                {
                    return;
                }
                ObState = ObjectState.Jump;
                if (currentJumpType == JumpType.Normal)
                {
                    UpdateFlyState(flydata);
                    // _isFly becomes true only inside the swing-loading callback, so no movement
                    // happens until the wing model is attached.
                    if (_isFly)
                    {
                        UpdateFlyTransPos();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Defaults for the phase timings; UpdateFlyState overwrites them with values parsed from the
    /// swing config.
    /// </summary>
    private float flyUpTime = 2.0f;
    private float flyDownTime = 1.0f;
    private float buffTime = 0.7f;
    /// <summary>
    /// Loads the wing config for the character's class and sex once per flight. The remaining setup
    /// waits for the wing model to be added, in a callback: hide the UI, face the target, set the
    /// flight segment, hide the controls, start the camera follow and show the effects. The config
    /// strings must parse as floats, or float.Parse throws.
    /// </summary>
    private void UpdateFlyState(FlyData flydata)
    {
        if (currentJumpType == JumpType.Normal)
        {
            if (currentFlySwingConfig != null)
            {
                return;
            }

            currentFlySwingConfig = SystemManager.database.GetFlySwings(PlayerManager.characterInfo.carr, (int)PlayerManager.characterInfo.sex);
            flyUpTime = float.Parse(currentFlySwingConfig.upTime);
            flyDownTime = float.Parse(currentFlySwingConfig.downTime);
            buffTime = float.Parse(currentFlySwingConfig.buffTime);

            // The climb height is taken from the camera controller's current Height, and the climb
            // starts from the current y.
            upHeight = CameraRotateController.Instance.Height;
            startYpos = CacheTrans.position.y;
            PlayController.Instance.components.equipModelMgr.AddFlySwing(currentFlySwingConfig.model, currentFlySwingConfig.parent, () =>
            {
                //隐藏主界面UI
                GUIManager.MainGUIPanel.HideMainUI();

                CacheTrans.LookAt(new Vector3(flydata.fEndPosx, CacheTrans.position.y, (float)flydata.fEndPosy));
                SetFlyAction(1001);
                currentJumpState = JumpingState.JumpNormal;
                startTime = Time.time;
                totaltime = flydata.totalTime / 1000.0f;
                midtime = totaltime * 0.5f + Time.time;
                startPos = new Vector2(flydata.fStartPosx, flydata.fStartPosy);

                endpos = new Vector2((float)flydata.fEndPosx, (float)flydata.fEndPosy);
                MoveVector = endpos - startPos;
                CacheTrans.LookAt(new Vector3(endpos.x, CacheTrans.position.y, endpos.y));
                Vector3 endheight = TerrainWorldManager.JumpRayCast(new Vector3(endpos.x, 10.0f, endpos.y));
                float h = CacheTrans.position.y - endheight.y;
                float s = h / totaltime;
                verticleSpeed = -s;
                _isFly = true;
                // isOver marks that the descent effects and animation still need to be triggered
                // once, in UpdateFlyTransPos.
                isOver = true;

                GUIManager.Instance.controlmanager.transform.localPosition =
                    new Vector3(-9999, 0, 0);
                CameraRotateController.Instance.StartRotateToFollow(float.Parse(currentFlySwingConfig.upTime));
                ShowFlyHandEffect(currentFlySwingConfig.effectLeftHand);
                ShowFlyUpEffect(currentFlySwingConfig.effectFlyUp);
            });
            return;
        }
    }

    public void SetFlyAction(int actionId_)
    {
        AnimState.SetAction(actionId_);
    }
    private float upHeight;
    private float startYpos;
    private bool isOver;
    private bool isFlyingStart;

    /// <summary>
    /// Flies in phases measured from startTime. Take totaltime 10, flyUpTime 2, flyDownTime 1 and
    /// buffTime 0.7. From 0 to 2 s the character climbs; from 2 to 9 s it cruises; from 9 to 9.3 s
    /// it descends; after 9.3 s it is no longer moved. Horizontal progress spreads over totaltime -
    /// flyDownTime, so the end point is reached at 9 s.
    /// </summary>
    private void UpdateFlyTransPos()
    {
        float passtime = (Time.time - startTime);
        if (passtime < flyUpTime)
        {
            float per = passtime / (totaltime - flyDownTime);
            Vector2 pos = startPos + MoveVector * per;
            if (per > 1)
            {
                if (currentJumpState == JumpingState.JumpDown)
                {
                    currentJumpState = JumpingState.jumpOver;
                    AnimState.CanUpdateJumpMove = true;
                }
                return;
            }
            Vector3 yPos = TerrainWorldManager.JumpRayCast(new Vector3(pos.x, 10.0f, pos.y));
            // The climb is linear: at 1 s of a 2 s climb with upHeight 4, y is startYpos + 2.
            float height = startYpos + passtime /flyUpTime*upHeight;
            CacheTrans.position = new Vector3(yPos.x, height, yPos.z);
            isFlyingStart = false;
        }
        else if (passtime < totaltime - flyDownTime)
        {
            if (!isFlyingStart)
            {
                ShowFlyingEffect(currentFlySwingConfig.effectFlying);
                isFlyingStart = true;
            }
            float per = passtime / (totaltime - flyDownTime);
            Vector2 pos = startPos + MoveVector * per;
            if (per > 1)
            {
                if (currentJumpState == JumpingState.JumpDown)
                {
                    currentJumpState = JumpingState.jumpOver;
                    AnimState.CanUpdateJumpMove = true;
                }
                return;
            }
            Vector3 yPos = TerrainWorldManager.JumpRayCast(new Vector3(pos.x, 10.0f, pos.y));
            // While cruising, the height is held at startYpos + upHeight regardless of the terrain
            // below.
            float height = startYpos + upHeight;
            CacheTrans.position = new Vector3(pos.x, height, pos.y);
        }
        else if (passtime < totaltime - buffTime)
        {
            if (isOver)
            {
                isOver = false;
                AnimState.SetAction(1003);
                CameraRotateController.Instance.EndRotateToFollow(float.Parse(currentFlySwingConfig.downTime));
                DeleteFlyUpEffect(currentFlySwingConfig.effectFlyUp);
                DeleteFlyingEffect(currentFlySwingConfig.effectFlying);
                ShowFlyDownEffect(currentFlySwingConfig.effectFlyDown);
            }
            // During the descent the horizontal position is kept, and only the height changes.
            float per = passtime / totaltime;

            Vector2 pos = new Vector2(CacheTrans.position.x, CacheTrans.position.z);
            if (per > 1)
            {
                if (currentJumpState == JumpingState.JumpDown)
                {
                    currentJumpState = JumpingState.jumpOver;
                    AnimState.CanUpdateJumpMove = true;
                }
                return;
            }
            Vector3 yPos = TerrainWorldManager.JumpRayCast(new Vector3(pos.x, 10.0f, pos.y));
            // The factor drops from 1 at totaltime - flyDownTime to 0 at totaltime - buffTime.
            // With the numbers above, 9.15 s gives 1 - 0.15/0.3 = 0.5, so the height is terrain
            // plus half of (startYpos + upHeight).
            float height = yPos.y + (startYpos + upHeight) 
                * (1 - (passtime - totaltime + flyDownTime) / (flyDownTime - buffTime));
            CacheTrans.position = new Vector3(yPos.x, height, yPos.z);
        }
    }

    //飞行特效表现
    private Transform GetBodyBindTransform(string name)
    {
        // Looks up a named bind point on the character model, logging and returning null when it
        // is absent.
        GameObject obj = characterGene.GetPartObject(name);
        if (obj == null)
        {
            Debug.LogError(string.Format("{0}挂点为空", name));
            return null;
        }
        return obj.transform;
    }
    private void ShowFlyEffect(string effectName, string bindName)
    {
        Transform target = GetBodyBindTransform(bindName);
        if (target != null)
        {
            GameManager.particle.PlayParticleWithName(effectName, target.transform, 0, null);
        }
    }
    /// <summary>
    /// Destroys every child of the bind point with the given name. DestroyImmediate removes the
    /// child at once, so the index is stepped back to check the child that moves into this slot.
    /// </summary>
    private void DeleteFlyEffect(string effectName, string bindName)
    {
        Transform target = GetBodyBindTransform(bindName);
        if (target == null)
        {
            return;
        }
        for (int i = 0; i < target.transform.childCount; i++)
        {
            if (target.transform.GetChild(i).name == effectName)
            {
                UnityEngine.Object.DestroyImmediate(target.transform.GetChild(i).gameObject);
                i--;
            }
        }
    }
    private void ShowFlyHandEffect(string effectName)
    {
    }
    public void DeleteFlyHandEffect(string effectName)
    {
    }
    private void ShowFlyUpEffect(string effectName)
    {
        ShowFlyEffect(effectName, "effect_root");
    }
    public void DeleteFlyUpEffect(string effectName)
    {
        // "(Clone)" is appended to match the name Unity gives instantiated copies of the effect.
        DeleteFlyEffect(effectName + "(Clone)", "effect_root");
    }
    private void ShowFlyingEffect(string effectName)
    {
        ShowFlyEffect(effectName, "effect_root");
    }
    public void DeleteFlyingEffect(string effectName)
    {
        DeleteFlyEffect(effectName + "(Clone)", "effect_root");
    }
    private void ShowFlyDownEffect(string effectName)
    {
        ShowFlyEffect(effectName, "effect_root");
    }
    public void DeleteFlyDownEffect(string effectName)
    {
        DeleteFlyEffect(effectName + "(Clone)", "effect_root");
    }
}
