/*
 * Hashes each animator state path, parameter and tag name once, when the class is first used, so
 * animator code compares and sets them by int instead of hashing strings at each use; the clan
 * board limit and the error codes sit alongside as plain constants.
 */
using UnityEngine;

/// <summary>
/// The game's constants: the animator's state hashes (NameHash_X: the full path "Base Layer.X"),
/// parameter hashes (ParamHash_X: parameter X) and tag hashes (TagHash_X: tag X), and the clan
/// board's limits and the client error codes its messages are looked up by (language group
/// "clientError").
/// </summary>
public static class Const
{
	/// <summary>
	/// A character count, while the two constants below are message keys, not quantities; changing
	/// a code changes which clientError message is shown.
	/// </summary>
	public const int MAX_BOARD_CHARS = 200;
	public const int MESG_TOO_LOOG = 1001;
	public const int NO_FIRE_CLAN_LEADER = 1002;

	/// <summary>
	/// Full path hashes match a state's full path only, so renaming a state or its layer in the
	/// controller without changing the string here leaves every comparison false.
	/// </summary>
	public static readonly int NameHash_AnyState_QingGong1 = Animator.StringToHash("Base Layer.AnyState_QingGong1");
	public static readonly int NameHash_AnyState_QingGong11 = Animator.StringToHash("Base Layer.AnyState_QingGong11");
	public static readonly int NameHash_AnyState_hit = Animator.StringToHash("Base Layer.AnyState_hit");
	public static readonly int NameHash_AnyState_hitground = Animator.StringToHash("Base Layer.AnyState_hitground");
	public static readonly int NameHash_AnyState_push = Animator.StringToHash("Base Layer.AnyState_push");
	public static readonly int NameHash_BeatBackGetUp = Animator.StringToHash("Base Layer.BeatBackGetUp");
	public static readonly int NameHash_Born = Animator.StringToHash("Base Layer.Born");
	public static readonly int NameHash_Death = Animator.StringToHash("Base Layer.Death");
	public static readonly int NameHash_GetUp = Animator.StringToHash("Base Layer.GetUp");
	public static readonly int NameHash_Idle = Animator.StringToHash("Base Layer.Idle");
	public static readonly int NameHash_Idle1 = Animator.StringToHash("Base Layer.Idle1");
	public static readonly int NameHash_KnockOut = Animator.StringToHash("Base Layer.KnockOut");
	public static readonly int NameHash_KnockOutGetUp = Animator.StringToHash("Base Layer.KnockOutGetUp");
	public static readonly int NameHash_Ready = Animator.StringToHash("Base Layer.Ready");
	public static readonly int NameHash_RunForward = Animator.StringToHash("Base Layer.RunForward");
	public static readonly int NameHash_UnderAttack = Animator.StringToHash("Base Layer.UnderAttack");
	public static readonly int NameHash_knockdown = Animator.StringToHash("Base Layer.knockdown");
	public static readonly int NameHash_push = Animator.StringToHash("Base Layer.push");
	public static readonly int NameHash_stun = Animator.StringToHash("Base Layer.stun");
	/// <summary>
	/// Parameter hashes take the bare parameter name with no layer prefix, and each must match the
	/// controller's parameter name exactly, case included.
	/// </summary>
	public static readonly int ParamHash_Action = Animator.StringToHash("Action");
	public static readonly int ParamHash_Death = Animator.StringToHash("Death");
	public static readonly int ParamHash_Interrupt = Animator.StringToHash("Interrupt");
	public static readonly int ParamHash_KnockOut = Animator.StringToHash("KnockOut");
	public static readonly int ParamHash_Relive = Animator.StringToHash("Relive");
	public static readonly int ParamHash_Rush = Animator.StringToHash("Rush");
	public static readonly int ParamHash_SkillType = Animator.StringToHash("SkillType");
	public static readonly int ParamHash_Speed = Animator.StringToHash("Speed");
	public static readonly int ParamHash_Status = Animator.StringToHash("Status");
	public static readonly int ParamHash_UnderAttack = Animator.StringToHash("UnderAttack");
	public static readonly int ParamHash_UnderAttackType = Animator.StringToHash("UnderAttackType");
	/// <summary>
	/// Tag hashes are of the bare tag name and match any state given that tag, whatever its path.
	/// </summary>
	public static readonly int TagHash_Crun = Animator.StringToHash("Crun");
	public static readonly int TagHash_Jrun = Animator.StringToHash("Jrun");
	public static readonly int TagHash_attack = Animator.StringToHash("attack");
}
