/*
 * Drives one character's Animator from game code and feeds the Animator's state back into the
 * owning BaseController. SetController must run first, because Update and most methods dereference
 * controller and animator. Gameplay asks for motions by writing Animator parameters, mainly the
 * integer Action through SetAction, plus speed, status and death flags. Each frame Update polls
 * layer 0 in a fixed order: UpdateCurrState sets Action back to -1 once a new state is reached,
 * TriggerStateEvent turns state entries and exits into ObState changes, and the run-effect check
 * toggles particles. Coroutines handle teleport strikes and hit knockback, frame timers schedule
 * idle variants and remounting, and OnAnimatorMove applies root motion only onto walkable,
 * unblocked ground.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Mogo.Util;

namespace Nordarix
{
    /// <summary>
    /// 动画类
    /// <remarks>
    /// 1.角色动作和状态管理
    /// 2.动画事件
    /// </remarks>
    /// </summary>
    public class AnimStateHelper : MonoBehaviour
    {
        /// <summary>
        /// 状态对应的名字ID
        /// </summary>
        class StateNameIndex
        {
            /// <summary>
            /// Each value is an index into InStateFlags, which has 20 slots, so any new index must
            /// stay below 20. The slots between 6 and 10 are unused.
            /// </summary>
            public static readonly int Idle = 0;
            public static readonly int Born = 1;
            public static readonly int Death = 2;
            public static readonly int UnderAttack = 3;
            public static readonly int RunForward = 4;
            public static readonly int Attack = 5;
            public static readonly int knockdown = 6;
            public static readonly int Idle1 = 10;
            public static readonly int Stun = 11;
            public static readonly int Push = 12;
        }

        /// <summary>
        /// Length of one capture run. CaptureAnimIE spaces its snapshots captureTotalTime / count
        /// seconds apart.
        /// </summary>
        private float captureTotalTime;
        /// <summary>
        /// Raised once per CaptureAnim, so each baked mesh gets a distinct name.
        /// </summary>
        private int index;
        /// <summary>
        /// Set only by SetController, for major or remote characters whose first child
        /// SkinnedMeshRenderer is enabled. CaptureAnim bakes from it.
        /// </summary>
        private SkinnedMeshRenderer m_skinnedMeshRenderer;
        /// <summary>
        /// Shared by PlayHittedSkill and the BackShift coroutine. A second hit overwrites these
        /// fields while an earlier BackShift may still be reading them every frame.
        /// </summary>
        private Vector3 backShiftDir;
        private float backShiftSpeed = 2f;
        /// <summary>
        /// Knockback duration, computed as distance / backShiftSpeed. For example, a target 4 units
        /// away at speed 20 gives 0.2 s.
        /// </summary>
        private float BackShiftTime;
        public Animator animator;
        public BaseController controller;
        /// <summary>
        /// Fake-death flag. Only a MajorCharacter ever sets it, through EnterFakeDie.
        /// PlayFunnyIdle1 skips the idle variant while it is true.
        /// </summary>
        private bool IsDeadAction;
        private float hitTime;
        public Transform addon_lefthand;
        public Transform addon_lefthand_back;
        public Transform addon_lefthand_child;
        public int LastAnimatorStateNameHash;
        public bool changeSkillButtonGray;
        /// <summary>
        /// FrameTimerHeap ids. A value of 0 means nothing is pending, and the code writes 0 back
        /// after DelTimer or once a timer has fired. That keeps a spent id from being deleted
        /// later.
        /// </summary>
        private uint funnyIdleTimer;
        private uint riderMountTimer;
        /// <summary>
        /// Set to true by PlayMoveAnim when a grouped move action is chosen.
        /// </summary>
        private bool InstateMove;
        /// <summary>
        /// Animator parameter name that OnDead passes as a string. The other parameters use the
        /// precomputed hashes in Const.
        /// </summary>
        private static readonly string ActionCMD = "ActionCMD";
        /// <summary>
        /// Last hash UpdateCurrState acted on. It can be an AnyState transition name hash or a
        /// state full-path hash. Comparing against it makes ActChange run once per change rather
        /// than once per frame.
        /// </summary>
        private int preStateHashId;
        /// <summary>
        /// Full-path hash of the attack state last reported to CheckAttackAnimator.
        /// </summary>
        private int cacheAttackNameHash;
        private int cacheTurnedStateNameHash;
        public Vector3 underAttackSrcDir;
        /// <summary>
        /// Last value written through SetAction. It is not updated when SetAction returns early
        /// because the animator is missing or disabled.
        /// </summary>
        private int currentActionId = -1;
        /// <summary>
        /// One flag per StateNameIndex slot. A flag is true while TriggerStateEvent considers the
        /// Animator to be inside that state. The flags make EnterAnimatorState and
        /// ExitAnimatorState fire once per stay, and IsInUnderAttack reads two of them before
        /// paying for Animator queries.
        /// </summary>
        private bool[] InStateFlags = new bool[20];
        /// <summary>
        /// Position before root motion is added. OnAnimatorMove restores it when the moved-to cell
        /// is not walkable.
        /// </summary>
        private Vector3 moveTempPos;
        /// <summary>
        /// Size of the rectangle CheckCanAnimatorMove searches for blockers. AnimMoveWidth is also
        /// the distance limit when a specific controller is checked.
        /// </summary>
        public float AnimMoveHeigh = 4f;
        public float AnimMoveWidth = 2f;

        /// <summary>
        /// Root-motion gate, exposed through CanAnimatorMove. CanUpdateJumpMove gates the jump
        /// branch of OnAnimatorMove separately, and the jump branch runs before this gate is read.
        /// </summary>
        private bool _canAnimatorMove = true;
        public bool CanUpdateJumpMove = true;
        /// <summary>
        /// Handle of the pending DelayAction coroutine. Keeping it lets a new DelayAction call
        /// cancel the previous one, so at most one is pending.
        /// </summary>
        private Coroutine delayActionCoroutine;

        /// <summary>
        /// Coroutines are stopped before the references are cleared. ShiftToEnemy, BackShift and
        /// CaptureAnimIE would otherwise keep touching the controller on later frames.
        /// </summary>
        private void OnDestroy()
        {
            StopAllCoroutines();
            controller = null;
            animator = null;
            addon_lefthand = null;
            addon_lefthand_back = null;
            addon_lefthand_child = null;
        }

        /// <summary>
        /// Stops every running shift, knockback, capture and delayed-action coroutine so none keeps
        /// moving the character after the map changes. It then requests the idle action and zero
        /// move speed.
        /// </summary>
        public void OnChangeMapState()
        {
            StopAllCoroutines();
            SetAction((int)eActionState.eIdleExbp);
            PlayIdelAnim();
        }

        #region 瞬移攻击

        /// <summary>
        /// 瞬移攻击
        /// </summary>
        /// <param name="targetPos">目标位置</param>
        /// <param name="totaltime">过程时间</param>
        /// <param name="carry">携带类型动作</param>
        public void StartShiftAttack(Vector3 targetPos, float totaltime, int carry,Action ac = null)
        {
            //朝向目标，播放瞬移动画
            controller.MainObject.transform.LookAt(targetPos);

            // Carry 1 and 2 select an effect id. Carry 3 and 4 only log an error, and any other
            // value falls through silently. In those cases skillId stays 0 and is still passed on.
            int skillId = 0;

            switch (carry)
            {
                case 1:
                    skillId = 10001;
                    break;
                case 2:
                    skillId = 10002;
                    break;
                case 3:
                    Debug.LogError("暂无瞬移特效");
                    break;
                case 4:
                    Debug.LogError("暂无瞬移特效");
                    break;

            }

            // The effect plays even on an inactive object. Only the movement is guarded, because
            // Unity refuses to start a coroutine on an inactive GameObject.
            SkillManager.PlaySkillEffect(controller, skillId); //特效

            if (gameObject.activeInHierarchy)
            {
                // LookAt above turns MainObject, but ShiftToEnemy moves the transform taken from
                // controller.GetReadyBc().
                StartCoroutine(ShiftToEnemy(targetPos, totaltime, ac));
            }

        }

        /// <summary>
        /// 瞬移到目标位置
        /// </summary>
        /// <param name="targetPos"></param>
        /// <param name="totaltime"></param>
        /// <param name="ac"></param>
        public void StartShiftDie(Vector3 targetPos, float totaltime, Action ac = null)
        {

            // Same movement as StartShiftAttack, but without turning to face the target and
            // without an effect.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(ShiftToEnemy(targetPos, totaltime, ac));
            }

        }

        /// <summary>
        /// 协程 瞬移向目标    带动画 带时间
        /// </summary>
        /// <param name="targetPos"></param>
        /// <param name="totaltime"></param>
        /// <param name="ac"></param>
        IEnumerator ShiftToEnemy(Vector3 targetPos, float totaltime, Action ac)
        {
            // Moves at constant velocity: the offset divided by totaltime, applied per frame with
            // deltaTime. For example, a target 6 units away with totaltime 0.3 gives 20 units per
            // second. Once the summed frame time exceeds totaltime, the transform snaps exactly
            // onto targetPos and ac runs once.
            float passtime = 0f;
            float maxtime = Time.time + totaltime;

            Transform trans = controller.GetReadyBc().CacheTrans.transform;
            // Velocity per second, so totaltime must be greater than zero.
            Vector3 shiftVector = (targetPos - trans.position) / totaltime;
            while (maxtime > Time.time)
            {
                passtime += Time.deltaTime;
                if (passtime > totaltime)
                {
                    //到达边界
                    trans.transform.position = targetPos;
                    if (null != ac)
                    {
                        ac();
                    }
                    yield break;
                }
                trans.transform.Translate(shiftVector * Time.deltaTime, Space.World);
                yield return null;
            }
         }

        #endregion

        #region 点击屏幕采样

        public void StartCaptureAnim(int count)
        {
            // The end time is fixed at the moment of the call. With count snapshots spread over
            // captureTotalTime, the bakes keep being taken until Time.time passes that end.
            StartCoroutine(CaptureAnimIE(count, Time.time + captureTotalTime));
        }

        IEnumerator CaptureAnimIE(int count, float timer)
        {
            // Waits one frame, so the first bake happens on the next frame rather than at the
            // moment of the call.
            yield return null;
            while (timer > Time.time)
            {
                CaptureAnim();
                // Interval example: captureTotalTime 0.6 with count 3 gives a bake every 0.2 s.
                yield return new WaitForSeconds(captureTotalTime / count);
            }
        }

        //点击屏幕动画采样
        public void CaptureAnim()
        {
            // Bakes the current skinned pose into a static mesh and shows it as a translucent
            // afterimage that removes itself. It needs m_skinnedMeshRenderer, which SetController
            // sets only for major and remote characters.
            Mesh _mesh = new Mesh();
            _mesh.name = string.Format("BakedFrame{0}", index++);
            m_skinnedMeshRenderer.BakeMesh(_mesh);

            GameObject camtImg = new GameObject("BakedFrame");
            camtImg.transform.parent = controller.CoreModel.transform;

            Vector3 camtEulerAngles = camtImg.transform.eulerAngles;
            camtEulerAngles.Set(-90f, camtImg.transform.eulerAngles.y, camtImg.transform.eulerAngles.z);

            MeshFilter meshfilter = camtImg.AddComponent<MeshFilter>();
            meshfilter.mesh = _mesh;

            // Moved under WorldManager so the afterimage stays where it was baked while the
            // character moves on. The world position and rotation are copied after this
            // reparenting.
            camtImg.transform.parent = WorldManager.Instance.transform;
            camtImg.transform.position = m_skinnedMeshRenderer.transform.position;
            camtImg.transform.rotation = m_skinnedMeshRenderer.transform.rotation;

            MeshRenderer meshrenderer = camtImg.AddComponent<MeshRenderer>();
            // The afterimage gets its own copy of the material, so the cyan, half-alpha tint on
            // _Color does not change the character's renderer.
            meshrenderer.material = UnityEngine.Object.Instantiate(m_skinnedMeshRenderer.material) as Material;
            meshrenderer.material.SetColor("_Color", new Color(0f, 1f, 1f, 0.5f));

            DelayDestroy dd = camtImg.AddComponent<DelayDestroy>();
            // Disabling before setting delayTime and enabling afterwards makes the component's
            // enable callback run again with 0.3 in place. AddComponent had already enabled it
            // once with the default value.
            dd.enabled = false;
            dd.delayTime = 0.3f;
            dd.enabled = true;

        }

        #endregion

        /// <summary>
        /// 播放受击技能骨骼移动特效
        /// </summary>
        public void PlayHittedSkill(Vector3 srcPos, Vector3 targetPos, int hitType, bool hitmove)
        {
            // Plays a hit reaction and can push the character toward targetPos. The push uses
            // backShiftSpeed, BackShiftTime and backShiftDir, which are shared with BackShift.
            if (controller == null)
            {
                return;
            }

            // Without a push, an attack animation in progress is not interrupted. With a push, the
            // hit always plays.
            if (!hitmove && IsInAttacking())
            {
                //是否打断当前攻击动作
                return;
            }

            // The hit overrides an Attack ObState only. Other states such as Stun or Knockdown are
            // left as they are.
            if (controller.ObState == ObjectState.Attack)
            {
                controller.ObState = ObjectState.Idel;
            }

            Vector3 nsrcPos = new Vector3(srcPos.x, controller.MainObject.transform.position.y, srcPos.z);
            // Non-monsters always use eUnderAttack1. Monsters pick one of three actions by
            // hitType. Any other hitType sets no action, but the push below still runs.
            if (controller.ObType != ObjectType.Monster)
            {
                SetAction((int)eActionState.eUnderAttack1);
            }
            else
            {
                switch (hitType)
                {
                    case (int)eBeatdownType.Great:
                        SetAction((int)eActionState.eUnderAttack1);
                        break;
                    case (int)eBeatdownType.Middle:
                        SetAction((int)eActionState.eUnderAttack2);
                        break;
                    case (int)eBeatdownType.Small:
                        SetAction((int)eActionState.eUnderAttack3);
                        break;
                }
            }

            if (hitmove)
            {
                //后移
                backShiftDir = (targetPos - controller.MainObject.transform.position).normalized;
                backShiftSpeed = 20f;
                BackShiftTime = (targetPos - controller.MainObject.transform.position).magnitude / backShiftSpeed;
                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(BackShift(controller.MainObject.transform, targetPos, Time.time + BackShiftTime));
                }
            }
        }
        /// <summary>
        /// Translates along backShiftDir each frame until the deadline, then snaps to targetPos.
        /// The snap removes any overshoot or shortfall left by uneven frame times.
        /// </summary>
        IEnumerator BackShift(Transform target, Vector3 targetPos, float timer)
        {
            while (timer > Time.time)
            {
                target.transform.Translate(backShiftDir*backShiftSpeed*Time.deltaTime, Space.World);
                yield return null;
            }
            target.transform.position = targetPos;
        }

        /// <summary>
        /// 设置动画剔除模式
        /// </summary>
        public void SetAnimatorCullMode(AnimatorCullingMode modeType)
        {
            animator.cullingMode = modeType;
        }

        /// <summary>
        /// 设置玩家的动作
        /// </summary>
        /// <param name="id"></param>
        public void SetAction(int id)
        {
            // Requests are silently dropped while the animator is missing or disabled. Once the
            // state machine moves, ActChange writes -1 back to Action, so a request acts only
            // once.
            if (animator == null || !animator.isActiveAndEnabled)
            {
                return;
            }
            currentActionId = id;
            animator.SetInteger(Const.ParamHash_Action, id);
        }

        /// <summary>
        /// 假死状态
        /// </summary>
        /// <param name="enter"></param>
        public void EnterFakeDie(bool enter)
        {
            // Only a MajorCharacter tracks fake death. Calls for other types change nothing.
            if (controller != null && controller.ObType == ObjectType.MajorCharacter)
            {
                if (enter)
                {
                    IsDeadAction = true;
                }
                else
                {
                    IsDeadAction = false;
                }
            }
        }

        /// <summary>
        /// 战斗外Boss出场动作
        /// </summary>
        public void BossShow()
        {
            SetAction((int)eActionState.eBirth);
        }

        /// <summary>
        /// 切换武器装备位置
        /// </summary>
        /// <param name="toBack"></param>
        public void ChangeLeftHandEquip(bool toBack)
        {
            // Looks up the two bind points from equipBindTransform only when either cached
            // reference is missing. It logs and returns if the model does not provide both.
            if (addon_lefthand_back == null || addon_lefthand == null)
            {
                addon_lefthand_back = (Transform)controller.cacheModelInfo.equipBindTransform.GetBindParent("addon_lefthand_back");
                addon_lefthand = (Transform)controller.cacheModelInfo.equipBindTransform.GetBindParent("addon_lefthand");
            }
            if (addon_lefthand_back == null || addon_lefthand == null)
            {
                Debug.LogError("model not right");
                return;
            }

            // If both bind points hold a child, the back one wins because it is checked second. If
            // neither does, the child found on an earlier call is moved again.
            if (addon_lefthand.childCount != 0)
            {
                addon_lefthand_child = addon_lefthand.GetChild(0);
            }
            if (addon_lefthand_back.childCount != 0)
            {
                addon_lefthand_child = addon_lefthand_back.GetChild(0);
            }
            if (addon_lefthand_child == null)
            {
                return;
            }
            if (!toBack)
            {
                TransferPosition(addon_lefthand_child, addon_lefthand);
            }
            else
            {
                TransferPosition(addon_lefthand_child, addon_lefthand_back);
            }
        }

        /// <summary>
        /// Reparents start under end and resets its local offset to (0, positiony, 0) with zero
        /// rotation. Both callers here use positiony 0.
        /// </summary>
        private void TransferPosition(Transform start, Transform end, float positiony = 0)
        {
            if (start == null || end == null)
            {
                return;
            }
            start.parent = end;
            start.localPosition = new Vector3(0, positiony, 0);
            start.localEulerAngles = Vector3.zero;
        }

        /// <summary>
        /// 设置玩家状态
        /// </summary>
        /// <param name="id"></param>
        public void SetStatus(int id)
        {
            // Unlike SetAction, this has no guard, so animator must be non-null.
            animator.SetInteger(Const.ParamHash_Status, id);
        }

        /// <summary>
        /// 当保留字Trigger时需要使用此方法代替
        /// </summary>
        /// <param name="name"></param>
        public void SetActionWidthName(string name, int id)
        {
            if (animator == null || !animator.isActiveAndEnabled)
            {
                return;
            }

            // Hashes the name on every call, for parameters that have no precomputed hash in
            // Const.
            animator.SetInteger(Animator.StringToHash(name), id);
        }

        public bool IsStatus(int id)
        {
            return animator.GetInteger(Const.ParamHash_Status) == id;
        }

        void OnEnable()
        {
            if (controller == null)
            {
                return;
            }

        }



        /// <summary>
        /// Must be called before Update runs. When anim is null it returns early, so the controller
        /// is stored but the culling mode and skinned renderer are left unset.
        /// </summary>
        public void SetController(BaseController bc ,Animator anim)
        {
            this.controller = bc;
            this.animator = anim;
            if (this.animator == null)
            {
                return;
            }
            if (this.controller.ObType == ObjectType.MajorCharacter || this.controller.ObType == ObjectType.RemoteCharacter)
            {
                // GetComponentInChildren returns the first renderer found. It is kept only if
                // enabled, which is what CaptureAnim later bakes from.
                SkinnedMeshRenderer tmp = controller.CoreModel.transform.GetComponentInChildren<SkinnedMeshRenderer>();
                if (tmp.enabled)
                {
                    m_skinnedMeshRenderer = tmp;
                }
            }
            // AlwaysAnimate keeps the state machine advancing off-screen, so the per-frame state
            // polling and root motion still progress when the character is not visible.
            SetAnimatorCullMode(AnimatorCullingMode.AlwaysAnimate);
        }

        public void SetMoveSpeed(float speed)
        {
            if (animator == null || !animator.isActiveAndEnabled)
            {
                return;
            }

            animator.SetFloat(Const.ParamHash_Speed, speed);
            if (controller != null)
            {
                // For major and remote characters, the wing animator is given the same speed so
                // the wings stay in step with the body.
                if (controller.ObType == ObjectType.MajorCharacter || controller.ObType == ObjectType.RemoteCharacter)
                {
                    if (controller.IsValid() && controller.components.equipModelMgr.wingAnimator != null)
                    {
                        controller.components.equipModelMgr.wingAnimator.SetFloat(Const.ParamHash_Speed, speed);
                    }
                }
            }
            // Either branch resets playback speed to 1, so any SetMoveSpeed call also undoes a
            // Pause.
            if (speed <= 0.00001f)
            {
                SetAnimSpeed(1f);
            }
            else
            {
                SetAnimSpeed(1f); //移动则正常速度
            }
        }
        //第一个idle进入第二个idle过渡过程，取消Idle1
        public void RemoveIdleStateTimer()
        {
            // Cancels both the idle-variant timer and the remount timer, writing 0 back so later
            // checks see that nothing is pending.
            if (funnyIdleTimer != 0) { FrameTimerHeap.DelTimer(funnyIdleTimer); funnyIdleTimer = 0; }
            if (riderMountTimer != 0) { FrameTimerHeap.DelTimer(riderMountTimer); riderMountTimer = 0; }
        }

        /// <summary>
        /// 播放默认Idel动画
        /// </summary>
        public void PlayIdelAnim()
        {

            // What idle means depends on readyState. The Fast, Fly and Swimming cases do nothing.
            if (controller == null)
            {
                return;
            }
            if(controller.ObType == ObjectType.MajorCharacter)
            {
                DirParticleShow.Instance.Hide();
            }
            switch (controller.readyState)
            {
                case eReadyState.Normal:
                case eReadyState.HideMount:
                    SetMoveSpeed(0);

                    if (controller.ObType == ObjectType.MajorCharacter || controller.ObType == ObjectType.RemoteCharacter)
                    {

                        // Any pending timer is deleted and replaced, so only one idle-variant
                        // timer exists per character. The delay is drawn from 6000 to 7999,
                        // because Random.Range's integer upper bound is exclusive.
                        if (funnyIdleTimer != 0) { FrameTimerHeap.DelTimer(funnyIdleTimer); funnyIdleTimer = 0; }
                        if (funnyIdleTimer == 0)
                        {
                            funnyIdleTimer = FrameTimerHeap.AddTimer((uint)UnityEngine.Random.Range(6000, 8000), 0, delegate ()
                            {
                                PlayFunnyIdle1();
                            });
                        }

                        if (controller.readyState == eReadyState.HideMount)
                        {
                            if (riderMountTimer != 0) { FrameTimerHeap.DelTimer(riderMountTimer); riderMountTimer = 0; }
                            // Before calling ShowMount, the callback clears its id and checks that
                            // readyState is still HideMount, because the state may have changed
                            // during the wait.
                            riderMountTimer = FrameTimerHeap.AddTimer(10000 * 2, 0, delegate ()
                            {
                                riderMountTimer = 0;
                                if (controller != null && controller.readyState == eReadyState.HideMount)
                                {
                                    controller.ShowMount();
                                }
                            });
                        }
                    }
                    break;
                case eReadyState.HugNpc:
                    SetMoveSpeed(0);
                    break;
                case eReadyState.Mount:
                    // While mounted, both the ready controller and this one receive zero speed, so
                    // rider and mount stop together.
                    BaseController readBc = controller.GetReadyBc();
                    if (readBc != null)
                    {
                        readBc.AnimState.SetMoveSpeed(0);
                    }
                    SetMoveSpeed(0);
                    break;
                case eReadyState.Fast:
                    break;
                case eReadyState.Fly:
                    break;
                case eReadyState.Swimming:
                    break;
            }
        }


        /// <summary>
        /// 切换跑步动画
        /// </summary>
        public void PlayMoveAnim()
        {
            if (controller == null)
            {
                return;
            }
            if(controller.ObType == ObjectType.MajorCharacter)
            {
                // The major character's direction particles are shown while moving and hidden
                // again in PlayIdelAnim.
                DirParticleShow.Instance.Show(Vector3.zero);
            }
            switch (controller.readyState)
            {
                case eReadyState.Normal:
                case eReadyState.HideMount:
                    // The group string "a11" maps to eMoveStateA1 and "a13" to eMoveStateA2. Any
                    // other group logs an error and sets no action, but the move speed is still
                    // set to 1 below.
                    if (controller.IsMvaction())
                    {
                        string groupState = controller.GetStateMvaction();
                        switch (groupState)
                        {
                            case "a11":
                                SetAction((int)eActionState.eMoveStateA1); InstateMove = true;
                                break;
                            case "a13":
                                SetAction((int)eActionState.eMoveStateA2); InstateMove = true;
                                break;
                            default:
                                Debug.LogError("state move action =" + groupState);
                                break;
                        }
                    }
                    else
                    {
                        SetAction((int)eActionState.eIdleExbp);
                    }
                    SetMoveSpeed(1);
                    break;
                case eReadyState.HugNpc:
                    SetAction((int)eActionState.eHugRun);
                    SetMoveSpeed(1);
                    break;
                case eReadyState.Mount:
                    BaseController readBc = controller.GetReadyBc();
                    if (readBc != null)
                    {
                        readBc.AnimState.SetMoveSpeed(1);
                    }
                    SetMoveSpeed(1);
                    break;
                case eReadyState.Fast:
                    break;
                case eReadyState.Fly:
                    break;
                case eReadyState.Swimming:
                    break;
            }
        }

        //打断攻击动作，重置动作使其回到主状态(取消动作树)
        public void InterruptAttackAnimation()
        {
            // UnderAttack, KnockOut and OnDead call this before setting their own parameters.
            animator.SetBool(Const.ParamHash_Interrupt, true);
        }

        /// <summary>
        /// 在播放被击动画被连技、被击退打断使播放起身动画时禁止攻击
        /// </summary>
        /// <returns></returns>
        public bool IsGetUping()
        {
            // Compares the short name hash, not the full path, against the two get-up hashes. It
            // has no animator guard.
            AnimatorStateInfo currInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (currInfo.nameHash == Const.NameHash_BeatBackGetUp ||
                currInfo.nameHash == Const.NameHash_KnockOutGetUp)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断是否正在攻击
        /// </summary>
        /// <returns></returns>
        public bool IsInAttacking()
        {
            // An attack counts once its tag is current, or while layer 0 is moving from Ready into
            // an attack-tagged state. This covers the frames before the attack becomes the current
            // state.
            if (animator == null || !animator.isActiveAndEnabled)
            {
                return false;
            }
            AnimatorStateInfo currInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (currInfo.tagHash == Const.TagHash_attack)
            {
                return true;
            }
            if (animator.IsInTransition(0) &&
                currInfo.fullPathHash == Const.NameHash_Ready)
            {
                AnimatorStateInfo nextInfo = animator.GetNextAnimatorStateInfo(0);
                if (nextInfo.tagHash == Const.TagHash_attack)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否在受击动画
        /// <remarks>
        /// 为了性能，当发生状态变化时多个GetCurrentAnimatorStateInfo和GetNextAnimatorStateInfo，会造成性能问题，故新增flag方式来优化
        /// </remarks>
        /// </summary>
        /// <returns></returns>
        public bool IsInUnderAttack()
        {
            // The flags are checked first, so a hit or knockdown already seen by TriggerStateEvent
            // costs no Animator query. Push, stun and get-up still rely on the state queries
            // below, and only transitions that leave Ready are checked.
            if (animator == null || animator.runtimeAnimatorController == null)
            {
                return false;
            }
            if (animator == null || !animator.isActiveAndEnabled)
            {
                return false;
            }
            if(InStateFlags[StateNameIndex.UnderAttack] || InStateFlags[StateNameIndex.knockdown])
            {
                return true;
            }
            AnimatorStateInfo currInfo = animator.GetCurrentAnimatorStateInfo(0);
            AnimatorStateInfo nextInfo = animator.GetNextAnimatorStateInfo(0);
            if (currInfo.fullPathHash == Const.NameHash_UnderAttack
                || currInfo.fullPathHash == Const.NameHash_KnockOut
                || currInfo.fullPathHash == Const.NameHash_knockdown
                || currInfo.fullPathHash == Const.NameHash_push
                || currInfo.fullPathHash == Const.NameHash_GetUp
                 || currInfo.fullPathHash == Const.NameHash_stun
                )
            {
                return true;
            }
            if (animator.IsInTransition(0) &&
                currInfo.fullPathHash == Const.NameHash_Ready)
            {
                if (nextInfo.fullPathHash == Const.NameHash_UnderAttack
                || nextInfo.fullPathHash == Const.NameHash_KnockOut
                || nextInfo.fullPathHash == Const.NameHash_knockdown
                || nextInfo.fullPathHash == Const.NameHash_push
                || nextInfo.fullPathHash == Const.NameHash_GetUp
                || nextInfo.fullPathHash == Const.NameHash_stun)
                {
                    return true;
                }
            }
            return false;
        }

        public void SetAnimSpeed(float speed)
        {
            if (animator == null || !animator.isActiveAndEnabled)
            {
                return;
            }
            animator.speed = speed;
        }

        /// <summary>
        /// Any state without the attack tag counts as ready and returns true. Inside an attack, the
        /// remaining time is length × (1 − normalizedTime). For example, length 1.2 at
        /// normalizedTime 0.97 leaves 0.036 s, which is under 0.05 and returns false. At
        /// normalizedTime 0.5 it leaves 0.6 s and returns true.
        /// </summary>
        public bool IsAnimCoolDown()
        {
            AnimatorStateInfo currInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (currInfo.tagHash != Const.TagHash_attack)
            {
                return true;
            }
            float leftTime = currInfo.length * (1f - currInfo.normalizedTime);
            if (leftTime < 0.05f)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Only the MajorCharacter reports true.
        /// </summary>
        public bool ReadyToRun()
        {
            if (controller.ObType == ObjectType.MajorCharacter)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Records the new hash and then sets Action back to -1, so a consumed request cannot
        /// retrigger. The reset is skipped when entering KnockOut or GetUp, or when ObState is
        /// Death.
        /// </summary>
        private void ActChange(int preNameHash, int nextNameHash)
        {
            preStateHashId = nextNameHash;
            if (nextNameHash == Const.NameHash_KnockOut || nextNameHash == Const.NameHash_GetUp)
            {
                return;
            }
            if (controller.ObState == ObjectState.Death)
            {
                return;
            }
            SetAction(-1);
        }
        /// <summary>
        /// 更新状态 改变
        /// <remarks>
        /// 检测动作改变
        /// </remarks>
        /// </summary>
        public void UpdateCurrState()
        {
            // Finds a state change from three sources. AnyState transitions are identified by
            // transition name hash. During a transition the next state's hash is used, and
            // otherwise the current state's hash.
            if (animator == null || animator.runtimeAnimatorController == null)
            {
                return;
            }
            if (animator == null || !animator.isActiveAndEnabled)
            {
                return;
            }
            AnimatorStateInfo tInfo =  animator.GetCurrentAnimatorStateInfo(0);
            AnimatorStateInfo nextInfo = animator.GetNextAnimatorStateInfo(0);
            AnimatorTransitionInfo tInfo1 =  animator.GetAnimatorTransitionInfo(0);

            if (tInfo1.nameHash == Const.NameHash_AnyState_hit || tInfo1.nameHash == Const.NameHash_AnyState_hitground
                || tInfo1.nameHash == Const.NameHash_AnyState_push || tInfo1.nameHash == Const.NameHash_AnyState_QingGong1
                || tInfo1.nameHash == Const.NameHash_AnyState_QingGong11)
            {
                if (preStateHashId != tInfo1.nameHash)
                {
                    ActChange(preStateHashId, tInfo1.nameHash);
                }
            }

            if (animator.IsInTransition(0))
            {
                if (preStateHashId != nextInfo.fullPathHash)
                {
                    ActChange(preStateHashId, nextInfo.fullPathHash);
                }
            }
            else
            {
                if (preStateHashId != tInfo.fullPathHash)
                {
                    if (tInfo.tagHash == Const.NameHash_UnderAttack)
                    {
                        ActChange(preStateHashId, tInfo.fullPathHash);
                    }
                    // The hash is recorded before the Attack check below. The early return
                    // therefore still marks this state as seen, and ActChange is not retried for
                    // it on later frames.
                    preStateHashId = tInfo.fullPathHash;
                    // While a MajorCharacter's ObState is still Attack and the current state is no
                    // longer attack-tagged, Action is left as it is rather than set to -1.
                    if (controller.ObType == ObjectType.MajorCharacter &&
                        controller.ObState == ObjectState.Attack&&
                        tInfo.tagHash != Const.TagHash_attack)
                    {
                        return;
                    }

                    ActChange(preStateHashId, tInfo.fullPathHash);
                }

            }

        }

        /// <summary>
        /// Turns Animator state changes into EnterAnimatorState and ExitAnimatorState calls. During
        /// a transition only exits fire. Outside transitions each tracked state is tested
        /// independently, and its InStateFlags slot makes entry and exit fire once per stay.
        /// </summary>
        private void TriggerStateEvent()
        {
            if (animator == null || animator.runtimeAnimatorController == null)
            {
                return;
            }
            //Using the state machine to control the current Animation States
            AnimatorStateInfo tInfo  = animator.GetCurrentAnimatorStateInfo(0);
            AnimatorStateInfo nextInfo = animator.GetNextAnimatorStateInfo(0);
            if (animator.IsInTransition(0))
            {
                if (tInfo.fullPathHash == Const.NameHash_Idle)
                {
                    if (nextInfo.fullPathHash != Const.NameHash_Idle && InStateFlags[StateNameIndex.Idle])
                    {
                        InStateFlags[StateNameIndex.Idle] = false;
                        ExitAnimatorState(eAnimatorState.Idle);
                    }
                }
                else if (tInfo.fullPathHash == Const.NameHash_Idle1)
                {
                    if (nextInfo.fullPathHash == Const.NameHash_Idle1 && InStateFlags[StateNameIndex.Idle1])
                    {
                        InStateFlags[StateNameIndex.Idle1] = false;
                        ExitAnimatorState(eAnimatorState.Idle1);
                    }
                }
                else if (tInfo.fullPathHash == Const.NameHash_RunForward)
                {
                    if (nextInfo.fullPathHash != Const.NameHash_RunForward && InStateFlags[StateNameIndex.RunForward])
                    {
                        InStateFlags[StateNameIndex.RunForward] = false;
                        ExitAnimatorState(eAnimatorState.RunForward);
                    }
                }
                else if (tInfo.fullPathHash == Const.NameHash_UnderAttack)
                {
                    if (nextInfo.fullPathHash != Const.NameHash_UnderAttack && InStateFlags[StateNameIndex.UnderAttack])
                    {
                        InStateFlags[StateNameIndex.UnderAttack] = false;
                        ExitAnimatorState(eAnimatorState.UnderAttack);
                    }
                }
                else if (tInfo.fullPathHash == Const.NameHash_Death)
                {
                    if (nextInfo.fullPathHash != Const.NameHash_Death && InStateFlags[StateNameIndex.Death])
                    {
                        InStateFlags[StateNameIndex.Death] = false;
                        ExitAnimatorState(eAnimatorState.Death);
                    }
                }
                else if (tInfo.fullPathHash == Const.NameHash_Born)
                {
                    if (nextInfo.fullPathHash != Const.NameHash_Born && InStateFlags[StateNameIndex.Born])
                    {
                        InStateFlags[StateNameIndex.Born] = false;
                        ExitAnimatorState(eAnimatorState.Born);
                    }
                }
                else if (tInfo.fullPathHash == Const.NameHash_GetUp)
                {
                    if (nextInfo.fullPathHash == Const.NameHash_Ready && InStateFlags[StateNameIndex.knockdown])
                    {
                        InStateFlags[StateNameIndex.knockdown] = false;
                        ExitAnimatorState(eAnimatorState.KnockDown);
                    }
                }
                else if (tInfo.fullPathHash == Const.NameHash_stun)
                {
                    if (nextInfo.fullPathHash != Const.NameHash_stun && InStateFlags[StateNameIndex.Stun])
                    {
                        InStateFlags[StateNameIndex.Stun] = false;
                        ExitAnimatorState(eAnimatorState.Stun);
                    }
                }
                else if (tInfo.fullPathHash == Const.NameHash_push)
                {
                    if (nextInfo.fullPathHash != Const.NameHash_push && InStateFlags[StateNameIndex.Push])
                    {
                        InStateFlags[StateNameIndex.Push] = false;
                        ExitAnimatorState(eAnimatorState.Push);
                    }
                }
                else if (tInfo.tagHash == Const.TagHash_attack)
                {
                    //Attack无法搜的过度到非Attack的情况
                    if (nextInfo.tagHash != Const.TagHash_attack)
                    {
                        if (InStateFlags[StateNameIndex.Attack])
                        {
                            InStateFlags[StateNameIndex.Attack] = false;
                            ExitAnimatorState(eAnimatorState.Attack);
                        }
                    }
                    else
                    {
                        CheckAttackAnimator(nextInfo.fullPathHash);
                    }
                }
            }
            else
            {
                if (tInfo.fullPathHash == Const.NameHash_Idle)
                {
                    if (!InStateFlags[StateNameIndex.Idle])
                    {
                        EnterAnimatorState(eAnimatorState.Idle);
                        InStateFlags[StateNameIndex.Idle] = true;
                    }
                }
                else if (InStateFlags[StateNameIndex.Idle])
                {
                    InStateFlags[StateNameIndex.Idle] = false;
                    ExitAnimatorState(eAnimatorState.Idle);
                }

                if (tInfo.fullPathHash == Const.NameHash_Idle1)
                {
                    if (!InStateFlags[StateNameIndex.Idle1])
                    {
                        EnterAnimatorState(eAnimatorState.Idle1);
                        InStateFlags[StateNameIndex.Idle1] = true;
                    }
                }
                else if (InStateFlags[StateNameIndex.Idle1])
                {
                    InStateFlags[StateNameIndex.Idle1] = false;
                    ExitAnimatorState(eAnimatorState.Idle1);
                }

                if (tInfo.fullPathHash == Const.NameHash_RunForward)
                {
                    if (!InStateFlags[StateNameIndex.RunForward])
                    {
                        EnterAnimatorState(eAnimatorState.RunForward);
                    }
                    InStateFlags[StateNameIndex.RunForward] = true;
                }
                else if (InStateFlags[StateNameIndex.RunForward])
                {
                    InStateFlags[StateNameIndex.RunForward] = false;
                    ExitAnimatorState(eAnimatorState.RunForward);
                }
                
                if (tInfo.tagHash == Const.TagHash_attack)
                {
                    if (!InStateFlags[StateNameIndex.Attack])
                    {
                        EnterAnimatorState(eAnimatorState.Attack);
                    }

                    CheckAttackAnimator(tInfo.fullPathHash);

                    InStateFlags[StateNameIndex.Attack] = true;
                }
                else if (InStateFlags[StateNameIndex.Attack])
                {
                    InStateFlags[StateNameIndex.Attack] = false;
                    //进入死亡动作，要重置攻击动作，否则会回到idle状态
					CheckAttackAnimator(tInfo.fullPathHash);
                    ExitAnimatorState(eAnimatorState.Attack);
                }
                if (tInfo.fullPathHash == Const.NameHash_Death)
                {
                    if (!InStateFlags[StateNameIndex.Death])
                    {
                        EnterAnimatorState(eAnimatorState.Death);
                        InStateFlags[StateNameIndex.Death] = true;
                    }
                }
                else if (InStateFlags[StateNameIndex.Death])
                {
                    InStateFlags[StateNameIndex.Death] = false;
                    ExitAnimatorState(eAnimatorState.Death);
                }
                if (tInfo.fullPathHash == Const.NameHash_Born)
                {
                    if (!InStateFlags[StateNameIndex.Born])
                    {
                        EnterAnimatorState(eAnimatorState.Born);
                    }
                    InStateFlags[StateNameIndex.Born] = true;
                }
                else if (InStateFlags[StateNameIndex.Born])
                {
                    InStateFlags[StateNameIndex.Born] = false;
                    ExitAnimatorState(eAnimatorState.Born);
                }

                if (tInfo.fullPathHash == Const.NameHash_UnderAttack)
                {
                    if (!InStateFlags[StateNameIndex.UnderAttack])
                    {
                        EnterAnimatorState(eAnimatorState.UnderAttack);
                    }
                    InStateFlags[StateNameIndex.UnderAttack] = true;
                }
                else if (InStateFlags[StateNameIndex.UnderAttack])
                {
                    InStateFlags[StateNameIndex.UnderAttack] = false;
                    ExitAnimatorState(eAnimatorState.UnderAttack);
                }

                // Knockdown spans the get-up animation. The flag clears only when Ready is
                // reached, here or in the GetUp to Ready transition above. For example, knockdown
                // → GetUp keeps the flag, and Ready clears it and calls
                // ExitAnimatorState(KnockDown).
                if (tInfo.fullPathHash == Const.NameHash_knockdown)  //在地上
                {
                    if (!InStateFlags[StateNameIndex.knockdown])
                    {
                        EnterAnimatorState(eAnimatorState.KnockDown);
                    }

                    InStateFlags[StateNameIndex.knockdown] = true;
                }
                else if (InStateFlags[StateNameIndex.knockdown])
                {
                    if (tInfo.fullPathHash == Const.NameHash_Ready)  // 角色落地
                    {
                        InStateFlags[StateNameIndex.knockdown] = false;
                        ExitAnimatorState(eAnimatorState.KnockDown);
                    }

                }

                if (tInfo.fullPathHash == Const.NameHash_stun)
                {
                    if (!InStateFlags[StateNameIndex.Stun])
                    {
                        EnterAnimatorState(eAnimatorState.Stun);
                    }
                    InStateFlags[StateNameIndex.Stun] = true;
                }
                else if (InStateFlags[StateNameIndex.Stun])
                {
                    InStateFlags[StateNameIndex.Stun] = false;
                    ExitAnimatorState(eAnimatorState.Stun);
                }

                if (tInfo.fullPathHash == Const.NameHash_push)
                {
                    if (!InStateFlags[StateNameIndex.Push])
                    {
                        EnterAnimatorState(eAnimatorState.Push);
                    }
                    InStateFlags[StateNameIndex.Push] = true;
                }
                else if (InStateFlags[StateNameIndex.Push])
                {
                    InStateFlags[StateNameIndex.Push] = false;
                    ExitAnimatorState(eAnimatorState.Push);
                }
            }
        }

        /// <summary>
        /// Only entering an attack changes ObState. The other entries only set their flags.
        /// </summary>
        private void EnterAnimatorState(eAnimatorState state)
        {
            if(state == eAnimatorState.Attack)
            {
                if(controller.ObState != ObjectState.Attack)
                {
                    controller.ObState = ObjectState.Attack;
                }
            }
        }

        /// <summary>
        /// ObState returns to Idel only while it still matches the state being left, so a state set
        /// by gameplay in the meantime, such as Death, is kept. Exits from Idle, Idle1, RunForward,
        /// UnderAttack and Death change nothing.
        /// </summary>
        private void ExitAnimatorState(eAnimatorState state)
        {
            if(state == eAnimatorState.Idle)
                return;
            if ((controller.ObState == ObjectState.Knockdown && state == eAnimatorState.KnockDown) ||
                (controller.ObState == ObjectState.Stun && state == eAnimatorState.Stun) ||
                (controller.ObState == ObjectState.Attack && state == eAnimatorState.Attack) ||
                (controller.ObState == ObjectState.Born && state == eAnimatorState.Born) ||
                (controller.ObState == ObjectState.Push && state == eAnimatorState.Push))
            {
                controller.ObState = ObjectState.Idel;
            }
        }

        /// <summary>
        /// 待机动画0变1
        /// </summary>
        public void PlayFunnyIdle1()
        {
            // The timer has fired, so its id is cleared first. This way no early return can leave
            // a stale id for a later DelTimer.
            funnyIdleTimer = 0;

            if (controller == null)
            {
                return;
            }
            if (!controller.IsValid())
            {
                return;
            }
            if (controller.readyState == eReadyState.HugNpc)
            {
                return;
            }
            if (controller != null && controller.ObType == ObjectType.MajorCharacter && IsDeadAction)
            {
                return;
            }
            if (animator != null && animator.isActiveAndEnabled == true)
            {
                if (controller.ObState == ObjectState.Idel && controller.readyState == eReadyState.Normal)
                {
					// The variant's length is read 300 units after the action is set, so it is
					// taken from the state current at that moment. A second timer of length × 1000
					// then returns to idle if ObState is still Idel. For example, a 2.5 s state
					// waits 2500.
					FrameTimerHeap.AddTimer (300, 0, delegate() {
						if(controller != null && controller.ObState == ObjectState.Idel)
						{
							float length = animator.GetCurrentAnimatorStateInfo(0).length;
							FrameTimerHeap.AddTimer((uint)(length * 1000),0, delegate {
								if(controller != null && controller.ObState == ObjectState.Idel)
								{
									PlayIdelAnim();
								}
							});
						}
					});
                    // The action is sent right after the timers are scheduled. PlayIdelAnim later
                    // reschedules the next variant.
                    SetAction(35);
                }
            }
        }


        public void PlayHugNpc(bool IsEnterState)
        {
            if (animator != null)
            {
                //进入恋人走
                if (IsEnterState == true)
                {
                    SetAction((int)eActionState.eHugRun);
                }
                else//离开
                {
                    SetAction((int)eActionState.eIdleExbp);
                }
            }
        }

        /// <summary>
        /// Sends the same action value as PlayFunnyIdle1 but schedules no return-to-idle timers.
        /// </summary>
        public void NpcFunnyIdle()
        {
            if (animator != null && animator.isActiveAndEnabled)
            {
                SetAction(35);
            }
        }

        public void PlayRescue()
        {
            if (animator != null)
            {
                SetAction((int)eActionState.eUnderAttack1);
            }
        }
        //胜利姿势
        public void PlayVictoryPose()
        {
            if (animator != null)
            {
                SetAction((int)eActionState.eVictoryPose);
            }
        }

        public void PlayDeathAction()
        {
            if (animator != null)
            {
                SetAction((int)eActionState.eDeath);
            }
        }
        /// <summary>
        /// Keeps the last attack state hash passed in. Both entering and leaving attack states
        /// update it.
        /// </summary>
        private void CheckAttackAnimator(int attackStateNameHash)
        {
			if (cacheAttackNameHash != attackStateNameHash)
            {
                cacheAttackNameHash = attackStateNameHash;
            }
        }

        /// <summary>
        /// The order matters: UpdateCurrState decides on the Action reset using the ObState that
        /// TriggerStateEvent left on the previous frame. All three calls dereference controller and
        /// animator, so SetController must already have run.
        /// </summary>
        void Update()
        {
            UpdateCurrState();
            TriggerStateEvent();
            CheckShowOrHideJiPaoEff();
        }

        /// <summary>
        /// Runs every frame for major and remote characters. The three run particles show only
        /// while the current state carries the Crun or Jrun tag and ObState is Run, and are hidden
        /// otherwise.
        /// </summary>
        public void CheckShowOrHideJiPaoEff()
        {
            if (controller.ObType == ObjectType.MajorCharacter || controller.ObType == ObjectType.RemoteCharacter) 
            {
                AnimatorStateInfo tInfo = animator.GetCurrentAnimatorStateInfo(0);
                if (tInfo.tagHash == Const.TagHash_Crun || tInfo.tagHash == Const.TagHash_Jrun)
                {
                    if (controller.ObState == ObjectState.Run) 
                    {
                        GameManager.particle.ShowOrHideStatePaticle((int)eAnimMidAndEffect.JiPao_Left, controller.IID, true);
                        GameManager.particle.ShowOrHideStatePaticle((int)eAnimMidAndEffect.JiPao_Right, controller.IID, true);
                        GameManager.particle.ShowOrHideStatePaticle((int)eAnimMidAndEffect.JiPao_Jump, controller.IID, true);
                    }
                    else
                    {
                        GameManager.particle.ShowOrHideStatePaticle((int)eAnimMidAndEffect.JiPao_Left, controller.IID, false);
                        GameManager.particle.ShowOrHideStatePaticle((int)eAnimMidAndEffect.JiPao_Right, controller.IID, false);
                        GameManager.particle.ShowOrHideStatePaticle((int)eAnimMidAndEffect.JiPao_Jump, controller.IID, false);
                    }
                }
                else
                {
                    GameManager.particle.ShowOrHideStatePaticle((int)eAnimMidAndEffect.JiPao_Left, controller.IID, false);
                    GameManager.particle.ShowOrHideStatePaticle((int)eAnimMidAndEffect.JiPao_Right, controller.IID, false);
                    GameManager.particle.ShowOrHideStatePaticle((int)eAnimMidAndEffect.JiPao_Jump, controller.IID, false);
                }
            }
        }

        /// <summary>
        /// Pause freezes playback at speed 0. Resume and any SetMoveSpeed call restore speed 1.
        /// </summary>
        public void Pause()
        {
            SetAnimSpeed(0);
        }
        public void Resume()
        {
            SetAnimSpeed(1);
        }

        public void OnRush(bool flag)
        {
            animator.SetBool(Const.ParamHash_Rush, flag);
        }

        public void UnderAttack(Vector3 srcVec)
        {
            // The source direction is stored before the null check, so it is kept even when there
            // is no animator.
            underAttackSrcDir = srcVec;

            if (animator == null){
                return;
            }
            InterruptAttackAnimation();
            animator.SetInteger(Const.ParamHash_UnderAttackType,1);
            // Play switches straight into the hit state rather than waiting for a parameter-driven
            // transition.
            animator.Play(Const.NameHash_UnderAttack);
        }

        public void KnockOut()
        {
            if (animator == null)
            {
                return;
            }
            InterruptAttackAnimation();
            animator.SetBool(Const.ParamHash_KnockOut, true);
        }

        public void SetUnderAttackType(int type)
        {
            // Type 1 writes the parameter here and again inside UnderAttack. Type 2 knocks out.
            // Type 3 and any other value change nothing.
            if(type == 1)
            {
                animator.SetInteger(Const.ParamHash_UnderAttackType, type);
            }
            switch (type)
            {
                case 1:
                    UnderAttack(Vector3.zero);
                    break;
                case 2:
                    KnockOut();
                    break;
                case 3:
                    break;
            }
        }

        /// <summary>
        /// 玩家死亡
        /// </summary>
        public void OnDead()
        {
            // Clears the action command, skill type, speed and hit flag, and for player types the
            // relive flag. It then sets Interrupt and Death, so the Animator leaves any attack and
            // heads for death.
            if (animator == null)
            {
                return;
            }
			animator.SetInteger(ActionCMD, 0);
            animator.SetInteger(Const.ParamHash_SkillType, 0);
            animator.SetFloat(Const.ParamHash_Speed, 0f);
            animator.SetBool(Const.ParamHash_UnderAttack, false);
            if (controller.ObType == ObjectType.MajorCharacter || controller.ObType == ObjectType.RemoteCharacter)
            {
                animator.SetBool(Const.ParamHash_Relive, false);
            }
            animator.SetBool(Const.ParamHash_Interrupt, true);
            animator.SetBool(Const.ParamHash_Death, true);
        }

        /// <summary>
        /// 玩家复活
        /// </summary>
        public void OnRelive()
        {
            // Clears fake death first so idle variants can resume, then requests the idle action.
            if (animator == null || !animator.isActiveAndEnabled)
            {
                return;
            }
            EnterFakeDie(false);
            
            SetAction((int)eActionState.eIdleExbp);

        }

        #region 延时回调

        /// <summary>
        /// 延迟执行某个方法
        /// </summary>
        /// <param name="yieldDelay"></param>
        /// <param name="action"></param>
        public void DelayAction(YieldInstruction yieldDelay, Action action)
        {
            // On an inactive object the action is dropped and never runs. A new call stops the
            // pending coroutine, so the earlier action is discarded.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            if (delayActionCoroutine != null)
            {
                StopCoroutine(delayActionCoroutine);
            }
            delayActionCoroutine = StartCoroutine(DoAction(yieldDelay, action));
        }

        IEnumerator DoAction(YieldInstruction yieldDelay, Action action)
        {
            // Any YieldInstruction works here, for example WaitForSeconds(0.5f), which runs action
            // half a second later.
            yield return yieldDelay;
            action();
        }
        #endregion

        #region 设置是否禁止动画位移

        // 实现了 Getter 和 Setter 语法的属性 
        public bool CanAnimatorMove
        {
            get { return _canAnimatorMove; }
            set
            {
                _canAnimatorMove = value;
            }
        }
        #endregion

        #region 动画位移
        /// <summary>
        /// Because this callback exists, Unity leaves root motion to this code. Jumps apply the
        /// delta and are kept above the terrain. Run and Idel apply none. Other states apply the
        /// delta only if the walkability and blocker checks pass.
        /// </summary>
        void OnAnimatorMove()
        {
            if(controller == null)
            {
                return;
            }
            if (controller.ObState == ObjectState.Jump &&CanUpdateJumpMove)
            {
                if (animator.deltaPosition != Vector3.zero)
                {
                    controller.MainObject.transform.position +=  animator.deltaPosition;
                }
                // The height clamp only lifts the character onto the ray-cast height and never
                // pulls it down.
                Vector3 heigh = TerrainWorldManager.JumpRayCast(controller.MainObject.transform.position);
                var  _Position = controller.MainObject.transform.position;
                if (_Position.y < heigh.y)
                {
                    controller.MainObject.transform.position = new Vector3(controller.MainObject.transform.position.x, heigh.y, controller.MainObject.transform.position.z);
                }
          

              return;
      
            }


            if (controller.ObState == ObjectState.Run || controller.ObState == ObjectState.Idel)
            {
                return;
            }
            if (!_canAnimatorMove)
            {
                return;
            }
            if (controller == null)
            {
                return;
            }
            bool IsMoveAnimator = true;
            if (controller.ObType == ObjectType.RemoteCharacter)
            {

                if (!CheckCanAnimatorMove())
                {
                    IsMoveAnimator = false;
                }
                if (IsMoveAnimator == true)
                {
                    if (animator.deltaPosition != Vector3.zero)
                    {
                        moveTempPos = controller.MainObject.transform.position;
                        controller.MainObject.transform.position += animator.deltaPosition;
                        // Walkability is tested on the cell given by truncating x and z. For
                        // example, (12.7, y, 5.2) checks cell (12, 5), and an unwalkable cell puts
                        // the character back at moveTempPos.
                        if (!MapManager.Instance.IsWalkAble((int)controller.MainObject.transform.position.x, (int)controller.MainObject.transform.position.z, true))
                        {
                            controller.MainObject.transform.position = moveTempPos;
                        }
                    }
                }
            }
            else
            {
                // During Attack, monsters and bosses never take root motion. Other types take it
                // only when no character blocks the way.
                if (controller.ObState == ObjectState.Attack)
                {
                    if (controller.ObType == ObjectType.Monster || controller.ObType == ObjectType.Boss)
                    {
                        return;
                    }
                    if (!CheckCanAnimatorMove())
                    {
                        IsMoveAnimator = false;
                    }
                }
                if (IsMoveAnimator == true)
                {
                    if (animator.deltaPosition != Vector3.zero)
                    {
                        moveTempPos = controller.MainObject.transform.position;
                        controller.MainObject.transform.position += animator.deltaPosition;
                        if (!MapManager.Instance.IsWalkAble((int)controller.MainObject.transform.position.x, (int)controller.MainObject.transform.position.z, true))
                        {
                            controller.MainObject.transform.position = moveTempPos;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 检查是否可使用动画中的位移
        /// </summary>
        /// <returns></returns>
        public bool CheckCanAnimatorMove(BaseController bc = null)
        {
            // With a controller given, a measured distance below AnimMoveWidth blocks movement.
            // Otherwise every valid recipient with a MainObject, other than this one, is tested. A
            // recipient inside the AnimMoveWidth × AnimMoveHeigh rectangle that also passes
            // WithinSight with 60 and 2 blocks it. An empty recipient list allows movement.
            if (bc != null)
            {
                float dis = 0;
                dis = Vector3.Distance(controller.GetReadyBc().CacheTrans.forward, bc.GetReadyBc().CacheTrans.position);
                if (dis < AnimMoveWidth)
                {
                    return false;
                }
                return true;
            }
            foreach (BaseController item in PlayerManager.Instance.Recipients.Values)
            {
                if (item.IID == controller.IID)
                {
                    continue;
                }
                if (item.MainObject == null)
                {
                    continue;
                }
                if (!item.IsValid())
                {
                    continue;
                }
                if (!MovementUtility.WithinRectangle(controller.MainObject.transform, AnimMoveWidth, AnimMoveHeigh, item.MainObject.transform.position))
                {
                    continue;
                }
                if (MovementUtility.WithinSight(controller.MainObject.transform, 60, 2, item.MainObject.transform))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }

}
