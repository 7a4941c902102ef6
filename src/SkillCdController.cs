using UnityEngine;

/// <summary>
/// Cooldown shown on the skill buttons of the main screen, by button position (1 to
/// MaxSkillPos-1): the skill's own cooldown and the shared action cooldown that follows every
/// cast. The casts themselves are timed by SkillMgr.
/// </summary>
public class SkillCdController : MonoBehaviour
{
	public static SkillCdController Instance;

	public int MaxSkillPos = 6;

	/// <summary>Game time (realtimeSinceStartup) at which each position's cooldown ends.</summary>
	public float[] cdEndTime = new float[6];
	public float[] cdTotalTime = new float[6];

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>Starts the cooldown of the skill at pos, lasting seconds.</summary>
	public void InitCDTime(int pos, float seconds)
	{
		SetCd(pos, seconds);
	}

	/// <summary>Shows the action cooldown at pos unless a longer cooldown is already running there.</summary>
	public void ShowActionCd(int pos, float actionCd)
	{
		if (pos < 0 || pos >= MaxSkillPos)
		{
			return;
		}
		if (cdEndTime[pos] < Time.realtimeSinceStartup + actionCd)
		{
			SetCd(pos, actionCd);
		}
	}

	private void SetCd(int pos, float seconds)
	{
		if (pos < 0 || pos >= MaxSkillPos)
		{
			return;
		}
		cdTotalTime[pos] = seconds;
		cdEndTime[pos] = Time.realtimeSinceStartup + seconds;
	}
}
