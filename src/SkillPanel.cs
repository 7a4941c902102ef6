using Cross;
using NetSocket.Request;
using UnityEngine;

/// <summary>
/// The skill screen: four left tabs (skills, qigong, books, cloak skills), the selected skill's
/// info and the upgrade buttons of its rows (skillprefab, PlayerSkillsIntro).
/// </summary>
public class SkillPanel : PadBase
{
	/// <summary>
	/// Info of the skill row last selected.
	/// </summary>
	public class SkillInfoView : MonoBehaviour
	{
		public UILabel skillName;
		public UILabel skillLevel;
		public UILabel curDesc;
		public UILabel nextDesc;

		public void SetSkillDate(NeedShowInfo info)
		{
			skillName.text = info.skillname;
			skillLevel.text = info.skillevel + "/" + info.skilllevellimit;
			curDesc.text = info.curskilldcr;
			nextDesc.text = info.nextskilldcr;
		}
	}

	public UIToggle LeftTog1;
	public UIToggle LeftTog2;
	public UIToggle LeftTog3;
	public UIToggle LeftTog4;
	public GameObject page1;
	public GameObject page2;
	public GameObject page3;
	public GameObject page4;
	public SkillInfoView _skillprefabpanel;
	/// <summary>
	/// The skill row the skills tab is made of, one a skill.
	/// </summary>
	public skillprefab skillTemplate;
	public CloakTips cloakTips;

	/// <summary>
	/// Tab shown now (1..4).
	/// </summary>
	public int curTogID = 1;

	/// <summary>
	/// Levels a skill may go above 20.
	/// </summary>
	public int limitAddNum;

	/// <summary>
	/// Set by an upgrade button just before upLvlQiGong; one request goes out per press.
	/// </summary>
	private bool isCanSendSkillUpMsg;

	/// <summary>
	/// Opened without a tab (the new skill's effect): the tab shown stays, the rows are refreshed.
	/// </summary>
	public override void ShowPad(bool isShow)
	{
		ShowPad(isShow, 0);
	}

	public override void ShowPad(bool isShow, int index)
	{
		base.ShowPad(isShow);
		if (isShow && index > 0)
		{
			ShowTog(index);
		}
		if (isShow)
		{
			RefreshSkills();
		}
	}

	/// <summary>
	/// The skills tab: a row for each skill the player has, in skill id order, showing its level
	/// and whether it can go up.
	/// </summary>
	public void RefreshSkills()
	{
		System.Collections.Generic.List<uint> ids = new System.Collections.Generic.List<uint>(GameDataManager.skillData.get_all_skill_list().Keys);
		ids.Sort();
		for (int i = 0; i < ids.Count; i++)
		{
			Transform row = page1.transform.Find("skill" + ids[i]);
			if (row == null)
			{
				row = ((skillprefab)Instantiate(skillTemplate)).transform;
				row.name = "skill" + ids[i];
				row.parent = page1.transform;
				row.gameObject.SetActive(true);
			}
			row.GetComponent<skillprefab>().SetData(GameDataManager.skillData.get_all_skill_list()[ids[i]]);
		}
	}

	/// <summary>
	/// Opens on a tab, from a skill cloak row (tab 4).
	/// </summary>
	public void OpenShowPad(bool isShow, int index)
	{
		ShowPad(isShow, index);
	}

	public void showTog2()
	{
		ShowTog(2);
	}

	public void showTog3()
	{
		ShowTog(3);
	}

	private void ShowTog(int id)
	{
		curTogID = id;
		LeftTog1.Set(id == 1);
		LeftTog2.Set(id == 2);
		LeftTog3.Set(id == 3);
		LeftTog4.Set(id == 4);
		page1.SetActive(id == 1);
		page2.SetActive(id == 2);
		page3.SetActive(id == 3);
		page4.SetActive(id == 4);
	}

	public void setIsCanSendSkillUpMsg()
	{
		isCanSendSkillUpMsg = true;
	}

	/// <summary>
	/// One upgrade press of a skill row: asks the server to raise the skill one level.
	/// </summary>
	public void upLvlQiGong(skillsInfo info)
	{
		if (!isCanSendSkillUpMsg || info == null)
		{
			return;
		}
		isCanSendSkillUpMsg = false;
		c2s_skill_up msg = new c2s_skill_up();
		msg.skid = info.skid;
		NetworkManager.ClientHandle.Send(msg);
	}

	/// <summary>
	/// What the next level of a skill needs: its qexp skill points a level (the server's rule;
	/// the rows read qexp); null when the skill has no cost.
	/// </summary>
	public PlayerSkills.MultiNeed getSkillUpData(Variant conf, uint lvl)
	{
		if (conf == null || !conf.ContainsKey("qexp"))
		{
			return null;
		}
		PlayerSkills.MultiNeed need = new PlayerSkills.MultiNeed();
		need.qexp = conf["qexp"]._uint;
		return need;
	}

	/// <summary>
	/// Books carry no level costs in their config: nothing to show.
	/// </summary>
	public PlayerSkills.MultiNeed getBookUpData(Variant conf, uint lvl)
	{
		return null;
	}

	/// <summary>
	/// Tip of a qigong skill row: the skill's name at its level and the next ("없음" where the
	/// config has no such level).
	/// </summary>
	public TipDatas getQiSkillTipData(skillsInfo data)
	{
		return LevelTips(LoadConfigManager.svrSkillConfig.get_skill_conf((int)data.skid), data.sklvl, true);
	}

	/// <summary>
	/// Whether a book's tip shows its next level too.
	/// </summary>
	public bool getCurNeedShowBookSkill()
	{
		return true;
	}

	public TipDatas getSkillTipsData(skillbooks data, bool needShowNext)
	{
		return LevelTips(LoadConfigManager.svrSkillConfig.get_book_conf((int)data.bkid), data.bk_lvl, needShowNext);
	}

	private TipDatas LevelTips(Variant conf, uint lvl, bool showNext)
	{
		TipDatas tip = new TipDatas();
		if (conf == null || !conf.ContainsKey("name"))
		{
			return tip;
		}
		tip.curSkillName = lvl + "레벨";
		tip.curSkillTips = conf["name"]._str;
		if (showNext && (!conf.ContainsKey("lv") || conf["lv"].Count > (int)lvl + 1))
		{
			tip.nextSkillName = (lvl + 1) + "레벨";
			tip.nextSkillTips = conf["name"]._str;
		}
		return tip;
	}
}
