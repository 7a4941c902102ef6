using System.Collections.Generic;

/// <summary>The player's skills by id, as the server sent them.</summary>
public class SkillInfoData
{
	private Dictionary<uint, skillsInfo> _skills = new Dictionary<uint, skillsInfo>();

	/// <summary>The player's skill books, as the server sent them (s2c_book_info).</summary>
	public List<skillbooks> books = new List<skillbooks>();

	public Dictionary<uint, skillsInfo> get_all_skill_list()
	{
		return _skills;
	}

	public bool isLearnSkill(int skid)
	{
		skillsInfo sk;
		return _skills.TryGetValue((uint)skid, out sk) && sk.islearn;
	}

	/// <summary>The skill list (the answer to c2s_get_skill_info), or one skill learned or raised.</summary>
	public void set_skills(List<skillsInfo> skills)
	{
		for (int i = 0; i < skills.Count; i++)
			_skills[skills[i].skid] = skills[i];
	}
}
