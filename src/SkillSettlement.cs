/// <summary>The settled result of one hit: who dealt it, the hp it took and the extra hatred it
/// adds to the attacker's ranking (Health.ConsumeHp).</summary>
public struct SkillSettlement
{
	public BaseController source;
	public int hpModify;
	public int attachHatredValue;
}
