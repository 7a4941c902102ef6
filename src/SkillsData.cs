/// <summary>The skill effects set in the inspector: the players' and the monsters'.</summary>
[System.Serializable]
public class SkillsData
{
    public Skill[] skills = new Skill[0];
    public Skill[] MonsterSkills = new Skill[0];
}
