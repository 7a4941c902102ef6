using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skill bar of the main screen: button 0 is the normal attack, 1-3 the class skills (tried
/// in that order by auto-fight), 4 the rage skill and 5 the cloak skill, plus the target switch.
/// A press of an unlocked button casts its skill through the player's SkillMgr.
/// </summary>
public class PlayerSkillUseController : MonoBehaviour
{
	public static PlayerSkillUseController Instance;

	public SkillBtnContainer skillbutton0;
	public SkillBtnContainer skillbutton1;
	public SkillBtnContainer skillbutton2;
	public SkillBtnContainer skillbutton3;
	public SkillBtnContainer skillbutton4;
	public SkillBtnContainer skillbutton5;
	public GameObject switchTargetBtn;
	public UILabel skillFiveLabel;
	/// <summary>The slots auto-fight tries, in order.</summary>
	public List<SkillBtnContainer> autoFightSkilList = new List<SkillBtnContainer>();

	private SkillBtnContainer[] _buttons;

	void Awake()
	{
		Instance = this;
		_buttons = new SkillBtnContainer[] { skillbutton0, skillbutton1, skillbutton2, skillbutton3, skillbutton4, skillbutton5 };
		autoFightSkilList.Clear();
		autoFightSkilList.Add(skillbutton1);
		autoFightSkilList.Add(skillbutton2);
		autoFightSkilList.Add(skillbutton3);
		for (int i = 0; i < _buttons.Length; i++)
		{
			SkillBtnContainer sbc = _buttons[i];
			if (sbc != null && sbc.skillbtn != null)
			{
				sbc.skillbtn.OnBtnPressed.AddListener(() => Cast(sbc));
			}
		}
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>Each slot's label shows the seconds left of its cooldown (SkillCdController), blank when none.</summary>
	void Update()
	{
		for (int pos = 0; pos < _buttons.Length && SkillCdController.Instance != null; pos++)
		{
			if (_buttons[pos] != null && _buttons[pos].cdLabel != null)
			{
				float left = SkillCdController.Instance.cdEndTime[pos] - Time.realtimeSinceStartup;
				_buttons[pos].cdLabel.text = left > 0 ? left.ToString("0.0") : "";
			}
		}
	}

	/// <summary>Casts the skill of the slot unless it is locked or empty.</summary>
	public void Cast(SkillBtnContainer sbc)
	{
		if (sbc == null || sbc.locked || sbc.skillId <= 0)
		{
			return;
		}
		if (PlayController.Instance == null || PlayController.Instance.components.skillmgr == null)
		{
			return;
		}
		PlayController.Instance.idelTime = Time.realtimeSinceStartup;
		PlayController.Instance.components.skillmgr.UseSkill(sbc.skillId);
	}

	/// <summary>Locks a slot: it shows but does not cast.</summary>
	public void LockSkill(SkillBtnContainer sbc)
	{
		if (sbc != null)
		{
			sbc.locked = true;
		}
	}

	/// <summary>
	/// Gives each slot the player's skill for it (the class's skill of that position, id / 100 is
	/// the class; slot 0 the normal attack) and locks the slots whose skill is not learned yet.
	/// </summary>
	public void InitialSkillLock()
	{
		int carr = PlayerManager.characterInfo.carr;
		for (int pos = 0; pos < _buttons.Length; pos++)
		{
			SkillBtnContainer sbc = _buttons[pos];
			if (sbc == null)
			{
				continue;
			}
			if (sbc.skillId <= 0)
			{
				foreach (SkillTemplate sk in SystemManager.database.playerFightSkill.Values)
				{
					if (sk.skillPos == pos && sk.skillID / 100 == carr)
					{
						sbc.skillId = sk.skillID;
						break;
					}
				}
			}
			sbc.locked = sbc.skillId <= 0 || (pos != 0 && !GameDataManager.skillData.isLearnSkill(sbc.skillId));
		}
	}

	/// <summary>Shows the name of the skill just cast on the fifth slot's label.</summary>
	public void SkillFiveLab(int skillId)
	{
		if (skillFiveLabel == null || skillbutton5 == null || skillbutton5.skillId != skillId)
		{
			return;
		}
		SkillTemplate sk = SystemManager.database.GetSkill(skillId);
		skillFiveLabel.text = sk != null ? sk.skillName : string.Empty;
	}
}
