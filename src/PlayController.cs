/*
 * Controls the locally owned main character. Joystick events are rotated into camera-relative
 * steps; each step moves the body locally and sends throttled move messages, and releasing the
 * stick sends a stop message and resets the animation. Spawn runs a coroutine that waits for the
 * character model to be built and attaches it under this object. It then registers the controller
 * with PlayerManager and requests player detail and skill info from the server. A mission-driven
 * dragon flight parents the character to a mount and swaps the mount's animator controller;
 * mountFlyEnd restores these, then plays a short buffered move before starting the auto mission.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Awake stores the single live instance that Instance returns, and OnDestroy clears it. Instance
/// is therefore null before Awake and after destruction.
/// </summary>
public class PlayController : MovCharacterController
{
    public ETCJoystick Joystick;
    public Camera cameraCurrent;
    public static uint Pk_State = 0;

    void Awake()
    {
        ObType = ObjectType.MajorCharacter;
        _instance = this;
        // When no camera is assigned in the inspector, it falls back to Camera.main with a
        // warning.
        if (cameraCurrent == null)
        {
            Debug.LogWarning("cameraCurrent is null");
            cameraCurrent = Camera.main;
        }
    }

    public static PlayController Instance
    {
        get { return _instance; }
    }

    void Start()
    {
        // Each subscription here has a matching removal in OnDestroy. The static EasyTouch events
        // would otherwise keep holding handlers of a destroyed instance.
        Joystick.onTouchStart.AddListener(On_JoystickStart);
        Joystick.onMoveStart.AddListener(On_JoystickMoveStart);
        Joystick.onMove.AddListener(On_JoystickMove);
        EasyTouch.On_OverUIElement += On_TouchUI;
        EasyTouch.On_UIElementTouchUp += On_TouchUIUp;
        Joystick.onMoveEnd.AddListener(On_JoystickMoveEnd);//结束移动
        Joystick.onTouchUp.AddListener(On_JoystickTouchUp);
    }

    /// <summary>
    /// A touch over a UI element deactivates the joystick so UI taps do not steer the character;
    /// On_TouchUIUp reactivates it.
    /// </summary>
    private void On_TouchUI(Gesture gesture)
    {
        Joystick.activated = false;
    }

    private void On_TouchUIUp(Gesture gesture)
    {
        Joystick.activated = true;
    }

    void On_JoystickStart()
    {
        if (GUIManager.MainGUIPanel!= null)
            GUIManager.MainGUIPanel.SetFsvJoyState(false);
    }

    /// <summary>
    /// Starting manual movement cancels automatic combat targeting, follow mode, the tutorial head
    /// icon, the other-player head and the click marker.
    /// </summary>
    void On_JoystickMoveStart()
    {
        if (!this.IsValid())
        {
            return;
        }
        components.skillmgr.StopLockEnemyAI();
        components.skillmgr.target = null;
        components.skillmgr.ClickTarget = null;
        RemotePlayerManager.Instance.SetFollowTarget(0);
        GUIManager.MainGUIPanel.QuXiaoGenSui();
        LuaBindingManager.CallLuaFunction("Pad_MainUI.TutorialSetHeadIcon", new object[] {false});
        GUIManager.MainGUIPanel.ShowOtherPlayerHead(false);
        PlayerManager.Instance.HideClickSign();
    }

    public static bool bJoystickWorkFlag = false;
    /// <summary>
    /// Shared flag set on every move event and cleared on touch up. It is also cleared at the end
    /// of On_JoystickMoveEnd, but only when that method passes its early returns.
    /// </summary>
    public static bool IsJoyStickMoving = false;

    void On_JoystickMove(Vector2 vec_move)
    {
        // Set before the validity check, so the flag reflects stick activity even when the move
        // itself is rejected.
        IsJoyStickMoving = true;
        if (!this.IsValid())
        {
            return;
        }
        // Records the real time of the latest stick input in idelTime.
        idelTime = Time.realtimeSinceStartup;
        //停止AI
        if (components.aiMgr.running)
        {
            components.aiMgr.stop();
        }
        if (!components.locomotor.isRocker)
            components.locomotor.isRocker = true;   //使用摇杆

        // While attacking, being hit or jumping, the input is dropped after the AI has already
        // been stopped and the rocker flag set.
        if (AnimState.IsInAttacking() || AnimState.IsInUnderAttack() || ObState == ObjectState.Jump)
        {
            return;
        }

        if (CameraController.Instance == null)
        {
            return;
        }

        //摇杆方向无需改变，可是相机方向却是在变化的
        float tempindex = Mathf.Deg2Rad*CameraController.Instance.CameraAngle.y;
        // Rotates the stick vector by minus the camera yaw so that stick-up means away from the
        // camera. With a yaw of 90°, stick (0,1) gives fly.x = 0·0 − 1·(−1) = 1 and fly.y = 0·(−1)
        // + 1·0 = 0, so the move points along world +x.
        Vector2 fly;
        fly.x = vec_move.x*Mathf.Cos(-tempindex) - vec_move.y*Mathf.Sin(-tempindex);
        fly.y = vec_move.x*Mathf.Sin(-tempindex) + vec_move.y*Mathf.Cos(-tempindex);
        OnMove(fly.x, fly.y);
        if (null != GUIManager.MainGUIPanel)
        {
            GUIManager.MainGUIPanel.SetFsvJoyState(false);
        }
    }

    /// <summary>
    /// 摇杆移动计算公式已改变恢复到原来的模式，最终兼容两种移动方式
    /// </summary>
    /// <param name="x"></param>
    /// <param name="z"></param>
    public void OnMove(float x, float z)
    {
        // Both the animation state and the locomotor must exist, otherwise the call does nothing.
        if (this.AnimState != null && this.components.locomotor != null)
        {
            AnimState.UpdateCurrState();
            // A zero vector stops the locomotor instead of stepping.
            if (x == 0 && z == 0)
            {
                components.locomotor.Stop();
            }
            else
            {
                // The state switches to Run and the move animation starts only on the transition,
                // not on every move event.
                if (this.ObState != ObjectState.Run)
                {
                    ObState = ObjectState.Run;
                    AnimState.PlayMoveAnim();
                }
                isJoyStick = true;
                // The step moves the body returned by GetReadyBc. A null result aborts;
                // On_JoystickMoveEnd treats that case as the character being dead.
                BaseController meMove = GetReadyBc();
                if (meMove == null)
                {
                    return;
                }
                //摇杆本来想直接赋值的，结果不通用，算法太强,现在扣回方式
                moveTargetPositon.x = meMove.CacheTrans.position.x + x;
                moveTargetPositon.y = meMove.CacheTrans.position.y;
                moveTargetPositon.z = meMove.CacheTrans.position.z + z;
                meMove.components.locomotor.SmoothRotate(moveTargetPositon);
                // The step length is deltaTime times speed along forward. For example, speed 6 and
                // deltaTime 0.02 give 0.12 units along the current facing, which may still lag the
                // stick direction while rotating.
                tempPos = meMove.CacheTrans.position + meMove.CacheTrans.forward*Time.deltaTime*
                          components.attr.characterInfo.speed;
                // Walkability is tested at the integer-truncated x,z of the next step. A blocked
                // step leaves the position unchanged but still stamps _LastMoveTime.
                if (!MapManager.Instance.IsWalkAble((int) tempPos.x, (int) tempPos.z, false))
                {
                    _LastMoveTime = APP.Instance.timer.getTimer();
                    return;
                }
                //发送移动信息
                if (Time.realtimeSinceStartup > sendMoveTime)
                {
                    if (MapManager.Instance.IsWalkAble((int) meMove.CacheTrans.position.x, (int) meMove.CacheTrans.position.z, false))
                    {
                        sendMoveTime = Time.realtimeSinceStartup + 0.3f;
                        // Passing isRocker true makes SendMoveMsg skip its own walkability test.
                        SendMoveMsg(tempPos, true);
                    }
                }
                meMove.CacheTrans.position = tempPos;
                _LastMoveTime = APP.Instance.timer.getTimer();
            }
        }
    }

    void On_JoystickMoveEnd()
    {
        // The panel's joystick state is restored before any validity check, so the UI resets even
        // for an invalid character.
        if (null != GUIManager.MainGUIPanel)
        {
            GUIManager.MainGUIPanel.SetFsvJoyState(true);
        }
        isJoyStick = false;
        //其他玩家移动过程中,不用挺下，位置由服务器控制，自动抵达目地
        if (!this.IsValid())
        {
            return;
        }
        //如果状态为跳跃状态,不调整站立动作
        if (ObState == ObjectState.Jump)
        {
            return;
        }
        //如果玩家在死亡状态，点击摇杆无效，不能原地复活
        if (GetReadyBc() == null)
        {
            return;
        }
        AnimState.PlayIdelAnim();
        //移动按钮松开标志位
        if (ObState == ObjectState.Run)
        {
            // Reports arrival to the locomotor with false, then drops from Run to Idel.
            components.locomotor._onReachPos(false);
            ObState = ObjectState.Idel;
        }
        // This is reached only after the jump and dead checks. In those cases IsJoyStickMoving
        // stays true until On_JoystickTouchUp clears it.
        IsJoyStickMoving = false;
    }

    void On_JoystickTouchUp()
    {
        IsJoyStickMoving = false;
        isJoyStick = false;
        if (components != null && components.locomotor != null)
        {
            components.locomotor.isRocker = false;
        }
        // Sends a stop message at the ready body's current position.
        if (GetReadyBc() != null && GetReadyBc().CacheTrans != null)
            SendStopMsg(GetReadyBc().CacheTrans.position);
        // Action 88 is applied unless mounted; it is the same action value mountFlyEnd uses when
        // it returns control to the player.
        if (readyState != eReadyState.Mount)
            AnimState.SetAction(88);
    }

    void Update()
    {
        // While running or attacking, the ready body is re-projected onto the terrain every frame.
        if (ObState == ObjectState.Run || ObState == ObjectState.Attack)
        {
            var reach = GetReadyBc();
            if (reach != null && reach.IsCompInitialed_get)
            {
                reach.CacheTrans.position = TerrainWorldManager.RaycastPos(reach.CacheTrans.position);
            }
            // Every 0.5 s of real time, the locomotor is signalled with _onReachPos(true).
            if (Time.realtimeSinceStartup > _reachPos)
            {
                components.locomotor._onReachPos(true);
                _reachPos = Time.realtimeSinceStartup + 0.5f;
            }
        }
        //瞬移
        cross_process();
        FlyProgress();
        if (components != null && components.attr != null && components.attr.mBaseAttrib != null &&
            components.attr.mBaseAttrib._selfStates.Count > 0)
        {
            this.UpdateStates();
        }
        if (components != null && components.attr != null && components.attr.characterInfo != null &&
            components.attr.characterInfo._blessStates.Count > 0)
        {
            this.UpdateBlessState();
        }
        // The counter advances by 1 per check against Time.time. If it starts at 0 and the first
        // check happens at Time.time 5.3, the NPC check runs on six consecutive frames until the
        // counter passes 5.3, then roughly once per second.
        if (checknpcTimer < Time.time)
        {
            checknpcTimer++;
            if (NpcManager.Instance != null)
            {
                NpcManager.Instance.CheckSapwnNpc();
            }
        }
    }

    /// <summary>
    /// Real-time deadline for the next _onReachPos(true) pulse in Update.
    /// </summary>
    float _reachPos = 0;
    /// <summary>
    /// Next-step position computed in OnMove, shared between the walkability check, the move
    /// message and the final assignment.
    /// </summary>
    Vector3 tempPos;

    void OnDestroy()
    {
        Joystick.onTouchStart.RemoveListener(On_JoystickStart);
        Joystick.onMoveStart.RemoveListener(On_JoystickMoveStart);
        Joystick.onMove.RemoveListener(On_JoystickMove);
        EasyTouch.On_OverUIElement -= On_TouchUI;
        EasyTouch.On_UIElementTouchUp -= On_TouchUIUp;
        Joystick.onMoveEnd.RemoveListener(On_JoystickMoveEnd);	//结束移动
        Joystick.onTouchUp.RemoveListener(On_JoystickTouchUp);
        // Clears the static instance, so Instance returns null after destruction.
        _instance = null;
        if (characterGene != null)
        {
            // Releases the built character model so that a later Spawn creates a fresh one.
            characterGene.DestroyCha();
            characterGene = null;
        }
    }

    //回城/原地归来
    public void SendRespawnMessage(uint param1, int type)
    {
        // Only builds and sends the request; no local state changes here.
        NetSocket.Request.c2s_respawn req = new NetSocket.Request.c2s_respawn();
        req.itmtp = param1;
        req.type = type;
        NetworkManager.ClientHandle.Send(req);
    }

    /// <summary>
    /// Earliest real time at which OnMove may send the next move message; at 0 the first move sends
    /// immediately.
    /// </summary>
    float sendMoveTime = 0f;


    public void Spawn(RoleInfo info)
    {
        // The work runs as a coroutine because building the model spans several frames.
        StartCoroutine(_Spawn(info));
    }

    public IEnumerator _Spawn(RoleInfo info)
    {
        yield return null;
        // The model is built only when none exists yet, and completion is polled once per frame
        // through isDone.
        if (characterGene == null)
        {
            characterGene = new CharacterGene(ObjectType.MajorCharacter);
            characterGene.Create(info.carr, (int)info.sex, false);
            while (!characterGene.isDone)
            {
                yield return null;
            }
        }
        yield return null;

        IID = info.iid;
        isModelSpawnedOver = true;
        // MainObject and CacheTrans are set here, before anything below positions, tags or
        // registers the object.
        Transform character = characterGene.characterRoot.transform;
        GUID = BaseController.GetGUID();
        MainObject = gameObject;
        CacheTrans = MainObject.transform;
        CoreModel = characterGene.normalRoot;
        character.parent = transform;
        character.localPosition = Vector3.zero;
        character.localEulerAngles = Vector3.zero;
        // Server coordinates are converted by APP.GetGamePos, and the height comes from a terrain
        // raycast starting at y 0.
        MainObject.transform.position = TerrainWorldManager.RaycastPos(new Vector3(APP.GetGamePos(info.pos).x, 0f, APP.GetGamePos(info.pos).z));
        CameraController.Instance.InitialCamerapos();

        // The Player layer and tag are applied to the root and all its children.
        MainObject.layer = LayerMask.NameToLayer("Player");
        NGUITools.SetChildLayer(MainObject.transform, LayerMask.NameToLayer("Player"));
        MainObject.tag = "Player";
        APP.SetChildTag(MainObject.transform, "Player");

        // The rigidbody is fully frozen and gravity is off, so physics does not move or rotate the
        // character; movement comes from transform writes.
        Rigidbody body = MainObject.AddComponent<Rigidbody>();
        body.constraints = RigidbodyConstraints.FreezeAll;
        body.useGravity = false;

        // The model's NGUI child node, if present, is hidden.
        Transform nguiNode = character.FindChild("NGUI");
        if (nguiNode != null)
        {
            nguiNode.gameObject.SetActive(false);
        }
        // A missing normalRoot is only logged; spawning continues with a null CoreModel.
        if (characterGene.normalRoot == null)
        {
            Debug.LogError("character model doesn't have normal component.");
        }

        // Registers the controller with PlayerManager and in Recipients keyed by IID. The
        // attributes are built from info here, before ModelReadyInit and WhenSpawned, which read
        // them.
        IsInitial = true;
        PlayerManager.Instance.PlayerController = this;
        PlayerManager.Instance.Recipients[IID] = this;
        components.attr = new Nordarix.AttributeInfo(this);
        components.attr.SetPlayerAttribValue(info);
        components.aiMgr = MainObject.AddComponent<AImgr>();
        components.aiMgr.SetInst(this);
        ModelReadyInit(false);
        // The shadow transform is assigned inside the callback, so it can still be null right
        // after this line.
        SkillManager.CreateShadow(CoreModel, 1f, go => { shadow = go.transform; });

        PlayerManager.Instance.AddHeadHudText(GUID, CacheTrans);
        PlayerManager.Instance.InitialHudtext(this);
        PlayerManager.Instance.mission.setMissions(0);

        if (GUIManager.headsDisplay)
        {
            // The head display entry, clan info request, VIP name and noble name are set up only
            // when headsDisplay exists.
            mHeadInfoIndex = GUIManager.headsDisplay.AddHeadInfo(CoreModel, (int)ObType, info.name, info.camp, false, -1, 0, null, null, null, 0);
            if (PlayerManager.characterInfo.clanid > 0)
            {
                GameDataManager.clanData.GetSelfInfo();
            }
            PlayerManager.Instance.SetVipName(this, info.vip, !info.isVip);
            PlayerManager.Instance.SetnNobName(this, (int)info.noblv, (int)info.camp, info.nobshow);
            GUIManager.headsDisplay.UpdateHeadDisplay(this, false, 0);
        }

        WhenSpawned();
        AnimState.PlayIdelAnim();

        // Waits for the main GUI panel and the skill-use controller before requesting skill info.
        while (GUIManager.MainGUIPanel == null || PlayerSkillUseController.Instance == null)
        {
            yield return null;
        }
        AskSkillInfo();
    }

    private void WhenSpawned()
    {
        if (components != null && components.attr != null && components.attr.mBaseAttrib != null)
        {
            components.attr.mBaseAttrib.UpdateStateEffect();
        }
        characterGene.characterRoot.SetActive(true);
        // AskPlayInfo reads the cid from components.attr, so it depends on the attributes created
        // earlier in _Spawn.
        AskPlayInfo();
        MainObject.transform.position = TerrainWorldManager.RaycastPos(MainObject.transform.position);
        PlayerManager.Instance.AddWaitingState(this);
        UpdateEduShow();
        if (GameManager.objectCacheMgr != null)
        {
            // Camp 0 caches skill effects as camp 1; every other camp uses its own value.
            if (PlayerManager.characterInfo.camp == 0)
            {
                GameManager.objectCacheMgr.CachePlayerSkillEffect(PlayerManager.characterInfo.carr, 1, 1);
            }
            else
            {
                GameManager.objectCacheMgr.CachePlayerSkillEffect(PlayerManager.characterInfo.carr, (int)PlayerManager.characterInfo.camp, 1);
            }
            if (PlayerManager.Instance != null)
            {
                PlayerManager.Instance.CachelPlayerBookSkills();
            }
        }
        if (PlayerSkillUseController.Instance != null)
        {
            PlayerSkillUseController.Instance.InitialSkillLock();
        }
    }

    private void AskSkillInfo()
    {
        NetSocket.Request.c2s_get_skill_info req = new NetSocket.Request.c2s_get_skill_info();
        NetworkManager.ClientHandle.Send(req);
    }

    private void AskPlayInfo()
    {
        NetSocket.Request.c2s_get_player_detail_info req = new NetSocket.Request.c2s_get_player_detail_info();
        req.cid = components.attr.characterInfo.cid;
        NetworkManager.ClientHandle.Send(req);
    }

    public void CheckNeedFlyMount(uint missionId)
    {
        // Ignored while a flight is already running.
        if (isMountFly)
        {
            return;
        }
        // Takes the first special mission with Type 4 and the given id. The loop breaks after that
        // entry whatever the outcome.
        foreach (SpecialMissionData data in SystemManager.database.SpecialMissionDatas)
        {
            if (data.Type != 4 || data.MissionId != missionId)
            {
                continue;
            }
            if (flyMountController == null)
            {
                // The mount is looked up by scene object name once and kept in flyMountController
                // for later flights.
                GameObject dragon = GameObject.Find("feixinglong");
                if (dragon)
                {
                    flyMountController = dragon.GetComponent<FlyMountAnimHelper>();
                }
            }
            if (flyMountController != null)
            {
                // Action 20 selects flyIndex 1 and flies only when not in the ship; Action 2
                // selects flyIndex 2 and flies only when in the ship. flyIndex is set even if the
                // ship check then returns.
                if (data.Action == 20)
                {
                    flyIndex = 1;
                    if (CheckIsInShip())
                    {
                        return;
                    }
                    GetDragonAndFly(missionId, data);
                }
                else if (data.Action == 2)
                {
                    flyIndex = 2;
                    if (!CheckIsInShip())
                    {
                        return;
                    }
                    GetDragonAndFly(missionId, data);
                }
                else
                {
                    Debug.LogError("无法识别的动画action");
                }
            }
            break;
        }
    }

    private void GetDragonAndFly(uint missionId, SpecialMissionData data)
    {
        if (components != null && components.aiMgr != null)
        {
            components.aiMgr.stop();
        }
        flyToMissionId = missionId;
        // The character is parented to the mount's horse transform and then pinned to its origin
        // below.
        CacheTrans.parent = flyMountController.horse;

        AnimationClip[] clips = flyMountController.mAnimator.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clips.Length; i++)
        {
            string endFunction = null;
            // Only clips named Take 001 and Take 002 get an end event; other clips are left
            // untouched.
            if (clips[i].name == "Take 002")
            {
                endFunction = "onFly2End";
            }
            else if (clips[i].name == "Take 001")
            {
                endFunction = "onFly1End";
            }
            if (endFunction == null)
            {
                continue;
            }
            AnimationEvent endEvent = new AnimationEvent();
            endEvent.time = clips[i].length;
            // Existing events are cleared before adding the new one, so repeated flights do not
            // accumulate duplicate end events.
            clips[i].events = null;
            endEvent.functionName = endFunction;
            clips[i].AddEvent(endEvent);
        }

        // The original controller is saved so that mountFlyEnd can put it back.
        runAnimatorCon = flyMountController.mAnimator.runtimeAnimatorController;
        // The override controller wraps the original without replacing any clips.
        AnimatorOverrideController overrideController = new AnimatorOverrideController();
        overrideController.runtimeAnimatorController = flyMountController.mAnimator.runtimeAnimatorController;
        flyMountController.mAnimator.runtimeAnimatorController = overrideController;

        AnimState.SetAction(90);
        CacheTrans.localPosition = Vector3.zero;
        CacheTrans.localEulerAngles = Vector3.zero;
        // Setting the Action parameter to the mission's action value starts the mount's flight.
        flyMountController.mAnimator.SetInteger(Const.ParamHash_Action, data.Action);
        isMountFly = true;
        // Runs after isMountFly is set, so it hides the controls and enables the flight effects
        // and music.
        HandFlyEffandAudio();
        flyMountController.flyCamera.SetActive(true);
        StartCoroutine(AdjustPosition());
    }

    /// <summary>
    /// Each frame while isMountFly is true, this pins the character to the mount's local origin and
    /// reapplies action 90. The loop ends by itself once mountFlyEnd clears the flag.
    /// </summary>
    private IEnumerator AdjustPosition()
    {
        yield return null;
        while (isMountFly)
        {
            AnimState.SetAction(90);
            CacheTrans.localPosition = Vector3.zero;
            CacheTrans.localEulerAngles = Vector3.zero;
            yield return null;
        }
    }

    private bool CheckIsInShip()
    {
        // The ship test is made from the local height relative to the current parent; below −10
        // counts as inside.
        return CacheTrans.localPosition.y < -10f;
    }

    public void mountFlyEnd()
    {
        Debug.LogError("龙飞行结束");
        // Returns the character to PlayerManager's transform and restores the saved animator
        // controller.
        CacheTrans.parent = PlayerManager.Instance.transform;
        AnimState.SetAction(88);
        flyMountController.mAnimator.runtimeAnimatorController = runAnimatorCon;
        runAnimatorCon = null;
        flyMountController.mAnimator.SetInteger(Const.ParamHash_Action, 88);
        flyMountController.flyCamera.SetActive(false);
        SendMoveMsg(CacheTrans.position, true);
        SendStopMsg(CacheTrans.position);
        isMountFly = false;
        // After the flag is cleared, this simulates a small stick push of (0.1, 0). After
        // bufferTime, BufferMove releases the stick and starts the auto mission for the flown
        // mission.
        On_JoystickMove(bufferLength);
        Invoke("BufferMove", bufferTime);
        // With isMountFly now false, this restores the controls, shows the idle effects and hides
        // the flight effects.
        HandFlyEffandAudio();
        // Reloads the current map's music in place of the flight track.
        GameManager.audioManager.LoadMapMusics((int)MapManager.Instance.currentId);
        StopCoroutine(AdjustPosition());
    }

    private void BufferMove()
    {
        On_JoystickTouchUp();
        PlayerManager.Instance.mission.AutoMis(flyToMissionId);
    }

    private void HandFlyEffandAudio()
    {
        if (GUIManager.Instance != null)
        {
            if (isMountFly)
            {
                // The controls are moved far off-screen rather than disabled, and the joystick is
                // released.
                GUIManager.Instance.controlmanager.transform.localPosition = new Vector3(-9999f, 0f, 0f);
                if (ETCJoystick.Instance != null)
                {
                    ETCJoystick.Instance.PointUp();
                }
            }
            else
            {
                GUIManager.Instance.controlmanager.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
        }

        if (flyMountController.idleEff != null)
        {
            foreach (GameObject eff in flyMountController.idleEff)
            {
                if (eff != null)
                {
                    eff.SetActive(!isMountFly);
                }
            }
        }

        GameObject[] flyEffects = null;
        // flyIndex selects the flight effect set and music track; any other value leaves
        // flyEffects null and changes nothing here.
        switch (flyIndex)
        {
            case 1:
                flyEffects = flyMountController.fly1Eff;
                if (isMountFly)
                {
                    GameManager.audioManager.LoadMapMusics(10000);
                }
                break;
            case 2:
                if (isMountFly)
                {
                    GameManager.audioManager.LoadMapMusics(10001);
                }
                flyEffects = flyMountController.fly2Eff;
                break;
        }
        if (flyEffects != null)
        {
            foreach (GameObject eff in flyEffects)
            {
                if (eff != null)
                {
                    eff.SetActive(isMountFly);
                }
            }
        }
    }

    public bool SendMoveMsg(Vector3 targetPos, bool isRocker = false, bool endMove = false, bool isSkillMove = false)
    {
        // No move messages are sent while flying; the method returns false.
        if (isMountFly)
        {
            return false;
        }
        // The walkability test applies only to plain moves; rocker, skill and end moves bypass it.
        // endMove only affects this gate and is not sent.
        if (MapManager.Instance.IsWalkAble((int)targetPos.x, (int)targetPos.z, true) || isRocker || isSkillMove || endMove)
        {
            NetSocket.Request.c2s_move req = new NetSocket.Request.c2s_move();
            // World x and z are scaled by 100 and cast to uint, so x = 12.345 is sent as 1234. The
            // world z value goes into the y fields.
            req.frm_x = (uint)(GetReadyBc().CacheTrans.position.x * 100f);
            req.frm_y = (uint)(GetReadyBc().CacheTrans.position.z * 100f);
            req.to_x = (uint)(targetPos.x * 100f);
            req.to_y = (uint)(targetPos.z * 100f);
            req.start_tm = (uint)NetSocket.Connection.cur_server_ms_tm;
            req.is_rocker = isRocker;
            req.is_skill_move = isSkillMove;
            NetworkManager.ClientHandle.Send(req);
            return true;
        }
        return false;
    }

    public void HandleCastSkill(uint frm_iid, uint to_iid, uint skillid, int hp, msg_jump jump, msg_fly fly, msg_telep telep, uint targetx = 0, uint targety = 0)
    {
        // Only casts by this character with a nonzero skill id are handled.
        if (IID != frm_iid || components == null || skillid == 0)
        {
            return;
        }
        SkillTemplate skill = SystemManager.database.GetSkill((int)skillid);
        if (skill == null)
        {
            return;
        }

        // A zero target id means a ground-targeted attack using targetx and targety.
        if (to_iid == 0)
        {
            components.skillmgr.AttackTarget(null, skill, jump, fly, telep, targetx, targety);
        }
        else
        {
            // The target is looked up among remote players, then monsters, then self, and a later
            // match overwrites an earlier one. No AttackTarget call is made on this branch; the
            // target is used only for the jump shift.
            BaseController target = null;
            if (RemotePlayerManager.Instance.RemotePlayerControllers.ContainsKey(to_iid))
            {
                target = RemotePlayerManager.Instance.RemotePlayerControllers[to_iid];
            }
            if (MonsterManager.Instance.MonsterControllers.ContainsKey(to_iid))
            {
                target = MonsterManager.Instance.MonsterControllers[to_iid];
            }
            if (IID == to_iid)
            {
                target = this;
            }
            if (target != null && jump != null)
            {
                if (PlayerManager.characterInfo.carr == 1 || PlayerManager.characterInfo.carr == 2)
                {
                    // The jump destination is converted from hundredths, so to_x 2550 becomes
                    // 25.5, and the current height is kept. tm is in milliseconds, so 400 becomes
                    // 0.4 s.
                    Vector3 jumpPos = new Vector3(jump.to_x / 100f, Instance.GetReadyBc().CacheTrans.position.y, jump.to_y / 100f);
                    float jumpTime = jump.tm / 1000f;
                    // When the shift ends, the character turns to face the target horizontally and
                    // the animation speed is reset to 1.
                    Instance.AnimState.StartShiftAttack(jumpPos, jumpTime, PlayerManager.characterInfo.carr, () =>
                    {
                        if (target != null && target.MainObject != null)
                        {
                            Transform self = Instance.MainObject.transform;
                            Vector3 targetPos = target.MainObject.transform.position;
                            self.LookAt(new Vector3(targetPos.x, self.position.y, targetPos.z));
                            Instance.AnimState.SetAnimSpeed(1f);
                        }
                    });
                }
            }
        }

        if (SystemManager.database.playerFightSkill.ContainsKey((int)skillid))
        {
            SkillManager.ShakeCamera(SystemManager.database.playerFightSkill[(int)skillid].ShakeType);
        }
        // A skill matched by its exact name shows a fixed popup message.
        if (skill.skillName == "愤怒技能")
        {
            UIToolTipManager.Instance.ShowPopTipMessage("[분노 사용] 공격 + 20%, 방어 + 20%", PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
        }
    }

    public void CorrectPos(uint iid, uint to_x, uint to_y, uint face)
    {
        if (IID == iid)
        {
            // Server correction: stops the locomotor and snaps the ready body to to_x/100,
            // to_y/100, keeping the current height.
            components.locomotor.Stop();
            GetReadyBc().CacheTrans.position = new Vector3(to_x / 100f, GetReadyBc().CacheTrans.position.y, to_y / 100f);
        }
    }

    public void UpdateBlessState()
    {
        if (components == null || components.attr == null || components.attr.characterInfo == null)
        {
            return;
        }
        var blessStates = components.attr.characterInfo._blessStates;
        if (blessStates.Count <= 0)
        {
            return;
        }
        bool changed = false;
        for (int i = 0; i < blessStates.Count; i++)
        {
            // Server time divided by 1000 is compared with each state's end_tm.
            long now = NetSocket.Connection.cur_server_tm / 1000L;
            if (now > blessStates[i].end_tm)
            {
                blessStates.RemoveAt(i);
                changed = true;
            }
        }
        // The panel is refreshed only when at least one state was removed.
        if (changed && GUIManager.MainGUIPanel != null)
        {
            GUIManager.MainGUIPanel.refreshStateTileInfo();
        }
    }


    /// <summary>
    /// Timer value stamped on every stick step, including blocked ones.
    /// </summary>
    private float _LastMoveTime = 0;

    static PlayController _instance;

    /// <summary>
    /// Aim point rebuilt in every OnMove call for SmoothRotate.
    /// </summary>
    Vector3 moveTargetPositon;
    /// <summary>
    /// Time.time threshold for the next NPC spawn check, advanced by 1 each time it passes.
    /// </summary>
    float checknpcTimer;

    private FlyMountAnimHelper flyMountController;
    private uint flyToMissionId;
    private int flyIndex;
    private RuntimeAnimatorController runAnimatorCon;
    private bool incity = true;
    /// <summary>
    /// Stick vector used for the short move after landing, which lasts bufferTime seconds before
    /// BufferMove releases it.
    /// </summary>
    private Vector2 bufferLength = new Vector2(0.1f, 0f);
    private float bufferTime = 0.3f;
}
