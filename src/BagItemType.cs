/// <summary>What a bag slot holds: a plain item, an equipment piece or a skill.</summary>
public enum BagItemType
{
	Generic,
	Equement,
	Skill
}
